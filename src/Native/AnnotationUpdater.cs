/*
 * Overloads for a series point, a chart and an XY diagram pane each hand the owner and an accessor
 * for its Annotations collection to one generic helper, which only reads that collection and
 * returns nothing.
 */
using System;
using DevExpress.XtraCharts;
using DevExpress.XtraCharts.Native;

namespace DevExpress.Xpf.Reports.UserDesigner.Native {
	static class AnnotationUpdater {
		public static void UpdateAnnotations(SeriesPoint seriesPoint) {
			UpdateAnnotations(seriesPoint, x => x.Annotations);
		}
		public static void UpdateAnnotations(Chart chart) {
			UpdateAnnotations(chart, x => x.Annotations);
		}
		public static void UpdateAnnotations(XYDiagramPaneBase pane) {
			UpdateAnnotations(pane, x => x.Annotations);
		}
		static void UpdateAnnotations<T>(T owner, Func<T, IAnnotationCollection> getAnnotations) { 
			getAnnotations(owner);
		}
	}
}
