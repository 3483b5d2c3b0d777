/*
 * Data source wizard extensions for an item edited in a collection editor: a data source the
 * wizard creates is added to the report and assigned to that item (the owner), not to the
 * surface's selection.
 */
using DevExpress.Utils;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;

namespace DevExpress.Xpf.Reports.UserDesigner.Native.ReportExtensions {
    public sealed class CollectionEditorsDataSourceWizardExtensions : DataSourceWizardExtensionsBase {
        readonly object owner;
        public CollectionEditorsDataSourceWizardExtensions(XtraReportDiagramItem reportModel, object owner)
            : base(reportModel) {
            Guard.ArgumentNotNull(owner, "owner");
            this.owner = owner;
        }
        protected override object SelectedObject { get { return owner; } }
    }
}
