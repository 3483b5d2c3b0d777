/*
 * Guards report loading with the RestrictionLevel from the designer options. Unrestricted loads
 * anything. Otherwise a CodeExecutionDetector checks the stream for script code, and a report with
 * code is refused under AlwaysRestricted or shown with a Yes/No warning under
 * WarnAboutRestriction. CanLoadReport returns a bool and shows its own error box, while LoadReport
 * deserializes through the designer's ReportSerializer and signals refusal with
 * ReportLoadingException.
 */
using DevExpress.Xpf.Reports.UserDesigner;
using System.Text;
using System.IO;
using DevExpress.XtraReports.UI;
using DevExpress.XtraReports.Security;
using DevExpress.XtraReports.Localization;
using DevExpress.Mvvm;
using DevExpress.Xpf.Core;
using DevExpress.XtraReports.Configuration;

namespace DevExpress.Xpf.Reports.UserDesigner.Native {
    class ReportLoadingController : IReportLoadingController {
        /// <summary>
        /// Supplies the message box service and the serializer used for loading.
        /// </summary>
        readonly IReportDesignerUI designer;

        public ReportLoadingController(IReportDesignerUI designer) {
            DevExpress.Utils.Guard.ArgumentNotNull(designer, "designer");
            this.designer = designer;
        }
        
        public bool CanLoadReport(Stream stream, string reportSource) {
            RestrictionLevel restrictionLevel = Settings.Default.UserDesignerOptions.ReportLoadingRestrictionLevel;
            if (restrictionLevel == RestrictionLevel.Unrestricted)
                return true;

            // Any level other than the two checked below ends in true, even when code is detected.
            bool mayExecuteCode = MayExecuteCode(stream, reportSource);
            if (mayExecuteCode && restrictionLevel == RestrictionLevel.AlwaysRestricted) {
                designer.DoWithMessageBoxService(service => {
                    service.ShowMessage(ReportStringId.UD_SecurityReportLoadingLimitationMessage.GetString(), ReportStringId.UD_SecurityReportLoadingLimitationCaption.GetString(), MessageButton.OK, MessageIcon.Error);
                });
                return false;
            }

            // Only an explicit Yes lets the report load; any other answer refuses it.
            if (mayExecuteCode && restrictionLevel == RestrictionLevel.WarnAboutRestriction
                && ShowMaliciousCodeWarning() != MessageResult.Yes)
                return false;

            return true;
        }
        public XtraReport LoadReport(Stream stream, string reportSource) {
            RestrictionLevel restrictionLevel = Settings.Default.UserDesignerOptions.ReportLoadingRestrictionLevel;
            // Reports without detected code load under every level, with no prompt.
            if (restrictionLevel == RestrictionLevel.Unrestricted
                || !MayExecuteCode(stream, reportSource))
                return designer.ReportSerializer.Load(stream);
            if (restrictionLevel == RestrictionLevel.AlwaysRestricted)
                throw new ReportLoadingException(ReportStringId.UD_SecurityReportLoadingLimitationMessage.GetString(), reportSource);
            // Declining the warning throws with ShowError set to false, unlike the
            // AlwaysRestricted case, which throws with ShowError left unchanged.
            if (ShowMaliciousCodeWarning() != MessageResult.Yes)
                throw new ReportLoadingException(ReportStringId.UD_SecurityReportLoadingLimitationMessage.GetString(), reportSource) { ShowError = false };
            return designer.ReportSerializer.Load(stream);
        }
        
        static CodeExecutionSource GetCodeExecutionSource(Stream stream, string reportSource) {
            CodeExecutionSource source = CodeExecutionSource.None;
            try {
                source = new CodeExecutionDetector().GetExecutionSource(stream, reportSource);
            }
            catch { }
            return source;
        }

        /// <summary>
        /// If the detector throws, the stream counts as containing code, so content it cannot
        /// analyse still goes through the restriction checks.
        /// </summary>
        static bool MayExecuteCode(Stream stream, string reportSource) {
            try {
                return new CodeExecutionDetector().GetExecutionSource(stream, reportSource) != CodeExecutionSource.None;
            }
            catch {
                return true;
            }
        }

        /// <summary>
        /// Starts at No, so the report is refused unless the service callback sets Yes; the answer
        /// comes back through the closure.
        /// </summary>
        MessageResult ShowMaliciousCodeWarning() {
            var result = MessageResult.No;
            if (designer != null)
                designer.DoWithMessageBoxService(service => {
                    result = service.ShowMessage(ReportStringId.UD_SecurityMaliciousCodeMessage.GetString(), ReportStringId.UD_SecurityReportLoadingLimitationCaption.GetString(),
                        MessageButton.YesNo, MessageIcon.Warning);
                });
            else {
                var dxService = new DXMessageBoxService();
                result = dxService.ShowMessage(ReportStringId.UD_SecurityMaliciousCodeMessage.GetString(), ReportStringId.UD_SecurityReportLoadingLimitationCaption.GetString(),
                    MessageButton.YesNo, MessageIcon.Warning);
            }
            return result;
        }
    }
}
