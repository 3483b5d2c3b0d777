/*
 * View model for the wizard page where master-detail queries and their fields are checked.
 * Initialize flattens the nested queries into AvailableQueries, giving each node its parent's id.
 * It then builds a flat AvailableFields list: for every checked query, a header row followed by
 * that query's field rows. OnQueryChanged adds or removes those rows when a query's check changes,
 * and each pass raises Changed.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text;
using DevExpress.Mvvm.DataAnnotations;
using DevExpress.Mvvm.Native;
using DevExpress.Mvvm.POCO;
using DevExpress.Xpf.DataAccess.DataSourceWizard;
using DevExpress.Xpf.Reports.UserDesigner.Localization;
using DevExpress.Xpf.Reports.UserDesigner.ReportWizard.Pages.Native;
using DevExpress.XtraReports.Wizards.Views;
using DevExpress.XtraReports.Wizards;

namespace DevExpress.Xpf.Reports.UserDesigner.ReportWizard.Pages {
    [POCOViewModel]
    public class MasterDetailSelectDataMembersPage : WizardPageBase, IMasterDetailSelectDataMembersPageView, IReportWizardPage {
        event EventHandler changed;
        event EventHandler IMasterDetailSelectDataMembersPageView.Changed {
            add { changed += value; }
            remove { changed -= value; }
        }
        public override string Description {
            get {
                return ReportDesignerStringId.ReportWizard_MasterDetailConfigurePage.GetString();
            }
        }
        public virtual IEnumerable<MasterDetailQueryModel> AvailableQueries { get; protected set; }
        public virtual ObservableCollection<MasterDetailFieldModelBase> AvailableFields { get; protected set; }
        void IMasterDetailSelectDataMembersPageView.Initialize(IEnumerable<MasterDetailQueryInfo> queries) {
            var list = new List<MasterDetailQueryModel>();
            AvailableFields = new ObservableCollection<MasterDetailFieldModelBase>();
            CollectQueries(queries, list);
            AvailableQueries = list;
            AvailableQueries.ForEach(x => {
                if(x.Query.Checked)  {
                    this.AvailableFields.Add(ViewModelSource.Create(() => new MasterDetailFieldsCollectionModel(x)));
                    // Field rows are added in reverse of Query.Fields order, and each carries the
                    // query's Id as its ParentId.
                    x.Query.Fields.Reverse().ForEach(f => this.AvailableFields.Add(ViewModelSource.Create(() => new MasterDetailFieldModel(f, x.Id))));
                }
            });
            RaiseChanged();
        }
        /// <summary>
        /// Depth-first preorder: each query comes before its relations, and top-level queries get
        /// parent -1. For example, A with relation B, followed by C, gives A(0, -1), B(1, 0), C(2,
        /// -1) when the id counter starts fresh.
        /// </summary>
        void CollectQueries(IEnumerable<MasterDetailQueryInfo> queries, List<MasterDetailQueryModel> queryList, int parentId = -1) {
            queries.ForEach(x => {
                var q = ViewModelSource.Create(() => new MasterDetailQueryModel(x, parentId));
                queryList.Add(q);
                this.CollectQueries(x.Relations, queryList, q.Id);
            });
        }
        public void OnQueryChanged(MasterDetailQueryModel queryModel) {
            // The Any checks stop a duplicate header being added or a missing one being removed.
            // Adding tests Query.Checked, while removing needs the tri-state Checked to be exactly
            // false, so a null state removes nothing.
            if(queryModel.Query.Checked && !AvailableFields.Any(x => x.Id == queryModel.Id)) {
                var model = ViewModelSource.Create(() => new MasterDetailFieldsCollectionModel(queryModel));
                AvailableFields.Add(model);
                queryModel.Query.Fields.Reverse().ForEach(x => {
                    AvailableFields.Add(ViewModelSource.Create(() => new MasterDetailFieldModel(x, queryModel.Id)));
                });
            }
            else if(queryModel.Checked == false && AvailableFields.Any(x => x.Id == queryModel.Id)) {
                var removeItems = GetChildren(queryModel.Id);
                removeItems.ForEach(x => AvailableFields.Remove(x));
            }
            RaiseChanged();
        }
        IEnumerable<MasterDetailFieldModelBase> GetChildren(int id) {
            // Starts at the header with this id and expands through every row whose ParentId
            // equals a found row's Id. This picks up the query's fields plus the headers and
            // fields of checked child queries. ToArray snapshots the rows before the caller
            // removes them from AvailableFields.
            return AvailableFields.Where(x => x.Id == id).Flatten(x => AvailableFields.Where(f => f.ParentId == x.Id)).ToArray();
        }
        /// <summary>
        /// Do skips the call when no handler is attached.
        /// </summary>
        void RaiseChanged() { changed.Do(x => x(this, EventArgs.Empty)); }
    }
}
