/*
 * Supplies report designer strings from the LocalizationRes resources in this assembly, with
 * ReportDesignerLocalizer as the default localizer behind it.
 */
using System.Resources;
using DevExpress.Utils.Localization;
using DevExpress.Xpf.Core;

namespace DevExpress.Xpf.Reports.UserDesigner.Localization {
	public class ReportDesignerResXLocalizer : DXResXLocalizer<ReportDesignerStringId> {
		public ReportDesignerResXLocalizer()
			: base(new ReportDesignerLocalizer()) {
		}
		protected override ResourceManager CreateResourceManagerCore() {
			return new ResourceManager("DevExpress.Xpf.Reports.UserDesigner.LocalizationRes", typeof(ReportDesignerResXLocalizer).Assembly);
		}
	}
}
