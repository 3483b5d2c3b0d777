/*
 * Draws a band's border on the diagram's render-layer adorner root, with bounds rounded to whole
 * pixels. The constructor binds the adorner to the diagram that owns the given item and stores
 * that item in a dependency property, so the template can bind to it.
 */
using System.Windows;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Diagram;
using DevExpress.Mvvm.UI.Native;

namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram {
	public class BandBorderAdorner : Control<BandBorderAdorner> {
		public static readonly DependencyProperty DiagramItemProperty;
		static BandBorderAdorner() {
			DependencyPropertyRegistrator<BandBorderAdorner>.New()
				.Register(d => d.DiagramItem, out DiagramItemProperty);
		}
		public BandBorderAdorner(DiagramItem diagramItem) {
			XRDiagramControl diagram = XRDiagramItemBase.GetDiagram(diagramItem);
			diagram.BindRenderLayerRootAdornerElement(this);
			AdornerLayer.SetForceBoundsRounding(this, true);
			DiagramItem = diagramItem;
		}
		public DiagramItem DiagramItem {
			get { return (DiagramItem)GetValue(DiagramItemProperty); }
			set { SetValue(DiagramItemProperty, value); }
		}
	}
}
