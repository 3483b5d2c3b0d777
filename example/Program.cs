using System;
using System.Windows;
using DevExpress.Xpf.Reports.UserDesigner;
using DevExpress.XtraReports.UI;

namespace ReportDesignerExample {
    static class Program {
        [STAThread]
        static void Main() {
            var application = new Application();
            var report = new XtraReport { Name = "SampleReport", DisplayName = "Sample report" };
            var detail = new DetailBand { HeightF = 50 };
            detail.Controls.Add(new XRLabel { Name = "label1", Text = "Hello, report designer", WidthF = 300, HeightF = 25 });
            report.Bands.Add(detail);

            var designer = new ReportDesigner();
            var window = new Window { Title = "Report designer example", Width = 1200, Height = 800, Content = designer };
            window.Loaded += (s, e) => designer.OpenDocument(report);
            application.Run(window);
        }
    }
}
