/*
 * Contract for a report model owner: shows properties, opens a subreport item, runs the wizard and
 * lists model registries.
 */
namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram {
	using System.Collections.Generic;
	using DevExpress.Xpf.Reports.UserDesigner.ReportWizard;
	using DevExpress.Xpf.Reports.UserDesigner.Native;

	public interface IReportModelOwner {
		void ShowProperties();
		void OpenSubreport(XRSubreportDiagramItem subreportDiagramItem);
		void RunWizard();
		IEnumerable<IModelRegistry> ModelRegistries { get; }
	}
}
