/*
 * Checks the report wizard's parts one at a time without running the wizard. It covers where
 * WizardReportProvider gets the report to start from and how ReportCreationController.BuildReport
 * treats an existing report. It also covers how the master-detail, layout, columns and summary
 * pages keep their lists within what they offer and raise change events.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DevExpress.Xpf.Reports.UserDesigner.Native;
using DevExpress.Xpf.Reports.UserDesigner.ReportWizard;
using DevExpress.Xpf.Reports.UserDesigner.ReportWizard.Pages;
using DevExpress.XtraReports.UI;
using DevExpress.Data.XtraReports.DataProviders;
using DevExpress.XtraReports.Wizards;
using DevExpress.XtraReports.Wizards.Views;
using Xunit;

namespace DevExpress.Xpf.Reports.UserDesigner.Tests.ReportWizard {
    public class ReportWizardPagesTests {
        /// <summary>
        /// A storage stub whose CreateNew returns NewReport, which is null unless set; the other
        /// members return constants.
        /// </summary>
        class Storage : IReportStorage {
            public XtraReport NewReport;
            public bool CanCreateNew() { return true; }
            public XtraReport CreateNew() { return NewReport; }
            public XtraReport CreateNewSubreport() { return null; }
            public bool CanOpen() { return false; }
            public string Open(IReportDesignerUI designer) { return null; }
            public XtraReport Load(string reportID, IReportSerializer serializer) { return null; }
            public string Save(string reportID, IReportProvider provider, bool saveAs, string title, IReportDesignerUI designer) { return null; }
            public string GetErrorMessage(Exception exception) { return null; }
        }

        [Fact]
        public void WizardStartsFromTheOriginalReportOrTheStoragesNewReport() {
            var original = new XtraReport();
            Assert.Same(original, new WizardReportProvider(original, null).NewReport);
            var fromStorage = new XtraReport();
            Assert.Same(fromStorage, new WizardReportProvider(null, new Storage { NewReport = fromStorage }).NewReport);
            // With no original report and a storage whose CreateNew gives null, NewReport still
            // returns a report.
            XtraReport fallback = new WizardReportProvider(null, new Storage()).NewReport;
            Assert.NotNull(fallback);
        }

        /// <summary>
        /// Builds from a model that carries only the report type, so every other choice stays at
        /// its default.
        /// </summary>
        static XtraReport Build(XtraReport original, ReportType type) {
            var controller = new ReportCreationController();
            controller.Initialize(original, new DevExpress.Xpf.DataAccess.DataSourceWizard.EntryBase[0]);
            return controller.BuildReport(new XtraReportModel { ReportType = type });
        }
        static XtraReport ReportWithLabel(object data) {
            var report = new XtraReport { DataSource = data, DataMember = "Orders" };
            var detail = new DetailBand();
            detail.Controls.Add(new XRLabel());
            report.Bands.Add(detail);
            return report;
        }

        [Fact]
        public void BuildingAReportClearsTheOriginalAndKeepsItsDataUnlessTheReportIsEmpty() {
            var data = new[] { "a" };
            XtraReport original = ReportWithLabel(data);
            XtraReport built = Build(original, ReportType.Tabular);
            // A Tabular build reuses the passed report: the detail band's label is removed, but
            // DataSource and DataMember stay.
            Assert.Same(original, built);
            Assert.Empty(built.Bands[BandKind.Detail].Controls);
            Assert.Same(data, built.DataSource);
            Assert.Equal("Orders", built.DataMember);

            XtraReport empty = ReportWithLabel(data);
            // The Empty type returns the same report with its label still in place.
            Assert.Same(empty, Build(empty, ReportType.Empty));
            Assert.Single(empty.Bands[BandKind.Detail].Controls);
        }

        [Fact]
        public void MasterDetailFieldsFollowTheCheckedQueries() {
            var details = new MasterDetailQueryInfo { Name = "Details", Fields = new[] { new MasterDetailFieldInfo { Name = "Qty" } } };
            var orders = new MasterDetailQueryInfo { Name = "Orders", Fields = new[] { new MasterDetailFieldInfo { Name = "Id" }, new MasterDetailFieldInfo { Name = "Date" } }, Relations = new[] { details } };
            // Customers is unchecked; Orders and its nested Details keep the default Checked
            // value.
            var customers = new MasterDetailQueryInfo { Name = "Customers", Checked = false, Fields = new[] { new MasterDetailFieldInfo { Name = "City" } } };
            var page = new MasterDetailSelectDataMembersPage();
            IMasterDetailSelectDataMembersPageView view = page;
            int changes = 0;
            view.Changed += (s, e) => changes++;
            // Initialize flattens the tree into three queries, a child's ParentId being its
            // parent's Id and a top-level query's ParentId -1, and raises Changed once.
            view.Initialize(new[] { orders, customers });

            MasterDetailQueryModel[] queries = page.AvailableQueries.ToArray();
            Assert.Equal(3, queries.Length);
            Assert.Equal(queries[0].Id, queries[1].ParentId);
            Assert.Equal(-1, queries[2].ParentId);
            Assert.Equal(5, page.AvailableFields.Count);
            Assert.Equal(1, changes);

            queries[2].Checked = true;
            page.OnQueryChanged(queries[2]);
            // Checking Customers adds two rows, taking the count from 5 to 7.
            Assert.Equal(7, page.AvailableFields.Count);
            queries[0].Checked = false;
            page.OnQueryChanged(queries[0]);
            // Unchecking Orders leaves two rows, and among ids below int.MaxValue / 2 only
            // Customers' Id remains, so the rows of Details go as well.
            Assert.Equal(new[] { queries[2].Id }, page.AvailableFields.Select(x => x.Id).Distinct().Where(x => x < int.MaxValue / 2));
            Assert.Equal(2, page.AvailableFields.Count);
            queries[0].Checked = true;
            page.OnQueryChanged(queries[0]);
            // Checking Orders again gives 5 rows; each OnQueryChanged raised Changed once, making
            // 4 with Initialize's.
            Assert.Equal(5, page.AvailableFields.Count);
            Assert.Equal(4, changes);
        }

        [Fact]
        public void PagesKeepSelectionsWithinWhatTheyOffer() {
            IChooseReportLayoutPageView layoutView = new ChooseReportLayoutPage();
            // A grouped report selects Stepped; turning grouping off narrows the offered layouts
            // to three and moves the selection to the first of them, Columnar.
            layoutView.IsGroupedReport = true;
            var layoutPage = (ChooseReportLayoutPage)layoutView;
            Assert.Equal(ReportLayout.Stepped, layoutPage.ReportLayout);
            layoutView.IsGroupedReport = false;
            Assert.Equal(new[] { ReportLayout.Columnar, ReportLayout.Tabular, ReportLayout.Justified }, layoutPage.ReportLayouts);
            Assert.Equal(ReportLayout.Columnar, layoutPage.ReportLayout);

            ISelectColumnsPageView columnsView = new SelectColumnsPage();
            columnsView.FillAvailableColumns(new[] { new ColumnInfo { DisplayName = "Price" }, new ColumnInfo { DisplayName = "City" } });
            // Columns are listed sorted by display name, City before Price, and none is active at
            // first.
            Assert.Equal(new[] { "City", "Price" }, ((SelectColumnsPage)columnsView).AvailableColumns.Select(x => x.DisplayName));
            Assert.Empty(columnsView.GetActiveAvailableColumns());
        }

        [Fact]
        public void MasterDetailSummariesEditTheWizardsSet() {
            var page = new MasterDetailChooseSummaryOptionsPage();
            IMasterDetailChooseSummaryOptionsPageView view = page;
            int changes = 0;
            view.ColumnSummariesChanged += (s, e) => changes++;
            var set = new ColumnSummariesSet { new ColumnSummaries() };
            // The page edits the set it is given: adding to Summaries adds to that same set.
            view.FillColumnSummaries(set);
            var added = new ColumnSummaries();
            page.Summaries.Add(added);
            Assert.Contains(added, set);
            page.OnNewColumnSummariesAdded(new ColumnSummaries());
            // Announcing summaries that were never added to the set raises no event.
            Assert.Equal(0, changes);
            page.OnNewColumnSummariesAdded(added);
            page.RemoveColumnSummaries(set[0]);
            page.RemoveColumnSummaries(null);
            Assert.Equal(new[] { added }, set);
            // Two of the three calls above raised ColumnSummariesChanged; removing set[0] leaves
            // only the added summaries in the set.
            Assert.Equal(2, changes);
            Assert.DoesNotContain(SummaryFunc.Custom, page.AvailableSummaryFunctions);
        }
    }
}
