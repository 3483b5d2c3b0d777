// What the report wizard builds of the user's choices: each layout, summaries under their columns, master-detail over a database's related tables, and choices undone on the way.
using System;
using System.Collections.Generic;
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
    public class ReportWizardChoicesTests {
        public class Item { public string Product { get; set; } }
        public class Invoice {
            public string Customer { get; set; }
            public string Number { get; set; }
            public decimal Total { get; set; }
            public List<Item> Items { get; set; }
        }

        // As the wizard control starts it: its views, a multi-query wizard's settings, the type page.
        static Wizard<IDataSourceModel> StartWizard(XtraReport report) {
            var controller = new ReportCreationController();
            controller.Initialize(report, new EntryBase[0]);
            var container = new ViewModelSourceIntegrityContainer();
            container.RegisterType<DevExpress.XtraReports.Wizards.Views.IChooseDataSourcePageView, ChooseDataSourcePageView>();
            var settings = new DataSourceWizardSettings();
            settings.SqlWizardSettings.MultiQueryWizard = true;
            container.RegisterInstance(settings);
            ReportWizardPageFactory<XtraReportModel>.RegisterViews(container);
            var factory = ReportWizardPageFactory<XtraReportModel>.Create();
            factory.Container = container;
            var wizard = new Wizard<IDataSourceModel>(controller.CreateReportModel(), factory.GetPage);
            wizard.Start(typeof(DevExpress.XtraReports.Wizards.Presenters.ChooseReportTypePage<XtraReportModel>));
            return wizard;
        }
        static T Next<T>(Wizard<IDataSourceModel> wizard) { return ReportWizardRunTests.Next<T>(wizard); }
        static XtraReport Finish(Wizard<IDataSourceModel> wizard, XtraReport report) {
            string error;
            Assert.True(wizard.Finish(out error), error);
            var controller = new ReportCreationController();
            controller.Initialize(report, new EntryBase[0]);
            return controller.BuildReport((XtraReportModel)wizard.GetResultModel());
        }
        static IEnumerable<XRControl> Labels(XtraReport report) { return report.Bands.Cast<Band>().SelectMany(x => x.Controls.Cast<XRControl>()); }
        static XRControl Field(Band band, string member) { return band.Controls.Cast<XRControl>().Single(x => x.DataBindings["Text"] != null && x.DataBindings["Text"].DataMember == member); }

        [Fact]
        public void EachLayoutArrangesItsFieldsGroupsAndSummaries() {
            var data = new List<Invoice>();
            var wizard = StartWizard(new XtraReport { DataSource = data });
            ((Pages.ChooseReportTypePage)wizard.CurrentPage.PageContent).ReportType = ReportType.Tabular;
            var columnsPage = Next<Pages.SelectColumnsPage>(wizard);
            Assert.DoesNotContain(columnsPage.AvailableColumns, x => x.Name == "Items");
            columnsPage.AddAll();
            var groupPage = Next<Pages.AddGroupingLevelPage>(wizard);
            Next<Pages.ChooseSummaryOptionsPage>(wizard).SummaryOptions.Single(x => x.ColumnInfo.Name == "Total").Options.Add(SummaryFunc.Sum);
            var arrangements = new HashSet<string>();
            for(int grouped = 0; grouped < 2; grouped++) {
                var layoutPage = Next<Pages.ChooseReportLayoutPage>(wizard);
                foreach(var layout in layoutPage.ReportLayouts.ToArray()) {
                    layoutPage.ReportLayout = layout;
                    XtraReport report = Finish(wizard, new XtraReport { DataSource = data });
                    arrangements.Add(string.Join(";", report.Bands.Cast<Band>().SelectMany(b => b.Controls.Cast<XRControl>().Select(x => b.GetType().Name + (b is GroupHeaderBand ? ((GroupHeaderBand)b).Level : 0) + x.BoundsF + x.Text))));
                    var detail = report.Bands.OfType<DetailBand>().Single();
                    Assert.Equal(Field(detail, "Total").LeftF, Field(report.Bands.OfType<ReportFooterBand>().Single(), "Total").LeftF);
                    Assert.DoesNotContain(Labels(report), x => x.DataBindings["Text"] != null && x.DataBindings["Text"].DataMember == "Items");
                    bool repeated = layout == ReportLayout.Outline2 || layout == ReportLayout.AlignLeft2, tabular = layout == ReportLayout.Tabular || grouped == 1 && !repeated;
                    Assert.Equal(tabular, report.Bands.OfType<PageHeaderBand>().Any());
                    Assert.Equal(repeated, report.Bands.OfType<GroupHeaderBand>().Any(b => b.Controls.Cast<XRControl>().Any(x => x.Text == "Number")));
                    if(layout == ReportLayout.Columnar)
                        Assert.Equal(Field(detail, "Number").TopF, detail.Controls.Cast<XRControl>().Single(x => x.Text == "Number").TopF);
                }
                Assert.Equal(grouped == 0 ? 3 : 8, arrangements.Count);
                if(grouped == 0) {
                    wizard.MoveBack();
                    wizard.MoveBack();
                    groupPage.SelectedColumns = groupPage.AvailableColumns.Where(x => x.Name == "Customer").ToArray();
                    groupPage.AddLevel();
                    Next<Pages.ChooseSummaryOptionsPage>(wizard);
                }
            }
        }

        [Fact]
        public void AMasterDetailReportOverRelatedTablesAndMistakesUndone() {
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".sqlite");
            try {
                using(var db = new ConnectionStringParameters("SQLite", "Data Source=" + path).CreateConnection()) {
                    db.Open();
                    var command = db.CreateCommand();
                    command.CommandText = "CREATE TABLE Customers (Id INTEGER PRIMARY KEY, Name TEXT); CREATE TABLE Orders (Id INTEGER PRIMARY KEY, CustomerId INTEGER REFERENCES Customers, Amount REAL)";
                    command.ExecuteNonQuery();
                }
                var wizard = StartWizard(new XtraReport());
                var typePage = (Pages.ChooseReportTypePage)wizard.CurrentPage.PageContent;
                typePage.ReportType = ReportType.Tabular;
                Assert.Null(Finish(wizard, new XtraReport()).DataSource);
                typePage.ReportType = ReportType.Master;
                var dataPage = Next<ChooseDataSourcePageView>(wizard);
                string message = null;
                wizard.CurrentPage.Error += (s, e) => message = e.Message;
                dataPage.ConnectionString = "Data Source=" + Path.Combine(path + ".missing", "x.sqlite");
                dataPage.ConnectCommand.Execute(null);
                Assert.NotNull(message);
                dataPage.ConnectionString = "Data Source=" + path;
                dataPage.ConnectCommand.Execute(null);
                Assert.Null(message);
                dataPage.Table = "Customers";
                dataPage.Relations.Single(x => x.MasterTable == "Customers" && x.DetailTable == "Orders").Checked = true;
                var page = Next<Pages.MasterDetailSelectDataMembersPage>(wizard);
                var orders = page.AvailableQueries.Single(x => x.Name == "CustomersOrders");
                orders.Checked = true;
                page.OnQueryChanged(orders);
                foreach(var field in page.AvailableFields.OfType<Pages.Native.MasterDetailFieldModel>())
                    field.Checked = true;
                Next<Pages.MasterDetailAddGroupingLevelPage>(wizard);
                XtraReport report = Finish(wizard, new XtraReport());
                Assert.Equal("Customers", report.DataMember);
                Assert.Equal(new[] { "Customers", "Orders" }, ((SqlDataSource)report.DataSource).Queries.Select(x => x.Name));
                Assert.Equal(new[] { "Id=CustomerId" }, ((SqlDataSource)report.DataSource).Relations.SelectMany(x => x.KeyColumns).Select(x => x.ParentKeyColumn + "=" + x.NestedKeyColumn));
                var detailReport = report.Bands.OfType<DetailReportBand>().Single();
                Assert.Equal("Customers.CustomersOrders", detailReport.DataMember);
                Field(detailReport.Bands.OfType<DetailBand>().Single(), "Amount");

                wizard.MoveBack();
                wizard.MoveBack();
                wizard.MoveBack();
                typePage.ReportType = ReportType.Tabular;
                Next<ChooseDataSourcePageView>(wizard);
                Next<Pages.SelectColumnsPage>(wizard).AddAll();
                report = Finish(wizard, new XtraReport());
                Assert.Empty(report.Bands.OfType<DetailReportBand>());
                Assert.Equal(new[] { "Id", "Name" }, report.Bands.OfType<DetailBand>().Single().Controls.Cast<XRControl>().Where(x => x.DataBindings["Text"] != null).Select(x => x.DataBindings["Text"].DataMember));
            } finally {
                File.Delete(path);
            }
        }
    }
}
