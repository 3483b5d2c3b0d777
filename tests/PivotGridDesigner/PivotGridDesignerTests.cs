using System.Linq;
using DevExpress.Xpf.Reports.UserDesigner.PivotGridDesigner.Native;
using DevExpress.XtraPivotGrid;
using DevExpress.XtraReports.UI;
using Xunit;

namespace DevExpress.Xpf.Reports.UserDesigner.Tests.PivotGridDesigner {
    public class PivotGridDesignerTests {
        // The designer edits a copy of the report's grid (PivotGridDesigner.CreateFakeReport), its pages list the
        // copy's data fields and write its options, and closing copies it back without its fields, which return
        // to the report's grid as items (PivotGridDesigner.Save).
        [Fact]
        public void TheDesignerEditsACopyOfTheGridAndClosingWritesItsOptionsBack() {
            var data = new System.Data.DataSet();
            data.Tables.Add("Sales").Columns.Add("Amount", typeof(decimal));
            data.Tables["Sales"].Columns.Add("Region");
            data.Tables.Add("Regions").Columns.Add("Name");
            var grid = new XRPivotGrid { Name = "reportGrid", DataSource = data, DataMember = "Sales" };
            grid.Fields.Add("Amount", PivotArea.DataArea).Name = "fieldAmount";

            var copy = new XRPivotGrid();
            PivotGridHelper.Copy(grid, copy);
            Assert.Equal(new[] { "Amount", "Region" }, PivotGridHelper.GetData(copy).GetFieldList());
            Assert.Equal("fieldAmount", copy.Fields.Single().Name);
            var options = new PrintOptions(copy);
            options.HorizontalLines.Value = false;
            options.HeadersOnEveryPage.Value = true;

            copy.Fields.Clear();
            PivotGridHelper.Copy(copy, grid);
            Assert.False(grid.OptionsView.ShowHorzLines);
            Assert.True(grid.OptionsPrint.PrintHeadersOnEveryPage);
            Assert.Empty(grid.Fields);
            Assert.Equal("Sales", grid.DataMember);
            Assert.Same(data, grid.DataSource);
            Assert.Equal("reportGrid", grid.Name);
        }
    }
}
