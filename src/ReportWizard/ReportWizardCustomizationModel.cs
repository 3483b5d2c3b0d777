/*
 * Pairs a report model with the wizard page type to start on. Both setters reject null through
 * Guard, and the constructor goes through them, so a null argument fails at construction.
 */
using DevExpress.Utils;
using DevExpress.XtraReports.Wizards;
using System;

namespace DevExpress.Xpf.Reports.UserDesigner.ReportWizard {
    public class ReportWizardCustomizationModel {
        XtraReportModel model;
        Type startPage;

        public XtraReportModel Model {
            get {
                return model;
            }
            set {
                Guard.ArgumentNotNull(value, nameof(value));
                this.model = value;
            }
        }
        public Type StartPage {
            get {
                return startPage;
            }
            set {
                Guard.ArgumentNotNull(value, nameof(value));
                this.startPage = value;
            }
        }

        public ReportWizardCustomizationModel(XtraReportModel model, Type startPage) {
            Model = model;
            StartPage = startPage;
        }
    }
}
