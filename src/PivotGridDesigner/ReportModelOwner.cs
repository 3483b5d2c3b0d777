/*
 * Supplies a minimal report model owner for the pivot grid designer. It exposes a single standard
 * model registry, created on first access and then cached, and its subreport, wizard and
 * properties actions do nothing.
 */
namespace DevExpress.Xpf.Reports.UserDesigner.PivotGridDesigner {
    using System.Collections.Generic;
    using DevExpress.Diagram.Core;
    using DevExpress.Mvvm.Native;
    using DevExpress.Xpf.Reports.UserDesigner.Native;
    using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;

    sealed class ReportModelOwner : IReportModelOwner {
        IEnumerable<IModelRegistry> modelRegistries;

        IEnumerable<IModelRegistry> IReportModelOwner.ModelRegistries {
            // The registry sequence is built on the first read and the same one is returned
            // afterwards.
            get { return modelRegistries ?? (modelRegistries = new StandardModelsRegistry().Yield()); }
        }

        void IReportModelOwner.OpenSubreport(XRSubreportDiagramItem subreportDiagramItem) {}

        void IReportModelOwner.RunWizard() {}

        void IReportModelOwner.ShowProperties() {}
    }
}
