/*
 * Reads an item's DPI, the DPI of the report units it works in, as an extension.
 */
using System.Windows;

namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram {
	public static class XRDiagramItemExtensions {
		public static float GetDpi(this DependencyObject item) {
			return XRDiagramItemBase.GetDpi(item);
		}
	}
}
