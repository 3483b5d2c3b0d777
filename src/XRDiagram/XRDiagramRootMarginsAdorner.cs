/*
 * Marks the left and right page margins of the report on the diagram's adorner layer. The margins
 * come in diagram units already scaled by the zoom factor.
 */
using System.Windows;
using System.Windows.Controls;
using DevExpress.Mvvm.UI.Native;
using DevExpress.Xpf.Diagram;

namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram {
	public class XRDiagramRootMarginsAdorner : Control {
		public static readonly DependencyProperty AdornerLeftMarginProperty = DependencyProperty.Register("AdornerLeftMargin", typeof(double), typeof(XRDiagramRootMarginsAdorner), new PropertyMetadata(0d));
		public static readonly DependencyProperty AdornerRightMarginProperty = DependencyProperty.Register("AdornerRightMargin", typeof(double), typeof(XRDiagramRootMarginsAdorner), new PropertyMetadata(0d));
		static XRDiagramRootMarginsAdorner() {
			DependencyPropertyRegistrator<XRDiagramRootMarginsAdorner>.New().OverrideDefaultStyleKey();
		}
		public XRDiagramRootMarginsAdorner(XRDiagramControl diagram) {
			diagram.BindRenderLayerRootAdornerElement(this);
			AdornerLayer.SetForceBoundsRounding(this, true);
			IsHitTestVisible = false;
		}
		public double AdornerLeftMargin {
			get { return (double)GetValue(AdornerLeftMarginProperty); }
			set { SetValue(AdornerLeftMarginProperty, value); }
		}
		public double AdornerRightMargin {
			get { return (double)GetValue(AdornerRightMarginProperty); }
			set { SetValue(AdornerRightMarginProperty, value); }
		}
	}
}
