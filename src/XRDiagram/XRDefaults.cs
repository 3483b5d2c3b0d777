/*
 * Gives each report control type T a default diagram size in WPF units, worked out once from the
 * defaults of a temporary T, and the size of a band that fills the page width.
 */
using DevExpress.Diagram.Core;
using DevExpress.Xpf.Reports.UserDesigner.Native;
using DevExpress.XtraReports.UI;
using System.Drawing;
using System.Windows;
using Size = System.Windows.Size;

namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram {
	public static class XRDefaults<T> where T : XRControl, new() {
		/// <summary>
		/// Runs once for each closed type such as XRDefaults&lt;XRLabel&gt;; the temporary control
		/// serves only to read its default width and height and is disposed even if conversion
		/// throws.
		/// </summary>
		static XRDefaults() {
			var item = new T();
			try {
				Size = new SizeF(item.DefaultWidth, item.DefaultHeight).ToSize(MeasureUnits.Inches.Dpi);
			} finally {
				if(item != null)
					item.Dispose();
			}
		}

		public static Size Size { get; private set; }

		public static Size GetBandWidthSize(XRDiagramControl diagramControl) {
			var size = diagramControl.PageSize;
			// Width is the page width minus the right padding, e.g. 850 − 50 = 800; height is T's
			// default height.
			return new Size(size.Width - diagramControl.RightPadding, Size.Height);
		}
	}
}
