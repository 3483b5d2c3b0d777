/*
 * Carries a report element's bounds between the diagram and the element's ControlLocation and
 * ControlSize layout properties, in both directions.
 */
using System.Windows;
using DevExpress.Diagram.Core;
using DevExpress.Diagram.Core.InteractiveLayout;
using DevExpress.Diagram.Core.Native;
namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram {
    public static class ReportElementDiagramItemHelper {
		/// <summary>
		/// The location and size are computed relative to the parent item, and only the Rect of
		/// diagramBounds is used. They are combined with the base adjustment in a single
		/// adjustment.
		/// </summary>
		public static IAdjustment CreateControlAdjustment(IReportElementDiagramItem item, Rect_Angle diagramBounds, IAdjustment baseAdjustment) {
			return new DevExpress.Diagram.Core.InteractiveLayout.Native.CombinedAdjustment(new IAdjustment[] {
				new PointAdjustment(item, XRDiagramItemProperties.ControlLocationProperty, () => item.ParentItem().GetItemRelativeRect(diagramBounds.Rect).Location),
				new SizeAdjustment(item, XRDiagramItemProperties.ControlSizeProperty, () => item.ParentItem().GetItemRelativeRect(diagramBounds.Rect).Size),
				baseAdjustment });
		}
		/// <summary>
		/// This is the reverse direction: the diagram bounds are rebuilt from the stored layout
		/// properties.
		/// </summary>
		public static void UpdateControlLayout(IReportElementDiagramItem item) {
			((IDiagramItem)item).SetBounds(new Rect(item.LayoutProperties.ControlLocation, item.LayoutProperties.ControlSize));
		}
	}
}
