using System;
using System.Linq;
using System.Reflection;
using DevExpress.Xpf.Reports.UserDesigner.PivotGridDesigner.Native;
using DevExpress.XtraReports.UI;
using Xunit;

namespace DevExpress.Xpf.Reports.UserDesigner.Tests.PivotGridDesigner {
    public class PrintOptionsTests {
        static void Toggle(OptionViewModel option) {
            option.Value = !option.Value;
        }

        [Fact]
        public void EachOptionShowsAndWritesItsOwnPivotGridSetting() {
            var pivot = new XRPivotGrid();
            var options = new PrintOptions(pivot);
            int changes = 0;
            options.PrintOptionsChanged += (s, e) => changes++;
            var map = new Tuple<OptionViewModel, Func<bool>>[] {
                Tuple.Create(options.HorizontalLines, (Func<bool>)(() => pivot.OptionsView.ShowHorzLines)),
                Tuple.Create(options.VerticalLines, (Func<bool>)(() => pivot.OptionsView.ShowVertLines)),
                Tuple.Create(options.FilterHeaders, (Func<bool>)(() => pivot.OptionsView.ShowFilterHeaders)),
                Tuple.Create(options.DataHeaders, (Func<bool>)(() => pivot.OptionsView.ShowDataHeaders)),
                Tuple.Create(options.ColumnHeaders, (Func<bool>)(() => pivot.OptionsView.ShowColumnHeaders)),
                Tuple.Create(options.RowHeaders, (Func<bool>)(() => pivot.OptionsView.ShowRowHeaders)),
                Tuple.Create(options.HeadersOnEveryPage, (Func<bool>)(() => pivot.OptionsPrint.PrintHeadersOnEveryPage)),
                Tuple.Create(options.UnusedFilterFields, (Func<bool>)(() => pivot.OptionsPrint.PrintUnusedFilterFields)),
                Tuple.Create(options.MergeColumnFieldValues, (Func<bool>)(() => pivot.OptionsPrint.MergeColumnFieldValues)),
                Tuple.Create(options.MergeRowFieldValues, (Func<bool>)(() => pivot.OptionsPrint.MergeRowFieldValues)),
            };
            foreach(var pair in map) {
                Assert.Equal(pair.Item2(), pair.Item1.Value);
                bool[] others = map.Where(x => x != pair).Select(x => x.Item2()).ToArray();
                Toggle(pair.Item1);
                Assert.Equal(pair.Item1.Value, pair.Item2());
                Assert.Equal(others, map.Where(x => x != pair).Select(x => x.Item2()));
            }
            Assert.Equal(map.Length, changes);
            Assert.Equal(new[] { options.HorizontalLines, options.VerticalLines }, options.Lines);
            Assert.Equal(6, options.Headers.Count());
            Assert.Equal(new[] { options.MergeColumnFieldValues, options.MergeRowFieldValues }, options.FieldValues);
            Assert.Equal(map.Length, map.Select(x => x.Item1.Description).Distinct().Count());
        }
    }
}
