/*
 * Round-trips the designer's persisted report info through bytes, and checks that no report gives
 * an empty state and that an empty or unreadable state gives back no report.
 */
using DevExpress.Xpf.Native;
using DevExpress.Xpf.Reports.UserDesigner.Extensions;
using Xunit;

namespace DevExpress.Xpf.Reports.UserDesigner.Tests.Storage {
    public class PersistentReportInfoSerializerTests {
        [Fact]
        public void SavedInfoLoadsBackWithKeyAndName() {
            var serializer = new PersistentReportInfoSerializer();
            // The key and the name are the two values the round-trip must keep.
            byte[] state = serializer.Save(new ReportInfo("reports/Invoice", true) { Name = "Invoice" });
            ReportInfo loaded = serializer.Load(state);
            Assert.Equal("reports/Invoice", loaded.Key);
            Assert.Equal("Invoice", loaded.Name);
        }
        [Fact]
        public void NoReportIsAnEmptyStateAndBack() {
            var serializer = new PersistentReportInfoSerializer();
            // A null report saves as an empty array, not null.
            Assert.Empty(serializer.Save(null));
            Assert.Null(serializer.Load(new byte[0]));
            // Bytes that cannot be read load as null instead of throwing.
            Assert.Null(serializer.Load(new byte[] { 1, 2, 3 }));
        }
    }
}
