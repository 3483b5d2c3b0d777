/*
 * Lets a ChartStringId be localized in place as id.GetString(), forwarding to ChartLocalizer.
 */
using System.Text;
using DevExpress.XtraCharts.Localization;

namespace DevExpress.Xpf.Reports.UserDesigner.Editors.Native {
	internal static class ChartStringIdExtensions {
		public static string GetString(this ChartStringId chartStringId) {
			return ChartLocalizer.GetString(chartStringId);
		}
	}
}
