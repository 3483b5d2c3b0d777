/*
 * Saves reports as XML layout and loads them back, over a stream or a byte array. The interface's
 * Save and Load call the static Serialize and Deserialize, and the byte-array overloads wrap a
 * MemoryStream around the stream versions.
 */
using System;
using System.IO;
using System.Diagnostics;
using System.Linq;
using DevExpress.Xpf.Reports.UserDesigner.Native;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;
using DevExpress.Utils;

namespace DevExpress.Xpf.Reports.UserDesigner {
	public class DefaultReportSerializer : IReportSerializer {
		public void Save(Stream stream, XtraReport report) {
			Serialize(stream, report);
		}
		public XtraReport Load(Stream stream) {
			return Deserialize(stream);
		}
		public static void Serialize(Stream stream, XtraReport report) {
			Guard.ArgumentNotNull(report, "report");
			report.SaveLayoutToXml(stream);
		}
		public static byte[] Serialize(XtraReport report) {
			using(var stream = new MemoryStream()) {
				Serialize(stream, report);
				// ToArray copies the whole buffer whatever the stream position, so the result is
				// the complete layout.
				return stream.ToArray();
			}
		}
		public static XtraReport Deserialize(Stream stream) {
			var source = Tracer.GetSource("DXperience.Reporting", SourceLevels.Error);
			XtraReport report = null;
			// The load runs with the reporting trace source at Error level. If the listener
			// collected any exception while FromStream ran, all of them are thrown together as one
			// AggregateException, even when a report was produced.
			var exeptions = ExceptionListener.DoAndCollectExceptions(() => report = XtraReport.FromStream(stream, true), source);
			if(exeptions.Any()) {
				throw new System.AggregateException(exeptions);
			}
			return report;
		}
		public static XtraReport Deserialize(byte[] data) {
			using(var stream = new MemoryStream(data))
				return Deserialize(stream);
		}
	}
}
