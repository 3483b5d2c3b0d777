/*
 * Registers an attached ShowToolTips property for chart diagram items, defaulting to
 * ChartToolTip.None, and exposes typed accessors over it. The accessors read the
 * ShowToolTipsProperty field that the static constructor assigns, and any access to a static
 * member runs that constructor first.
 */
using System;
using DevExpress.Mvvm.UI.Native;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;

namespace DevExpress.Xpf.Reports.UserDesigner.Native {
	public class ChartToolTipPropertiesExtensions : System.Windows.DependencyObject {
		public static readonly System.Windows.DependencyProperty ShowToolTipsProperty;

		static ChartToolTipPropertiesExtensions() {
			var registartor = DependencyPropertyRegistrator<ChartToolTipPropertiesExtensions>.New();
			System.Linq.Expressions.Expression<Func<XRChartDiagramItem, ChartToolTip>> getter = d => GetShowToolTips(d);
			registartor.RegisterAttached(getter, out ShowToolTipsProperty, ChartToolTip.None);
		}

		public static ChartToolTip GetShowToolTips(XRChartDiagramItem d) {
			return (ChartToolTip)d.GetValue(ShowToolTipsProperty);
		}
		public static void SetShowToolTips(XRChartDiagramItem d, ChartToolTip value) {
			d.SetValue(ShowToolTipsProperty, value);
		}
	}
}
