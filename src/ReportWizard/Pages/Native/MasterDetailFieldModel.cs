/*
 * A field row. Its Id counts down from int.MaxValue through a static counter, apart from query ids
 * that count up from 0. ParentId is the owning query's Id, and Checked reads and writes the field
 * info.
 */
using DevExpress.Mvvm.DataAnnotations;
using DevExpress.Xpf.Reports.UserDesigner.ReportWizard.Pages;
using DevExpress.XtraReports.Wizards;

namespace DevExpress.Xpf.Reports.UserDesigner.ReportWizard.Pages.Native {
    [POCOViewModel]
    public class MasterDetailFieldModel : MasterDetailFieldModelBase {
        readonly int id;
        readonly int parentId;
        readonly MasterDetailFieldInfo field;
        public override int Id { get { return id; } }
        public override int ParentId { get { return parentId; } }
        [BindableProperty]
        public override bool? Checked { get { return field.Checked; } set { field.Checked = value.GetValueOrDefault(); } }
        internal MasterDetailFieldInfo Field { get { return field; } }
        public override string Name { get { return Field.DisplayName; } }
        static int maxId = -1;
        public MasterDetailFieldModel(MasterDetailFieldInfo field, int parentId) {
            this.parentId = parentId;
            // The first field gets int.MaxValue, the next int.MaxValue - 1, and so on; ids are
            // never reused.
            this.id = int.MaxValue - (++maxId);
            this.field = field;
        }
    }
}
