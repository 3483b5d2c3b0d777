/*
 * View model for the wizard page where summary functions are picked per column of a master-detail
 * query. Callers use IMasterDetailChooseSummaryOptionsPageView to pass in the queries, the columns
 * and a ColumnSummariesSet. The page copies that set into the observable Summaries and mirrors
 * later adds and removes back into the set. It raises ColumnSummariesChanged when summaries are
 * edited and SelectedQueryChanged when the chosen query changes.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using DevExpress.Data.XtraReports.DataProviders;
using DevExpress.Mvvm.DataAnnotations;
using DevExpress.Mvvm.Native;
using DevExpress.Xpf.DataAccess.DataSourceWizard;
using DevExpress.Xpf.Reports.UserDesigner.Localization;
using DevExpress.XtraReports.UI;
using DevExpress.XtraReports.Wizards;
using DevExpress.XtraReports.Wizards.Views;

namespace DevExpress.Xpf.Reports.UserDesigner.ReportWizard.Pages {
    [POCOViewModel]
    public class MasterDetailChooseSummaryOptionsPage : WizardPageBase, IMasterDetailChooseSummaryOptionsPageView, IReportWizardPage {
        /// <summary>
        /// Every SummaryFunc value except the four listed. Except is deferred, so this filter runs
        /// again each time AvailableSummaryFunctions is enumerated.
        /// </summary>
        readonly IEnumerable<SummaryFunc> availableSummaryFunctions = ((SummaryFunc[])Enum.GetValues(typeof(SummaryFunc))).Except(new [] { SummaryFunc.Custom, SummaryFunc.RecordNumber, SummaryFunc.RunningSum, SummaryFunc.DStdDevP });

        /// <summary>
        /// Backing fields for the explicit interface events, so only this class can raise them.
        /// </summary>
        event EventHandler columnSummariesChanged;
        event EventHandler selectedQueryChanged;
        event EventHandler IMasterDetailChooseSummaryOptionsPageView.ColumnSummariesChanged {
            add { columnSummariesChanged += value; }
            remove { columnSummariesChanged -= value; }
        }
        event EventHandler IMasterDetailChooseSummaryOptionsPageView.SelectedQueryChanged {
            add { selectedQueryChanged += value; }
            remove { selectedQueryChanged -= value; }
        }


        public override string Description {
            get {
                return ReportDesignerStringId.ReportWizard_MasterDetailConfigurePage.GetString();
            }
        }

        public virtual IEnumerable<MasterDetailQueryInfo> AvailableQueries { get; protected set; }
        public virtual IEnumerable<ColumnInfo> AvailableColumns { get; protected set; }
        public virtual ObservableCollection<ColumnSummaries> Summaries { get; protected set; }
        public virtual MasterDetailQueryInfo SelectedQuery { get; set; }
        public virtual bool IgnoreNullValues { get; set; }
        public virtual IEnumerable<SummaryFunc> AvailableSummaryFunctions {
            get { return availableSummaryFunctions; }
        }

        /// <summary>
        /// By the POCO view model convention, the generated subclass calls this after the virtual
        /// SelectedQuery property is set to a new value.
        /// </summary>
        protected void OnSelectedQueryChanged() {
            selectedQueryChanged.Raise(this);
        }

        /// <summary>
        /// Keeps the set passed to FillColumnSummaries in step with Summaries. Only Add and Remove
        /// actions are copied, so Replace, Move and Reset do not reach the set.
        /// </summary>
        void OnSummariesCollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e) {
            if (e.Action == NotifyCollectionChangedAction.Add) {
                e.NewItems.Cast<ColumnSummaries>().ForEach(x => summaries.Add(x));
            } else if(e.Action == NotifyCollectionChangedAction.Remove)
                e.OldItems.Cast<ColumnSummaries>().ForEach(x => summaries.Remove(x));
        }
        /// <summary>
        /// Raises ColumnSummariesChanged only for an item already in Summaries; any other item is
        /// ignored. Summaries is null until FillColumnSummaries has run.
        /// </summary>
        public void OnNewColumnSummariesAdded(ColumnSummaries columnSummaries) {
            if(!Summaries.Contains(columnSummaries))
                return;
            columnSummariesChanged.Raise(this);
        }
        public void RemoveColumnSummaries(ColumnSummaries columnSummaries) {
            if(columnSummaries == null)
                return;
            if(!Summaries.Contains(columnSummaries))
                return;
            // This removal fires OnSummariesCollectionChanged, so the item also leaves the backing
            // set before the event is raised.
            Summaries.Remove(columnSummaries);
            columnSummariesChanged.Raise(this);
        }
        /// <summary>
        /// The set last given to FillColumnSummaries; null before that first call.
        /// </summary>
        ColumnSummariesSet summaries;
        void IMasterDetailChooseSummaryOptionsPageView.Initialize(IEnumerable<MasterDetailQueryInfo> queries) {
            AvailableQueries = queries;
        }
        void IMasterDetailChooseSummaryOptionsPageView.FillColumnSummaries(ColumnSummariesSet summaries) {
            // Detaches the old collection first; Do skips it while Summaries is still null.
            // Without this, edits to a stale collection would still be written into the new set.
            Summaries.Do(x => x.CollectionChanged -= this.OnSummariesCollectionChanged);
            this.summaries = summaries;
            Summaries = new ObservableCollection<ColumnSummaries>(summaries);
            Summaries.CollectionChanged += this.OnSummariesCollectionChanged;
        }
        void IMasterDetailChooseSummaryOptionsPageView.SetAvailableColumns(ColumnInfo[] columns) {
            AvailableColumns = columns;
        }
    }
}
