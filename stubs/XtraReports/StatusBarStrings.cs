// Plain stand-in for the framework's types (DevExpress.XtraReports.Localization), written from the library's calls:
// the status bar's strings are formats and labels its callers fill in (Native/StatusInfoHelper.cs), so they have defaults, as have
// the other strings the library shows (captions, messages, categories).
namespace DevExpress.XtraReports.Localization {
	public static partial class ReportLocalizer {
		static ReportLocalizer() {
			SetString(ReportStringId.StatusBar_XtraReport_Format, "{0} {{ {1} }}");
			SetString(ReportStringId.StatusBar_XRControl_Left, "Location");
			SetString(ReportStringId.StatusBar_XRControl_Top, "Size");
			SetString(ReportStringId.CatAppearance, "Appearance");
			SetString(ReportStringId.CollectionClearItemsMessage, "Are you sure you want to remove all items?");
			SetString(ReportStringId.Design, "Design");
			SetString(ReportStringId.DetailReport_DataSource, "Data Source:");
			SetString(ReportStringId.Msg_ErrorCaption, "Error");
			SetString(ReportStringId.QuestionCaption, "Confirmation");
			SetString(ReportStringId.UD_DeleteWithContentsLabel, "Delete with Contents");
			SetString(ReportStringId.UD_EmptyXRPanelDesignerMessage, "Drop controls here to put them into the panel.");
			SetString(ReportStringId.UD_ErrorCaption, "Error");
			SetString(ReportStringId.UD_MessageThereAreChildControls, "The band contains controls. Do you want to delete them with the band?");
			SetString(ReportStringId.UD_NoRelation, "(none)");
			SetString(ReportStringId.UD_SecurityMaliciousCodeMessage, "The report contains scripts or expressions that may run harmful code. Do you want to load it?");
			SetString(ReportStringId.UD_SecurityReportLoadingLimitationCaption, "Security Warning");
			SetString(ReportStringId.UD_SecurityReportLoadingLimitationMessage, "The report contains scripts or expressions, and reports that may run code are not allowed to load.");
			SetString(ReportStringId.UD_TOC_ActionFailed, "A table of contents can't be added: neither the page header nor the page footer can hold it.");
		}
	}
}
