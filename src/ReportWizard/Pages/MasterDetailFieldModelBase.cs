/*
 * Common shape of the data-members tree rows: Id and ParentId link them, and each row has a
 * tri-state check.
 */
namespace DevExpress.Xpf.Reports.UserDesigner.ReportWizard.Pages {
    public abstract class MasterDetailFieldModelBase {
        public abstract int Id { get; }
        public abstract int ParentId { get; }
        public abstract string Name { get; }
        public virtual bool? Checked { get; set; }
    }
}
