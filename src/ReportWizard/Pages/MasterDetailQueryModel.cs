/*
 * Wraps a query info as a tree node. Name and Checked read and write straight through to the
 * wrapped info.
 */
using DevExpress.Mvvm.DataAnnotations;
using DevExpress.XtraReports.Wizards;

namespace DevExpress.Xpf.Reports.UserDesigner.ReportWizard.Pages {
    [POCOViewModel]
    public class MasterDetailQueryModel {
        static int maxId = -1;
        public int Id { get; private set; }
        public int ParentId { get; private set; }
        readonly MasterDetailQueryInfo query;
        internal MasterDetailQueryInfo Query { get { return query; } }
        public string Name { get { return query.DisplayName; } }
        public virtual bool? Checked { get { return query.CheckedState; } set { query.CheckedState = value; } }
        public MasterDetailQueryModel(MasterDetailQueryInfo query, int parentId) {
            this.query = query;
            ParentId = parentId;
            // maxId is static and only grows, so ids run 0, 1, 2 and so on across all instances
            // and are never reused.
            Id = ++maxId;
        }
    }
}
