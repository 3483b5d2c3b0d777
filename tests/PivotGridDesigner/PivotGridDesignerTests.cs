using System.Drawing;
using System.IO;
using System.Linq;
using DevExpress.Xpf.Reports.UserDesigner.PivotGridDesigner.Native;
using DevExpress.XtraPivotGrid;
using DevExpress.XtraReports.UI;
using Xunit;

namespace DevExpress.Xpf.Reports.UserDesigner.Tests.PivotGridDesigner {
    public class PivotGridDesignerTests {
        static XRPivotGrid Grid() {
            var grid = new XRPivotGrid { Name = "reportGrid", DataSource = new[] { 1, 2 } };
            var sales = grid.Fields.Add("Sales", PivotArea.DataArea);
            sales.Name = "fieldSales";
            sales.CellFormat.FormatString = "c2";
            grid.Fields.Add("Region", PivotArea.RowArea).Name = "fieldRegion";
            grid.OptionsView.ShowHorzLines = false;
            grid.OptionsPrint.PrintHeadersOnEveryPage = true;
            grid.Appearance.Cell.BackColor = Color.Red;
            return grid;
        }
        [Fact]
        public void TheDesignersCopyKeepsFieldsAndOptionsAndSavingWritesEditsBack() {
            var grid = Grid();
            var copy = new XRPivotGrid { Name = "copy" };
            PivotGridHelper.Copy(grid, copy);
            Assert.Equal(new[] { "fieldSales", "fieldRegion" }, copy.Fields.Select(x => x.Name));
            Assert.Equal(PivotArea.DataArea, copy.Fields[0].Area);
            Assert.Equal("c2", copy.Fields[0].CellFormat.FormatString);
            Assert.Same(copy, copy.Fields[1].PivotGrid);
            Assert.False(copy.OptionsView.ShowHorzLines);
            Assert.True(copy.OptionsPrint.PrintHeadersOnEveryPage);
            Assert.Equal(Color.Red.ToArgb(), copy.Appearance.Cell.BackColor.ToArgb());
            Assert.Same(grid.DataSource, copy.DataSource);
            Assert.Equal("copy", copy.Name);

            copy.Fields.RemoveAt(1);
            copy.Fields[0].Area = PivotArea.ColumnArea;
            copy.OptionsView.ShowVertLines = false;
            PivotGridHelper.Copy(copy, grid);
            Assert.Equal("fieldSales", grid.Fields.Single().Name);
            Assert.Equal(PivotArea.ColumnArea, grid.Fields[0].Area);
            Assert.False(grid.OptionsView.ShowVertLines);
            Assert.Equal("reportGrid", grid.Name);
        }
        [Fact]
        public void TheCopyListsTheFieldsOfTheGridsDataMemberAndABrokenLayoutFileReadsNothing() {
            var data = new System.Data.DataSet();
            data.Tables.Add("Sales").Columns.Add("Amount", typeof(decimal));
            data.Tables["Sales"].Columns.Add("Region");
            data.Tables.Add("Regions").Columns.Add("Name");
            var grid = new XRPivotGrid { DataSource = data, DataMember = "Sales" };
            grid.Fields.Add("Amount", PivotArea.DataArea).Name = "fieldAmount";
            var copy = new XRPivotGrid();
            PivotGridHelper.Copy(grid, copy);
            Assert.Equal(new[] { "Amount", "Region" }, PivotGridHelper.GetData(copy).GetFieldList());

            var path = Path.GetTempFileName();
            try {
                File.WriteAllText(path, "<XtraSerializer><Object DataMember=\"Regions\"><Fields>");
                grid.RestoreLayoutCore(PivotGridHelper.GetData(grid).CreateXmlXtraSerializer(), path, new PivotGridOptionsLayout());
                Assert.Equal("Sales", grid.DataMember);
                Assert.Equal("fieldAmount", grid.Fields.Single().Name);
            } finally {
                File.Delete(path);
            }
        }
    }
}
