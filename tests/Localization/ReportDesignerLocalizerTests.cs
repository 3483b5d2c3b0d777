using System;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;
using DevExpress.Xpf.Reports.UserDesigner.Localization;
using Xunit;

namespace DevExpress.Xpf.Reports.UserDesigner.Tests.Localization {
    public class ReportDesignerLocalizerTests {
        class CustomLocalizer : ReportDesignerLocalizer {
            public override string GetLocalizedString(ReportDesignerStringId id) { return "custom " + id; }
        }

        // Every caption the views take from the localizer (the command bar, the panels, the menus) names an id of the
        // enum that the designer's own table has a text for (a wrong id would only fail when the view is loaded), and
        // shows the text of the active localizer, a custom one the caller sets included.
        [Fact]
        public void ViewCaptionsComeFromTheActiveLocalizer() {
            var themes = Path.Combine(Path.GetDirectoryName(SourcePath()), "..", "..", "src", "Themes");
            var ids = Directory.GetFiles(themes, "*.xaml").SelectMany(x => Regex.Matches(File.ReadAllText(x), @"ReportDesignerStringId StringId=(\w+)").Cast<Match>()).Select(x => x.Groups[1].Value).Distinct().ToList();
            Assert.Contains("AlignLeft_Caption", ids);
            Assert.Contains("FontName_Hint", ids);
            Assert.Contains("MoveUp", ids);
            Assert.Contains("ReportExplorer", ids);
            var table = new ReportDesignerLocalizer();
            ReportDesignerLocalizer.Active = new CustomLocalizer();
            try {
                foreach(var id in ids) {
                    ReportDesignerStringId value;
                    Assert.True(Enum.TryParse(id, out value), id);
                    Assert.False(string.IsNullOrEmpty(table.GetLocalizedString(value)), id);
                    Assert.Equal("custom " + id, new ReportDesignerStringIdExtension { StringId = value }.ProvideValue(null));
                }
            } finally {
                ReportDesignerLocalizer.Active = null;
            }
        }
        static string SourcePath([CallerFilePath] string path = null) { return path; }
    }
}
