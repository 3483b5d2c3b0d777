/*
 * Links a diagram item's layout properties to the matching report control, so that location, size
 * and the vertical and horizontal anchors set on the layout side are written into the control.
 */
using DevExpress.Mvvm;
using DevExpress.Mvvm.Native;
using DevExpress.XtraReports.UI;
using System.Linq.Expressions;
using System.Windows.Data;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram.Layout;

namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram {
	public static class ReportElementLayoutPropertiesBinder {
		public static void Bind(this ReportElementLayoutProperties layoutProperties, XRControl xrObject) {
			// The control's values are read before the bindings are set, because a OneWayToSource
			// binding pushes the target's current value into the source as soon as it is attached,
			// which would overwrite them.
			var bounds = xrObject.LocationFloat;
			var size = xrObject.SizeF;
			var anchorV = xrObject.AnchorVertical;
			var anchorH = xrObject.AnchorHorizontal;
			// The property names come from expressions, so the binding paths follow the control's
			// property names.
			BindingOperations.SetBinding(layoutProperties, ReportElementLayoutProperties.ControlLocationFProperty, new Binding(BindableBase.GetPropertyName(()=>xrObject.LocationFloat)) {Source = xrObject, Mode = BindingMode.OneWayToSource});
			BindingOperations.SetBinding(layoutProperties, ReportElementLayoutProperties.ControlSizeFProperty, new Binding(BindableBase.GetPropertyName(() => xrObject.SizeF)) {Source = xrObject, Mode = BindingMode.OneWayToSource});
			BindingOperations.SetBinding(layoutProperties, ReportElementLayoutProperties.AnchorVerticalProperty, new Binding(BindableBase.GetPropertyName(() => xrObject.AnchorVertical)) {Source = xrObject, Mode = BindingMode.OneWayToSource});
			BindingOperations.SetBinding(layoutProperties, ReportElementLayoutProperties.AnchorHorizontalProperty, new Binding(BindableBase.GetPropertyName(() => xrObject.AnchorHorizontal)) {Source = xrObject, Mode = BindingMode.OneWayToSource});
			// Writing the saved values back seeds the layout properties, and through the bindings
			// the control ends up with the values it had before.
			layoutProperties.ControlLocationF = bounds;
			layoutProperties.ControlSizeF = size;
			layoutProperties.AnchorVertical = anchorV;
			layoutProperties.AnchorHorizontal = anchorH;
		}
	}
}
