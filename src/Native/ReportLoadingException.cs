/*
 * Exception for a report that fails to load; it requires a non-null report source and keeps it
 * with a ShowError flag that every constructor sets to true.
 */
using System;
using DevExpress.Utils;

namespace DevExpress.Xpf.Reports.UserDesigner.Native {
	public class ReportLoadingException: Exception {
		readonly string reportSource;
		public bool ShowError { get; set; }
		public ReportLoadingException(string message, string reportSource)
			: this(message, reportSource, null) {
		}
		public ReportLoadingException(string message, string reportSource, Exception innerException)
			: base(message, innerException){
			Guard.ArgumentNotNull(reportSource, "reportSource");
			// Callers can clear this flag after construction to suppress showing the error.
			ShowError =true;
			this.reportSource = reportSource;
		}
	}
}
