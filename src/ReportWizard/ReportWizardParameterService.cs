/*
 * The parameter service of the report wizard: the queries the wizard builds can use the
 * parameters of the report being made and add new ones to it. A new parameter gets the first
 * free name parameter1, parameter2, ...
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DevExpress.Data;
using DevExpress.DataAccess.Wizard.Services;
using DevExpress.Utils;
using DevExpress.Xpf.Reports.UserDesigner.Localization;
using DevExpress.XtraReports.Parameters;

namespace DevExpress.Xpf.Reports.UserDesigner.ReportWizard {
	class ReportWizardParameterService : IParameterService {
		readonly IWizardReportProvider reportProvider;
		public ReportWizardParameterService(IWizardReportProvider reportProvider) {
			Guard.ArgumentNotNull(reportProvider, "reportProvider");
			this.reportProvider = reportProvider;
		}
		ParameterCollection ReportParameters { get { return reportProvider.NewReport.Parameters; } }
		bool IParameterService.CanCreateParameters { get { return true; } }
		string IParameterService.AddParameterString { get { return ReportDesignerStringId.NewReportParameter.GetString(); } }
		string IParameterService.CreateParameterString { get { return "Report ParameterService"; } }
		IEnumerable<IParameter> IParameterService.Parameters { get { return ReportParameters.Cast<IParameter>(); } }
		IParameter IParameterService.CreateParameter(Type type) {
			var names = new HashSet<string>(ReportParameters.Cast<Parameter>().Select(x => x.Name), StringComparer.OrdinalIgnoreCase);
			int index = 1;
			while(names.Contains("parameter" + index))
				index++;
			return new Parameter() { Type = type, Name = "parameter" + index };
		}
		void IParameterService.AddParameter(IParameter parameter) {
			ReportParameters.Add((Parameter)parameter);
		}
	}
}
