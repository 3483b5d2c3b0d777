/*
 * Copies a band's height into its layout properties and binds the two, so later layout changes to
 * BandHeightF are written back to Band.HeightF.
 */
namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram {
	using System.Windows;
	using System.Windows.Data;
	using DevExpress.Diagram.Core.Native.Types;
	using DevExpress.Diagram.Core;
	using DevExpress.Diagram.Core.GeometryAdorners;
	using DevExpress.Diagram.Core.Layout.Native;
	using System.Windows.Data.Native;
	using DevExpress.Diagram.Core.Native;
	using DevExpress.Data;
	using DevExpress.Mvvm.Native;
	using AppClipboard;
	using ClipboardFormatBinding;
	using DevExpress.Diagram.Core.Native.Geometry;
	using DevExpress.Mvvm;
	using DevExpress.Xpf.Reports.UserDesigner.Native;
	using DevExpress.Xpf.Diagram;
	using DevExpress.Xpf.Reports.UserDesigner.Native.Clipboard;
	using DevExpress.Mvvm.NativeInterfaces;
	using DevExpress.Xpf.Reports.UserDesigner.XRDiagram.Native.SerializationExtensions;
	using DevExpress.Xpf.Reports.UserDesigner.XRDiagram.Layout;
	using DevExpress.XtraPrinting;
	using DevExpress.XtraReports.UI;

	public static class BandLayoutPropertiesBinder {
		public static void Bind(this BandLayoutProperties layoutProperties, Band xrObject) {
			// The height is read before binding because a OneWayToSource binding pushes the
			// target's current value into the source as soon as it is set. Without this step,
			// Band.HeightF would be overwritten with the property's default.
			float bindingSource = xrObject.HeightF;
			BindingOperations.SetBinding(layoutProperties, BandLayoutProperties.BandHeightFProperty, new Binding(BindableBase.GetPropertyName(() => xrObject.HeightF)) { Source = xrObject, Mode = BindingMode.OneWayToSource });
			// Writing the saved value restores the band. For example, a band of 50 that the
			// binding had just set to the default goes back to 50, and the layout starts from 50.
			// From here on, values flow only from layout to band.
			layoutProperties.BandHeightF = bindingSource;
		}
	}
}
