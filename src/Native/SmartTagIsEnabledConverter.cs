/*
 * Enables the smart tag only when the bound diagram control's selection holds items of exactly one
 * runtime type. A null or non-diagram value, a null selection, or an empty selection gives false.
 * For example, two items of one class give true, while two items of different classes give false.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Windows.Data;
using System.Windows.Markup;
using DevExpress.Xpf.Diagram;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;

namespace DevExpress.Xpf.Reports.UserDesigner.Native
{
	public class SmartTagIsEnabledConverter : IValueConverter
	{
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			var diagramControl = value as XRDiagramControl;
			return (diagramControl != null) && diagramControl.SelectedItems != null &&
				   diagramControl.SelectedItems.Select(x => x.GetType()).Distinct().Count() == 1;
		}
		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			throw new NotSupportedException();
		}
	}
	public class SmartTagIsEnabledConverterExtension : MarkupExtension<SmartTagIsEnabledConverter>
	{
	}
}
