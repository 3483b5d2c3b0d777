/*
 * Reads an item's DPI, the DPI of the report units it works in, the report object an item
 * presents and the diagram control that holds an item, as extensions.
 */
using System.Windows;
using DevExpress.Diagram.Core;
using DevExpress.Xpf.Diagram;

namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram {
	public static class XRDiagramItemExtensions {
		public static float GetDpi(this DependencyObject item) {
			return XRDiagramItemBase.GetDpi(item);
		}
		public static T GetXRObject<T>(this IDiagramItem item) {
			return (T)((IXRDiagramItem)item).XRObject;
		}
		public static DiagramControl GetDiagram(this DiagramItem item) {
			return (DiagramControl)((IDiagramItem)item).Diagram;
		}
	}
}
