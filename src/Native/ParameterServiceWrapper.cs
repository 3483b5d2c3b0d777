/*
 * Routes parameters added through the report parameter service into a caller-supplied transaction
 * as diagram item additions. It does not put their models into the components collection directly.
 */
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;
using DevExpress.Xpf.Reports.UserDesigner.Native.ReportExtension;
using DevExpress.Utils;
using DevExpress.XtraReports.Parameters;
using DevExpress.Diagram.Core;
using DevExpress.Diagram.Core.Native;

namespace DevExpress.Xpf.Reports.UserDesigner.Native {
	class ParameterServiceWrapper : ReportDesignerParameterService {
		readonly XtraReportDiagramItem reportDiagramItem;
		readonly DevExpress.Utils.ITransaction transaction;
		public ParameterServiceWrapper(XtraReportDiagramItem reportDiagramItem, DevExpress.Utils.ITransaction transaction)
			: base(reportDiagramItem) {
			this.reportDiagramItem = reportDiagramItem;
			this.transaction = transaction;
		}
		internal override void AddParameterCore(DevExpress.XtraReports.Parameters.Parameter parameter) {
			// The factory resolves the model for the parameter, and
			// AddRemoveDiagramItemActions.AddItem records its addition under reportDiagramItem
			// within the transaction given at construction.
			var model = (XRDiagramItem)reportDiagramItem.Factory.GetModel(parameter);
			AddRemoveDiagramItemActions.AddItem(transaction, model, reportDiagramItem);
		}
	}
}
