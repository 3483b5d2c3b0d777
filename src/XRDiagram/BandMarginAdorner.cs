/*
 * Marks a band's margin on the diagram's adorner layer, with bounds rounded to whole pixels. Input
 * on the adorner is routed to the band as a margin input element, so pointer actions on it act on
 * that band.
 */
using System.Windows;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Diagram;
using DevExpress.Mvvm.UI.Native;
using DevExpress.Diagram.Core;
using DevExpress.Diagram.Core.Native;

namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram {
	public class BandMarginAdorner : Control<BandMarginAdorner> {
		public static readonly DependencyProperty DiagramItemProperty;
		static BandMarginAdorner() {
			DependencyPropertyRegistrator<BandMarginAdorner>.New()
				.Register(d => d.DiagramItem, out DiagramItemProperty);
		}
		public BandDiagramItemBase DiagramItem {
			get { return (BandDiagramItemBase)GetValue(DiagramItemProperty); }
			set { SetValue(DiagramItemProperty, value); }
		}
		public BandMarginAdorner(BandDiagramItemBase diagramItem) {
			DiagramItem = diagramItem;
			XRDiagramItemBase.GetDiagram(diagramItem).BindRenderLayerRootAdornerElement(this);
			// A new input element is built on demand for the same band and tagged with
			// ItemInputElementKind.Margin.
			DiagramInput.SetInputElementFactory(this, () => new BandDiagramItemBase.BandDiagramItemInputElement(diagramItem, ItemInputElementKind.Margin));
			AdornerLayer.SetForceBoundsRounding(this, true);
		}
		/// <summary>
		/// Returns the negated left margin. For example, a Left of -8 gives a width of 8, which
		/// fits margins that extend to the left of the band.
		/// </summary>
		public static double GetMarginWidth(Thickness margin) {
			return -margin.Left;
		}
	}
}
