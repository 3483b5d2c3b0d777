/*
 * Two plain overlay controls, one for band resize marks and one for band selection marks. Each is
 * bound to a diagram's render-layer adorner root with pixel-rounded bounds, and the selection one
 * also implements ISelectionPartAdorner.
 */
using DevExpress.Diagram.Core;
using System.Windows;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Diagram;
using DevExpress.Mvvm.UI.Native;

namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram {
	public class BandResizeAdorner : Control<BandResizeAdorner> {
		public BandResizeAdorner(XRDiagramControl diagram) {
			diagram.BindRenderLayerRootAdornerElement(this);
			AdornerLayer.SetForceBoundsRounding(this, true);
		}
	}
	public class BandSelectionAdorner : Control<BandSelectionAdorner>, ISelectionPartAdorner {
		public BandSelectionAdorner(XRDiagramControl diagram) {
			diagram.BindRenderLayerRootAdornerElement(this);
			AdornerLayer.SetForceBoundsRounding(this, true);
		}
	}
}
