// The report wizard run page by page on a new report, as its control runs it, and the report it builds from a database's table.
using System;
using System.IO;
using System.Linq;
using DevExpress.Data.WizardFramework;
using DevExpress.DataAccess.ConnectionParameters;
using DevExpress.DataAccess.Sql;
using DevExpress.DataAccess.Wizard.Model;
using DevExpress.Xpf.DataAccess.DataSourceWizard;
using DevExpress.Xpf.Reports.UserDesigner.ReportWizard;
using DevExpress.XtraReports.UI;
using DevExpress.XtraReports.Wizards;
using Pages = DevExpress.Xpf.Reports.UserDesigner.ReportWizard.Pages;
using Xunit;

namespace DevExpress.Xpf.Reports.UserDesigner.Tests.ReportWizard {
    /// <summary>
    /// Runs the report wizard page by page and checks that the report built from the result matches
    /// each page's choice. One run works over a SQLite table, the other over a list of objects with
    /// a nested list.
    /// </summary>
    public class ReportWizardRunTests {
        /// <summary>
        /// Line and Order give a list of objects whose nested Lines list is offered as a detail
        /// query named Lines.
        /// </summary>
        public class Line {
            public string Product { get; set; }
            public int Quantity { get; set; }
        }
        public class Order {
            public string Number { get; set; }
            public System.Collections.Generic.List<Line> Lines { get; set; }
        }

        /// <summary>
        /// Builds the page factory on a container with the views registered and starts at the
        /// report type page; unlike the choices tests, no data source wizard settings are
        /// registered.
        /// </summary>
        static Wizard<IDataSourceModel> StartWizard(ReportCreationController controller) {
            var container = new ViewModelSourceIntegrityContainer();
            container.RegisterType<DevExpress.XtraReports.Wizards.Views.IChooseDataSourcePageView, ChooseDataSourcePageView>();
            ReportWizardPageFactory<XtraReportModel>.RegisterViews(container);
            var factory = ReportWizardPageFactory<XtraReportModel>.Create();
            factory.Container = container;
            var wizard = new Wizard<IDataSourceModel>(controller.CreateReportModel(), factory.GetPage);
            wizard.Start(typeof(DevExpress.XtraReports.Wizards.Presenters.ChooseReportTypePage<XtraReportModel>));
            return wizard;
        }
        // As the Next button does: it is enabled only while the wizard can move on.
        internal static T Next<T>(Wizard<IDataSourceModel> wizard) {
            string error;
            // Asserting CanMoveNext first makes a step fail when the Next button would be
            // disabled; the cast then checks which page was reached.
            Assert.True(wizard.CanMoveNext);
            Assert.True(wizard.MoveNext(out error), error);
            return (T)wizard.CurrentPage.PageContent;
        }

        [Fact]
        public void ThePagesChoicesBuildTheReportTheyDescribe() {
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".sqlite");
            try {
                using(var db = new ConnectionStringParameters("SQLite", "Data Source=" + path).CreateConnection()) {
                    db.Open();
                    var command = db.CreateCommand();
                    // One table with three columns; after connecting, the data page is expected to
                    // have selected it without being told.
                    command.CommandText = "CREATE TABLE Orders (City TEXT, Price REAL, Quantity INTEGER)";
                    command.ExecuteNonQuery();
                }
                RunWizard("Data Source=" + path);
            } finally {
                File.Delete(path);
            }
        }
        static void RunWizard(string connectionString) {
            var newReport = new XtraReport();
            var controller = new ReportCreationController();
            controller.Initialize(newReport, new EntryBase[0]);
            var wizard = StartWizard(controller);
            var typePage = (Pages.ChooseReportTypePage)wizard.CurrentPage.PageContent;
            // Label reports are not offered, and Next stays disabled until a type is chosen.
            Assert.DoesNotContain(ReportType.Label, typePage.ReportTypes);
            Assert.False(wizard.CanMoveNext);
            typePage.ReportType = ReportType.Tabular;
            var dataPage = Next<ChooseDataSourcePageView>(wizard);
            dataPage.ConnectionString = connectionString;
            dataPage.ConnectCommand.Execute(null);
            Assert.Equal("Orders", dataPage.Table);
            var columnsPage = Next<Pages.SelectColumnsPage>(wizard);
            // No columns are chosen yet, so Next is disabled; AddAll then moves all three over.
            Assert.False(wizard.CanMoveNext);
            columnsPage.AddAll();
            var groupPage = Next<Pages.AddGroupingLevelPage>(wizard);
            groupPage.SelectedColumns = groupPage.AvailableColumns.Where(x => x.Name == "City").ToArray();
            Assert.True(groupPage.CanAddLevel());
            groupPage.AddLevel();
            // Grouping by City takes it out of the columns left for further levels.
            Assert.DoesNotContain(groupPage.AvailableColumns, x => x.Name == "City");
            var summaryPage = Next<Pages.ChooseSummaryOptionsPage>(wizard);
            // A Sum of Price, which becomes the report footer's summary label.
            summaryPage.SummaryOptions.Single(x => x.ColumnInfo.Name == "Price").Options.Add(SummaryFunc.Sum);
            // Portrait off is expected back as a landscape report.
            Next<Pages.ChooseReportLayoutPage>(wizard).Portrait = false;
            var stylePage = Next<Pages.ChooseReportStylePage>(wizard);
            stylePage.SelectedReportStyle = stylePage.ReportStyles.Single(x => x.StyleId == ReportStyleId.Corporate);
            Next<Pages.SetReportTitlePage>(wizard).Title = "Orders";
            // The title page is the last one, so only Finish remains.
            Assert.False(wizard.CanMoveNext);
            string finishError;
            Assert.True(wizard.Finish(out finishError));

            var model = (XtraReportModel)wizard.GetResultModel();
            Assert.Equal(ReportStyleId.Corporate, model.ReportStyleId);
            XtraReport report = controller.BuildReport(model);
            // The controller fills in the report it was initialized with.
            Assert.Same(newReport, report);
            Assert.Equal("Orders", report.DataMember);
            // The data source is a SqlDataSource with one query named after the table, which is
            // also the report's DataMember.
            Assert.Equal("Orders", ((SqlDataSource)report.DataSource).Queries.Single().Name);
            Assert.True(report.Landscape);
            XRControl title = report.Bands.OfType<ReportHeaderBand>().Single().Controls.Cast<XRControl>().Single();
            Assert.Equal("Orders", title.Text);
            Assert.Equal("City", report.Bands.OfType<GroupHeaderBand>().Single().GroupFields.Single().FieldName);
            // The detail band binds only Price and Quantity, in that order, because City went to
            // the group header.
            Assert.Equal(new[] { "Price", "Quantity" }, report.Bands.OfType<DetailBand>().Single().Controls.Cast<XRControl>().Select(x => x.DataBindings["Text"].DataMember));
            var sum = (XRLabel)report.Bands.OfType<ReportFooterBand>().Single().Controls[0];
            Assert.Equal(SummaryFunc.Sum, sum.Summary.Func);
            Assert.Equal("Price", sum.DataBindings["Text"].DataMember);
        }

        [Fact]
        public void AMasterDetailReportHasADetailReportPerCheckedNestedList() {
            var controller = new ReportCreationController();
            controller.Initialize(new XtraReport { DataSource = new System.Collections.Generic.List<Order>() }, new EntryBase[0]);
            var wizard = StartWizard(controller);
            ((Pages.ChooseReportTypePage)wizard.CurrentPage.PageContent).ReportType = ReportType.Master;
            var page = Next<Pages.MasterDetailSelectDataMembersPage>(wizard);
            // Nothing is ticked yet, so Next is disabled.
            Assert.False(wizard.CanMoveNext);
            var lines = page.AvailableQueries.Single(x => x.Name == "Lines");
            lines.Checked = true;
            // Calling OnQueryChanged after Checked makes the page list the fields of Lines, and
            // the loop then ticks every field the page offers.
            page.OnQueryChanged(lines);
            foreach(var field in page.AvailableFields.OfType<Pages.Native.MasterDetailFieldModel>())
                field.Checked = true;
            var groupPage = Next<Pages.MasterDetailAddGroupingLevelPage>(wizard);
            // The group and summary pages work on one query at a time, chosen through
            // SelectedQuery before the columns are read.
            groupPage.SelectedQuery = groupPage.AvailableQueries.Single(x => x.Name == "Lines");
            groupPage.SelectedColumns = groupPage.AvailableColumns.Where(x => x.Name == "Product").ToArray();
            groupPage.AddLevel();
            var summaryPage = Next<Pages.MasterDetailChooseSummaryOptionsPage>(wizard);
            summaryPage.SelectedQuery = summaryPage.AvailableQueries.Single(x => x.Name == "Lines");
            // A Sum over Quantity, added straight to the page's Summaries.
            var total = new ColumnSummaries { Column = summaryPage.AvailableColumns.Single(x => x.Name == "Quantity") };
            total.Summaries.Add(SummaryFunc.Sum);
            summaryPage.Summaries.Add(total);
            var layoutPage = Next<Pages.ChooseReportLayoutPage>(wizard);
            Assert.Contains(ReportLayout.Outline2, layoutPage.ReportLayouts);
            layoutPage.ReportLayout = ReportLayout.Outline2;
            string error;
            Assert.True(wizard.Finish(out error));

            XtraReport report = controller.BuildReport((XtraReportModel)wizard.GetResultModel());
            // The master's detail band has exactly one bound control, for Order.Number.
            Assert.Equal("Number", report.Bands.OfType<DetailBand>().Single().Controls.Cast<XRControl>().Single(x => x.DataBindings.Count > 0).DataBindings["Text"].DataMember);
            var detailReport = report.Bands.OfType<DetailReportBand>().Single();
            Assert.Equal("Lines", detailReport.DataMember);
            var header = detailReport.Bands.OfType<GroupHeaderBand>().Single();
            Assert.Equal("Product", header.GroupFields.Single().FieldName);
            // The detail report's detail band holds only Quantity, because Product moved to the
            // group header.
            var quantity = detailReport.Bands.OfType<DetailBand>().Single().Controls.Cast<XRControl>().Single();
            Assert.Equal("Quantity", quantity.DataBindings["Text"].DataMember);
            // The group footer's summary runs over each Product group.
            var groupSum = (XRLabel)detailReport.Bands.OfType<GroupFooterBand>().Single().Controls.Cast<XRControl>().Single();
            Assert.Equal(SummaryRunning.Group, groupSum.Summary.Running);
            var sum = (XRLabel)detailReport.Bands.OfType<ReportFooterBand>().Single().Controls.Cast<XRControl>().Single();
            Assert.Equal(SummaryFunc.Sum, sum.Summary.Func);
            Assert.Equal("Quantity", sum.DataBindings["Text"].DataMember);
            // The summaries live inside the detail report, so the master report has no footer
            // band.
            Assert.Empty(report.Bands.OfType<ReportFooterBand>());
        }
    }
}
