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
