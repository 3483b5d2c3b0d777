/*
 * Saves a report to bytes and loads it back, passing both directions unchanged to
 * DefaultReportSerializer.
 */
using DevExpress.Xpf.Reports.UserDesigner;
using DevExpress.XtraReports.UI;

namespace DevExpress.Xpf.Native {
    class PersistentReportSerializer {
        public XtraReport Load(byte[] bytes) {
            return DefaultReportSerializer.Deserialize(bytes);
        }
        public byte[] Save(XtraReport report) {
            return DefaultReportSerializer.Serialize(report);
        }
    }
}
