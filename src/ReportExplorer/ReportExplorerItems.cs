/*
 * Describes report explorer entries: each item exposes an icon, name, type text and binding flag
 * and can delete itself, while container items also list child items.
 */
using System.Collections.Generic;
using System.Windows.Media;
using DevExpress.XtraReports.UI;

namespace DevExpress.Xpf.Reports.UserDesigner.ReportExplorer {
	public interface IReportExplorerContainerItem : IReportExplorerItem {
		IEnumerable<IReportExplorerItem> ChildItems { get; }
	}

	public interface IReportExplorerItem {
		ImageSource Icon { get; }
		string ControlName { get; }
		string TypeString { get; }
		bool HasDataBindings { get; }
		void Delete();
	}
}
