/*
 * Serves built-in reports from a PredefinedReportCollection, keyed by each entry's ReportName. On
 * duplicate names the first entry wins.
 */
using DevExpress.Xpf.Reports.UserDesigner.Extensions;
using System;
using System.Linq;
using DevExpress.Mvvm.Native;
using DevExpress.XtraReports.UI;

namespace DevExpress.Xpf.Native {
    class PredefinedReportsStore {
        PredefinedReportCollection collection;
        public PredefinedReportsStore(PredefinedReportCollection collection) {
            this.collection = collection;
        }
        public XtraReport GetItem(string key) {
            // Creates a new report on every call from the entry's type, which needs a public
            // parameterless constructor. An unknown key gives null.
            return collection.FirstOrDefault(r => r.ReportName == key).With(info => (XtraReport)Activator.CreateInstance(info.Type));
        }
        public string[] GetKeys() {
            return collection.Select(r => r.ReportName).ToArray();
        }
        public ReportInfo GetMetadata(string key) {
            // The displayed name is the key itself.
            return collection.FirstOrDefault(r => r.ReportName == key).With(m => new ReportInfo(key, true) { Name = key });
        }
    }
}
