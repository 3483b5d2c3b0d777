/*
 * Pairs a report type with a display name, and provides an observable collection of such entries
 * for binding.
 */
using System;
using System.Collections.ObjectModel;
namespace DevExpress.Xpf.Reports.UserDesigner.Extensions
{
    public class PredefinedReport {
        public Type Type { get; set; }
        public string ReportName { get; set; }
    }
    public class PredefinedReportCollection : ObservableCollection<PredefinedReport> { }
}
