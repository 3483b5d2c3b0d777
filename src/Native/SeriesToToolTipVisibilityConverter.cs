/*
 * A multi-value converter that picks a tooltip for a chart item. It returns the configured
 * Diagram3DToolTip when the item's ShowToolTips value is Diagram3D, and null otherwise. The markup
 * extension lets XAML create a new converter whose Diagram3DToolTip is left unset.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using System.Windows.Markup;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;

namespace DevExpress.Xpf.Reports.UserDesigner.Native {
	public class SeriesToToolTipVisibilityConverter : IMultiValueConverter {
		public SuperTipControl Diagram3DToolTip { get; set; }

		#region IMultiValueConverter Members

		public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture) {
			// Any null or unset binding value yields null before values[0] is cast to a chart
			// item.
			if(values.Any((x) => x == null || x == DependencyProperty.UnsetValue))
				return null;
			ChartToolTip toolTipType = ChartToolTipPropertiesExtensions.GetShowToolTips((XRChartDiagramItem)values[0]);
			switch(toolTipType) {
				case ChartToolTip.Diagram3D:
					return Diagram3DToolTip;
			}
			return null;
		}

		public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture) { throw new NotSupportedException(); }
		#endregion

	}
	public class SeriesToToolTipVisibilityConverterExtension : MarkupExtension {
		public override object ProvideValue(IServiceProvider serviceProvider) {
			return new SeriesToToolTipVisibilityConverter();
		}
	}
}
