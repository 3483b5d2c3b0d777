/*
 * Adorner factory for a diagram control that replaces only the selection adorner, wrapping a
 * ChartDesignerSelectionAdorner built from the handler and margin through the diagram's
 * CreateAdornerEx.
 */
namespace DevExpress.Xpf.Reports.UserDesigner.ChartDesigner.Native {
	using DevExpress.Diagram.Core;
	using DevExpress.Xpf.Diagram;
	class ChartDesignerAdornerFactory : DiagramControl.AdornerFactory {
		readonly DiagramControl diagram;
		public ChartDesignerAdornerFactory(DiagramControl diagram)
			: base(diagram) {
			this.diagram = diagram;
		}
		internal override IAdorner<ISelectionAdorner> CreateSelectionAdorner(DefaultSelectionLayerHandler handler, double? multipleSelectionMargin) {
			return diagram.CreateAdornerEx<SelectionAdorner, ISelectionAdorner>(new ChartDesignerSelectionAdorner(handler, multipleSelectionMargin));
		}
	}
}
