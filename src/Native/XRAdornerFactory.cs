/*
 * Diagram adorner factory that keeps base behaviour but builds selection adorners from
 * XRSelectionAdorner, passing the handler and multiple-selection margin to the diagram's
 * CreateAdornerEx.
 */
using DevExpress.Xpf.Diagram;
using DevExpress.Diagram.Core;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;
namespace DevExpress.Xpf.Reports.UserDesigner.Native {
	class XRAdornerFactory : DiagramControl.AdornerFactory {
		/// <summary>
		/// Kept because CreateAdornerEx is called on this diagram.
		/// </summary>
		readonly DiagramControl diagram;
		public XRAdornerFactory(DiagramControl diagram)
			: base(diagram) {
			this.diagram = diagram;
		}
		internal override IAdorner<ISelectionAdorner> CreateSelectionAdorner(DefaultSelectionLayerHandler handler, double? multipleSelectionMargin) {
			return diagram.CreateAdornerEx<SelectionAdorner, ISelectionAdorner>(new XRSelectionAdorner(handler, multipleSelectionMargin));
		}
	}
}
