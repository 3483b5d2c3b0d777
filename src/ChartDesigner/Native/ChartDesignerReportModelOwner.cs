/*
 * Supplies the chart designer's model registries for the report model owner contract: a single
 * ChartDesignerModelsRegistry is created on first access and cached. Requests to open subreports,
 * run the wizard or show properties do nothing.
 */
namespace DevExpress.Xpf.Reports.UserDesigner.ChartDesigner.Native {
    using System.Collections.Generic;
    using DevExpress.Mvvm.Native;
    using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;

    sealed class ChartDesignerReportModelOwner : IReportModelOwner {
        IEnumerable<IModelRegistry> modelRegistries;
        IEnumerable<IModelRegistry> IReportModelOwner.ModelRegistries {
            get { return modelRegistries ?? (modelRegistries = new ChartDesignerModelsRegistry().Yield()); }
        }
        void IReportModelOwner.OpenSubreport(XRSubreportDiagramItem subreportDiagramItem) {
        }
        void IReportModelOwner.RunWizard() {
        }
        void IReportModelOwner.ShowProperties() {
        }
    }
}
