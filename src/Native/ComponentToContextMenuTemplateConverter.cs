/*
 * Maps a report explorer item to the data template for its context menu, resolved by component
 * type through ContextMenuTemplateFinder. The markup extension lets XAML create the converter
 * inline, and conversion runs one way only.
 */
using System;
using System.Windows;
using System.Windows.Data;
using System.Windows.Markup;
using System.Globalization;
using DevExpress.Xpf.Reports.UserDesigner.ReportExplorer.Native;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;
using DevExpress.XtraReports.UI;
namespace DevExpress.Xpf.Reports.UserDesigner.Native {
	public class ComponentToContextMenuTemplateConverter : IValueConverter {
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture) {
			if(value == null)
				return null;
			// Style and formatting rule groups are looked up by their sheet type, so a group of
			// XRControlStyle gets the XRControlStyleSheet menu; any other group type gets no menu.
			if(ReportExplorerHelper.IsComponentGroup(value)) {
				if(value.GetType() == typeof(ComponentGroup<XRControlStyle>))
					return ContextMenuTemplateFinder.FindByComponentType(typeof(XRControlStyleSheet));
				if(value.GetType() == typeof(ComponentGroup<FormattingRule>))
					return ContextMenuTemplateFinder.FindByComponentType(typeof(FormattingRuleSheet));
				return null;
			}
			// The report item is matched before the general diagram item case and always uses the
			// XtraReport template.
			if(value is XtraReportDiagramItem)
				return ContextMenuTemplateFinder.FindByComponentType(typeof(XtraReport));
			XRDiagramItem diagramItem = value as XRDiagramItem;
			if(diagramItem == null || diagramItem.XRObject == null)
				return null;
			return ContextMenuTemplateFinder.FindByComponentType(diagramItem.XRObject.GetType());
		}
		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) { throw new NotSupportedException(); }
	}
	public class ComponentToContextMenuTemplateConverterExtension : MarkupExtension {
		public override object ProvideValue(IServiceProvider serviceProvider) {
			return new ComponentToContextMenuTemplateConverter();
		}
	}
}
