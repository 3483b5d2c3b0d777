/*
 * Generic base for the node that lists a 2D diagram's secondary X axes. A subclass fixes the axis
 * type T. New items are built through T's parameterless constructor, and each item is shown by a
 * DiagramSecondaryAxisXNode of T.
 */
using DevExpress.Diagram.Core;
using DevExpress.Xpf.Reports.UserDesigner.ChartDesigner.Native;
using DevExpress.Xpf.Reports.UserDesigner.Localization;
using DevExpress.XtraCharts;

namespace DevExpress.Xpf.Reports.UserDesigner.ChartDesigner.Native {
	public abstract class DiagramSecondaryAxesXCollectionNode<T> : ChartCollectionNode<T> where T : Axis2D, new() {
		protected DiagramSecondaryAxesXCollectionNode(ChartDiagramNode parent)
			: base(parent, ((IXYDiagram2D)parent.Component).SecondaryAxesX) {
		}
		protected override T CreateCollectionItem() {
			// The new() constraint on T allows the axis to be created here without knowing the
			// concrete subclass.
			return new T();
		}
		protected override ChartElementNodeBase CreateNode(T component) {
			return DiagramSecondaryAxisXNode<T>.Create(this, component);
		}
		protected override object GetEditableCollectionCore() {
			// Reads SecondaryAxesX through the selection model on IXYDiagram2D instead of from the
			// stored parent.
			return XRDiagram.SelectionModel.GetPropertyValueCore<IXYDiagram2D, SecondaryAxisCollection>(x => x.SecondaryAxesX);
		}
	}
}
