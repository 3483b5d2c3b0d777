/*
 * Base for band painters called by the diagram's native image region rendering. The interface call
 * skips bands that have no parent or report, and detail report bands, and only then delegates to
 * the subclass's Render with the same arguments.
 */
using System.Windows;
using System.Drawing;
using DevExpress.Utils;
using DevExpress.Xpf.Reports.UserDesigner.Native;
using DevExpress.XtraReports.UI;
using DevExpress.Diagram.Core;
using DevExpress.Xpf.Core;
namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram {
	public abstract class BandRendererBase : INativeImageRegionRenderer {
		public BandRendererBase(Band band) {
			Guard.ArgumentNotNull(band, "band");
			Band = band;
		}
		protected Band Band { get; private set; }
		void INativeImageRegionRenderer.Render(Graphics graphics, Rect invalidateRect, Rect viewPort, double zoomFactor) {
			if(Band.Parent != null && Band.Report != null && !(Band is DetailReportBand))
				Render(graphics, invalidateRect, viewPort, zoomFactor);
		}
		protected abstract void Render(Graphics graphics, Rect invalidateRect, Rect viewPort, double zoomFactor);
	}
}
