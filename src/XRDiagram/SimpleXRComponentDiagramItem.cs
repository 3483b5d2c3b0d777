/*
 * An abstract level with no behaviour of its own. ParameterDiagramItem derives from it and
 * inherits the fixed, non-movable component behaviour of XRComponentDiagramItem.
 */
namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram {
	using System.Windows;
	using DevExpress.Diagram.Core.Native.Types;
	using DevExpress.Diagram.Core;
	using DevExpress.Diagram.Core.GeometryAdorners;
	using DevExpress.Diagram.Core.Layout.Native;
	using System.Windows.Data.Native;
	using DevExpress.Mvvm.Native;
	using AppClipboard;
	using ClipboardFormatBinding;
	using DevExpress.Diagram.Core.Native.Geometry;
	using DevExpress.Diagram.Core.Native;
	using DevExpress.Mvvm;
	using DevExpress.Xpf.Reports.UserDesigner.Native;
	using DevExpress.Xpf.Diagram;
	using DevExpress.Xpf.Reports.UserDesigner.Native.Clipboard;
	using DevExpress.Mvvm.NativeInterfaces;
	using DevExpress.Mvvm.UI.Native;

	public abstract class SimpleXRComponentDiagramItem : XRComponentDiagramItem {
		/// <summary>
		/// Only derived items can call this constructor.
		/// </summary>
		protected SimpleXRComponentDiagramItem() {
		}
	}
}
