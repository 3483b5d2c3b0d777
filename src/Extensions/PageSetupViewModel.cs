/*
 * Holds display data for wizard choices: a paper format sized for a preview and a named
 * measurement unit.
 */
using DevExpress.XtraReports.UI;
using System.Drawing.Printing;

namespace DevExpress.Xpf.Reports.UserDesigner.Extensions {
    public class PageFormat {
        public PageFormat(double ratio, string name, PaperKind kind) {
            Name = name;
            Kind = kind;
            Width = 300;
            // Width is fixed at 300 and height scales with ratio, e.g. ratio 1.5 gives a 300 by
            // 450 preview.
            Height = Width * ratio;
        }
        public double Width { get; set; }
        public double Height { get; set; }
        public string Name { get; set; }
        public PaperKind Kind { get; set; }
    }

    public class ReportUnitInfo {
        public string Name { get; set; }
        public ReportUnit Unit { get; set; }
    }
}

namespace DevExpress.Xpf.Reports.UserDesigner.Extensions {
    using DevExpress.Mvvm.DataAnnotations;

    /// <summary>
    /// The page-setup step of the new-report wizard: the paper format, the measurement unit and
    /// the orientation of the report. A4, inches and portrait are chosen at first.
    /// </summary>
    [POCOViewModel]
    public class PageSetupViewModel {
        public PageSetupViewModel() {
            PageFormats = new[] {
                new PageFormat(297d / 210d, "A4", PaperKind.A4),
                new PageFormat(11d / 8.5d, "Letter", PaperKind.Letter),
                new PageFormat(14d / 8.5d, "Legal", PaperKind.Legal),
                new PageFormat(10.5d / 7.25d, "Executive", PaperKind.Executive),
                new PageFormat(420d / 297d, "A3", PaperKind.A3),
                new PageFormat(210d / 148d, "A5", PaperKind.A5)
            };
            Units = new[] {
                new ReportUnitInfo { Name = "Inches", Unit = ReportUnit.HundredthsOfAnInch },
                new ReportUnitInfo { Name = "Millimeters", Unit = ReportUnit.TenthsOfAMillimeter },
                new ReportUnitInfo { Name = "Pixels", Unit = ReportUnit.Pixels }
            };
            SelectedPageFormat = PageFormats[0];
            SelectedUnit = Units[0];
        }
        public PageFormat[] PageFormats { get; private set; }
        public ReportUnitInfo[] Units { get; private set; }
        public virtual PageFormat SelectedPageFormat { get; set; }
        public virtual ReportUnitInfo SelectedUnit { get; set; }
        public virtual bool IsHorizontal { get; set; }
    }
}
