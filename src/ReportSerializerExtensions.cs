/*
 * Converts between byte arrays and reports by passing them through an in-memory stream to the
 * serializer's stream-based Load and Save.
 */
using DevExpress.Xpf.Reports.UserDesigner;
using DevExpress.XtraReports.UI;
using DevExpress.Utils;
using System.IO;

namespace DevExpress.Xpf.Reports.UserDesigner {
    public static class ReportSerializerExtensions {
        public static XtraReport Load(this IReportSerializer serializer, byte[] data) {
            Guard.ArgumentNotNull(serializer, "serializer");
            return serializer.Load(new MemoryStream(data));
        }
        public static byte[] Save(this IReportSerializer serializer, XtraReport report) {
            Guard.ArgumentNotNull(serializer, "serializer");
            MemoryStream stream = new MemoryStream();
            serializer.Save(stream, report);
            // ToArray copies only the bytes that were written, not the whole internal buffer.
            return stream.ToArray();
        }
    }
}
