/*
 * Hit-tests a WPF point against the chart after truncating its coordinates to integers, and
 * returns the element found there if it is an annotation drag element, or null when it is not one.
 */
using System.Windows;
using DevExpress.Mvvm.Native;
using DevExpress.XtraCharts;
using DevExpress.XtraCharts.Native;

namespace DevExpress.Xpf.Reports.UserDesigner.Native {
	public static class ChartNavigationHelper {
		public static IAnnotationDragElement GetFocusedAnnotationChartElementByPoint(Point p, Chart chart) {
			ChartFocusedArea area = chart.HitTestController.FindSpecificCursorArea(new System.Drawing.Point((int)p.X, (int)p.Y));
			return area.With(x => (object)x.Element) as IAnnotationDragElement;
		}
	}
}
