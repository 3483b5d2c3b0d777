// Plain stand-in for the framework's report types (DevExpress.XtraReports.Localization), written from the library's calls.
using System.ComponentModel;

namespace DevExpress.XtraReports.Localization {
	public class SRCategoryAttribute : CategoryAttribute {
		public SRCategoryAttribute(ReportStringId id) : base(id.ToString()) { Id = id; }
		public ReportStringId Id { get; private set; }
		protected override string GetLocalizedString(string value) { return ReportLocalizer.GetString(Id); }
	}
}
