/*
 * Tests how FieldListDataSource.GetDataSources lays out report items alongside the data:
 * parameters sit under a node of their own, calculated fields are placed by the data member they
 * were given, and pivot grids are included only when the last argument is true.
 */
using System.Collections.Generic;
using System.Linq;
using DevExpress.Data.Browsing.Design;
using DevExpress.Xpf.Reports.UserDesigner.FieldList;
using DevExpress.Xpf.Reports.UserDesigner.FieldList.Native;
using DevExpress.XtraReports.Parameters;
using DevExpress.XtraReports.UI;
using Xunit;

namespace DevExpress.Xpf.Reports.UserDesigner.Tests.FieldList {
    public class FieldListReportItemsTests {
        /// <summary>
        /// Order nests a list of itself and a single Order, so calculated fields can be attached
        /// under both kinds of member.
        /// </summary>
        public class Order { public string Number { get; set; } public List<Order> Parts { get; set; } public Order Supplier { get; set; } }
        [Fact]
        public void ParametersAndCalculatedFieldsAreNodesOfTheirOwn() {
            var orders = new List<Order>();
            var report = new XtraReport { DataSource = orders };
            report.Parameters.Add(new Parameter { Name = "MinAmount", Type = typeof(decimal) });
            report.Parameters.Add(new Parameter { Name = "Paid", Type = typeof(bool) });
            report.CalculatedFields.Add(new CalculatedField { Name = "Total", FieldType = FieldType.Double });
            // IsLate and Rating are given the Parts and Supplier members, so they appear under
            // those nodes and not at the top level.
            report.CalculatedFields.Add(new CalculatedField(orders, "Parts") { Name = "IsLate", FieldType = FieldType.Boolean });
            report.CalculatedFields.Add(new CalculatedField(orders, "Supplier") { Name = "Rating", FieldType = FieldType.Int32 });

            var sources = FieldListDataSource.GetDataSources(report, null, false).ToList();
            // The parameters node is found by its TypeSpecifics; its children keep the order in
            // which the parameters were added and bind to the report's ParametersDataSource.
            var parameters = sources.Single(x => x.TypeSpecifics == TypeSpecifics.ListOfParameters).Children.ToList();
            Assert.Equal(new[] { "MinAmount", "Paid" }, parameters.Select(x => x.DataMember));
            Assert.Same(report.ParametersDataSource, parameters[0].BindingData.Source);

            var fields = sources[0].Children.ToDictionary(x => x.DisplayName);
            Assert.True(fields["Total"].IsCalculatedFieldNode());
            // A Double calculated field shows as CalcFloat, and IsCalculatedFieldNode marks it.
            Assert.Equal(TypeSpecifics.CalcFloat, fields["Total"].TypeSpecifics);
            Assert.False(fields.ContainsKey("IsLate"));
            // The member path joins the parent member and the field name, as in Parts.IsLate.
            var late = fields["Parts"].Children.Single(x => x.DisplayName == "IsLate");
            Assert.Equal("Parts.IsLate", late.DataMember);
            Assert.Equal(TypeSpecifics.CalcBool, late.TypeSpecifics);
            Assert.Equal("Supplier.Rating", fields["Supplier"].Children.Single(x => x.DisplayName == "Rating").DataMember);
        }
        [Fact]
        public void PivotGridsCountAsDataSourcesOnlyWhenAsked() {
            var report = new XtraReport();
            var detail = new DetailBand();
            report.Bands.Add(detail);
            var pivot = new XRPivotGrid();
            detail.Controls.Add(pivot);
            // The pivot grid in the detail band appears among the sources only when the last
            // argument is true.
            Assert.DoesNotContain(FieldListDataSource.GetDataSources(report, null, false), x => x.DataSource == pivot);
            Assert.Contains(FieldListDataSource.GetDataSources(report, null, true), x => x.DataSource == pivot);
        }
    }
}
