/*
 * Gives the group and sort panel the view model of a report model, one per report model, so the
 * panel shows the active document's groups again when the document is activated once more.
 */
using System;
using System.Globalization;
using System.Runtime.CompilerServices;
using System.Windows.Data;
using System.Windows.Markup;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;

namespace DevExpress.Xpf.Reports.UserDesigner.GroupSort.Native {
	public class GroupSortViewModelConverter : MarkupExtension, IValueConverter {
		static readonly ConditionalWeakTable<XtraReportDiagramItem, GroupSortViewModel> viewModels = new ConditionalWeakTable<XtraReportDiagramItem, GroupSortViewModel>();
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture) {
			var reportModel = value as XtraReportDiagramItem;
			return reportModel == null || reportModel.XRObject == null ? null : viewModels.GetValue(reportModel, x => new GroupSortViewModel(x));
		}
		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) {
			throw new NotSupportedException();
		}
		public override object ProvideValue(IServiceProvider serviceProvider) {
			return this;
		}
	}
}
