/*
 * Header row for a query in the fields list. Id, ParentId and Name come from the query model, so
 * the header shares its query's Id. OnQueryChanged and GetChildren find it by that Id.
 */
using DevExpress.Mvvm.DataAnnotations;
using DevExpress.XtraReports.Wizards;
using System.Collections.Generic;

namespace DevExpress.Xpf.Reports.UserDesigner.ReportWizard.Pages.Native {
    [POCOViewModel]
    public class MasterDetailFieldsCollectionModel : MasterDetailFieldModelBase {
        readonly MasterDetailQueryModel query;
        public override int Id { get { return query.Id; } }
        public override int ParentId { get { return query.ParentId; } }
        internal MasterDetailQueryModel Query { get { return query; } }
        public override string Name { get { return query.Name; } }
        public IEnumerable<MasterDetailFieldInfo> Fields { get { return query.Query.Fields; } }
        public MasterDetailFieldsCollectionModel(MasterDetailQueryModel query) {
            this.query = query;
            // Stored in the base property and not linked to the query's own checked state.
            Checked = false;
        }
    }
}
