/*
 * Gives the toolbox panel the tools of a design surface: one ToolboxRegistry per surface, created on
 * first use, so the registration handlers run and their tools create controls on that surface.
 */
using System;
using System.Globalization;
using System.Runtime.CompilerServices;
using System.Windows.Data;
using System.Windows.Markup;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;

namespace DevExpress.Xpf.Reports.UserDesigner.Toolbox {
	public class ToolboxItemsConverter : MarkupExtension, IValueConverter {
		static readonly ConditionalWeakTable<XRDiagramControl, ToolboxRegistry> registries = new ConditionalWeakTable<XRDiagramControl, ToolboxRegistry>();
		public static ToolboxRegistry GetRegistry(XRDiagramControl diagram) {
			return registries.GetValue(diagram, x => new ToolboxRegistry(x));
		}
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture) {
			var diagram = value as XRDiagramControl;
			return diagram == null ? null : GetRegistry(diagram).GetToolBoxItems();
		}
		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) {
			throw new NotSupportedException();
		}
		public override object ProvideValue(IServiceProvider serviceProvider) {
			return this;
		}
	}
}
