/*
 * Supplies the report explorer context menu's data context by wrapping the bound diagram control
 * in a new context-menu items data object on each conversion. Null passes through as null, and any
 * other non-diagram value fails the cast. Conversion is one-way, and the companion markup
 * extension gives each XAML use a new converter.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using DevExpress.Xpf.Diagram;
using DevExpress.Xpf.Docking;
using DevExpress.Xpf.LayoutControl;
using DevExpress.Xpf.Reports.UserDesigner.Localization;
using DevExpress.Xpf.Reports.UserDesigner.Native;
using DevExpress.Xpf.Reports.UserDesigner.ReportExplorer;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;
namespace DevExpress.Xpf.Reports.UserDesigner.Native {
	public class ReportExplorerContextMenuDataContextConverter : IValueConverter {
		#region IValueConverter Members
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture) {
			if(value == null)
				return null;
			var diagramControl = (XRDiagramControl)value;
			return new XRDiagramContextMenuItemsData(diagramControl);
		}
		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) {
			throw new NotSupportedException();
		}
		#endregion
	}
	public class ReportExplorerContextMenuDataContextConverterExtension : System.Windows.Markup.MarkupExtension {
		public override object ProvideValue(IServiceProvider serviceProvider) {
			return new ReportExplorerContextMenuDataContextConverter();
		}
	}
}
