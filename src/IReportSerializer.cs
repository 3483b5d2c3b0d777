/*
 * Writes an XtraReport to a stream and reads one back from a stream.
 */
namespace DevExpress.Xpf.Reports.UserDesigner {
	using System.IO;
	using DevExpress.XtraReports.UI;

	public interface IReportSerializer {
		 void Save(Stream stream, XtraReport report);
		 XtraReport Load(Stream stream);
	}
}
