// Design in Report Wizard over a master-detail report of a database: detail reports for ticked fields, no bands or controls left from before.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using DevExpress.Data.WizardFramework;
using DevExpress.DataAccess.ConnectionParameters;
using DevExpress.DataAccess.Wizard.Model;
using DevExpress.Xpf.DataAccess.DataSourceWizard;
using DevExpress.Xpf.Reports.UserDesigner.Native;
using DevExpress.Xpf.Reports.UserDesigner.ReportWizard;
using DevExpress.XtraReports.UI;
using DevExpress.XtraReports.Wizards;
using Pages = DevExpress.Xpf.Reports.UserDesigner.ReportWizard.Pages;
using Xunit;

namespace DevExpress.Xpf.Reports.UserDesigner.Tests.ReportWizard {
    /// <summary>
    /// Runs the report wizard twice over one SQLite file. The first run makes a master-detail
    /// report; the second runs on that report marked as opened and checks that the rebuild drops
    /// the bands and controls added in between.
    /// </summary>
    public class ReportWizardChoicesTests {
        // As the wizard control starts it: its views, a multi-query wizard's settings, the type page.
        static Wizard<IDataSourceModel> StartWizard(XtraReport report) {
            var controller = new ReportCreationController();
            controller.Initialize(report, new EntryBase[0]);
            var container = new ViewModelSourceIntegrityContainer();
            container.RegisterType<DevExpress.XtraReports.Wizards.Views.IChooseDataSourcePageView, ChooseDataSourcePageView>();
            var settings = new DataSourceWizardSettings();
            // The settings instance turns on the SQL multi-query wizard and is registered so the
            // container can hand it to the pages it builds.
            settings.SqlWizardSettings.MultiQueryWizard = true;
            container.RegisterInstance(settings);
            ReportWizardPageFactory<XtraReportModel>.RegisterViews(container);
            var factory = ReportWizardPageFactory<XtraReportModel>.Create();
            factory.Container = container;
            var wizard = new Wizard<IDataSourceModel>(controller.CreateReportModel(), factory.GetPage);
            // Starts on the report type page, with the model coming from the controller
            // initialized on the given report.
            wizard.Start(typeof(DevExpress.XtraReports.Wizards.Presenters.ChooseReportTypePage<XtraReportModel>));
            return wizard;
        }
        static T Next<T>(Wizard<IDataSourceModel> wizard) { return ReportWizardRunTests.Next<T>(wizard); }
        /// <summary>
        /// A new controller initialized on the given report builds from the wizard's result model;
        /// Finish's error text serves as the assertion message.
        /// </summary>
        static XtraReport Finish(Wizard<IDataSourceModel> wizard, XtraReport report) {
            string error;
            Assert.True(wizard.Finish(out error), error);
            var controller = new ReportCreationController();
            controller.Initialize(report, new EntryBase[0]);
            return controller.BuildReport((XtraReportModel)wizard.GetResultModel());
        }
        /// <summary>
        /// Reaches only the controls of the report's own bands; controls in bands nested inside a
        /// detail report are not included.
        /// </summary>
        static IEnumerable<XRControl> Labels(XtraReport report) { return report.Bands.Cast<Band>().SelectMany(x => x.Controls.Cast<XRControl>()); }
        /// <summary>
        /// Single makes this an assertion: it throws unless exactly one control binds Text to the
        /// given data member.
        /// </summary>
        static XRControl Field(Band band, string member) { return band.Controls.Cast<XRControl>().Single(x => x.DataBindings["Text"] != null && x.DataBindings["Text"].DataMember == member); }

        [Fact]
        public void DesignInReportWizardRebuildsADatabaseMasterDetailReport() {
            // A fresh temp file for each run; finally deletes it even when an assertion fails.
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".sqlite");
            try {
                using(var db = new ConnectionStringParameters("SQLite", "Data Source=" + path).CreateConnection()) {
                    db.Open();
                    var command = db.CreateCommand();
                    // Shipments refers to Customers twice, through BillTo and ShipTo, and the
                    // second run expects one relation for each: CustomersShipments and
                    // CustomersShipments_1.
                    command.CommandText = "CREATE TABLE Customers (Id INTEGER PRIMARY KEY, Name TEXT); CREATE TABLE Shipments (Id INTEGER PRIMARY KEY, BillTo INTEGER REFERENCES Customers, ShipTo INTEGER REFERENCES Customers, Weight REAL)";
                    command.ExecuteNonQuery();
                }
                // The first report: customers and both keys of their shipments.
                var wizard = StartWizard(new XtraReport());
                ((Pages.ChooseReportTypePage)wizard.CurrentPage.PageContent).ReportType = ReportType.Master;
                var dataPage = Next<ChooseDataSourcePageView>(wizard);
                dataPage.ConnectionString = "Data Source=" + path;
                dataPage.ConnectCommand.Execute(null);
                dataPage.Table = "Customers";
                foreach(var relation in dataPage.Relations)
                    relation.Checked = true;
                var page = Next<Pages.MasterDetailSelectDataMembersPage>(wizard);
                Check(page, page.AvailableQueries.First(), "Name");
                XtraReport report = Finish(wizard, new XtraReport());

                // Opened in the designer, given bands of its own, and rebuilt from the report menu.
                var pageHeader = new PageHeaderBand();
                pageHeader.Controls.Add(new XRLabel { Text = "Old" });
                report.Bands.Add(pageHeader);
                report.Bands.Add(new ReportFooterBand());
                // Marks the report as opened in the designer. The second run then goes from the
                // type page straight to the master-detail page with no data source page, which
                // Next's cast requires.
                report.Extensions["WizardContextKey"] = WizardInitializationKeys.OpenedReport;
                wizard = StartWizard(report);
                ((Pages.ChooseReportTypePage)wizard.CurrentPage.PageContent).ReportType = ReportType.Master;
                page = Next<Pages.MasterDetailSelectDataMembersPage>(wizard);
                Assert.Equal(new[] { "Master", "CustomersShipments", "CustomersShipments_1" }, page.AvailableQueries.Select(x => x.Name));
                Check(page, page.AvailableQueries.First(), "Name");
                // Ticks the first relation with no fields; only the second relation, with Weight
                // ticked, gets a detail report.
                Check(page, page.AvailableQueries.ElementAt(1));
                // Check returns the offered names reversed, so this assertion means the page lists
                // the relation's fields in reverse of the table's column order.
                Assert.Equal(new[] { "Id", "BillTo", "ShipTo", "Weight" }, Check(page, page.AvailableQueries.ElementAt(2), "Weight"));
                XtraReport rebuilt = Finish(wizard, report);
                // Rebuilding yields a new report object rather than reusing the one passed in.
                Assert.NotSame(report, rebuilt);
                Assert.DoesNotContain(rebuilt.Bands.Cast<Band>(), x => x is PageHeaderBand || x is ReportFooterBand);
                Assert.DoesNotContain(Labels(rebuilt), x => x.Text == "Old");
                var detailReport = rebuilt.Bands.OfType<DetailReportBand>().Single();
                // The detail report's DataMember is the master table and the relation, joined by a
                // dot.
                Assert.Equal("Customers.CustomersShipments_1", detailReport.DataMember);
                Field(detailReport.Bands.OfType<DetailBand>().Single(), "Weight");
            } finally {
                File.Delete(path);
            }
        }
        // Ticks the list and the named fields of it, as the user does on the page; gives the names of the fields the list offers.
        static string[] Check(Pages.MasterDetailSelectDataMembersPage page, Pages.MasterDetailQueryModel query, params string[] fields) {
            query.Checked = true;
            // The page refreshes its field list here, so this call must come after setting Checked
            // and before the fields are read.
            page.OnQueryChanged(query);
            // Takes only the fields whose ParentId is the query's Id; names in fields that the
            // query does not offer are skipped without error.
            var offered = page.AvailableFields.OfType<Pages.Native.MasterDetailFieldModel>().Where(x => x.ParentId == query.Id).ToArray();
            foreach(var field in offered.Where(x => fields.Contains(x.Name)))
                field.Checked = true;
            return offered.Select(x => x.Name).Reverse().ToArray();
        }
    }
}
