/*
 * Chooses the font weight for an entry in a field list: normal when a pivot grid field item in the
 * bound collection already uses the entry's field name, bold when none does. The markup extension
 * lets XAML create the converter inline.
 */
using System;
using System.Collections.Generic;
using System.Windows.Data;
using System.Globalization;
using System.Linq;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;
using DevExpress.XtraPivotGrid;
using System.Windows;
using System.Windows.Markup;

namespace DevExpress.Xpf.Reports.UserDesigner.PivotGridDesigner.Native {
	public class FieldListFontWeightConverter : IMultiValueConverter {
		public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture) {
			// Returns null when any binding input is null or still unset, e.g. before both
			// bindings have resolved, so the casts below never see missing values.
			if(values.Any(x => x == null || x == DependencyProperty.UnsetValue))
				return null;
			var fieldName = (string)values[0];
			var fields = (IEnumerable<XRPivotGridFieldDiagramItem>)values[1];
			// Example: field name "Sales" and a collection holding a "Sales" field item gives
			// Normal, while an empty collection gives Bold.
			return fields.Any(x => ((PivotGridFieldBase)x.XRObject).FieldName == fieldName) ? FontWeights.Normal : FontWeights.Bold;
		}
		public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture) {
			throw new NotSupportedException();
		}
	}
	public class FieldListFontWeightConverterExtension : MarkupExtension {
		public override object ProvideValue(IServiceProvider serviceProvider) {
			return new FieldListFontWeightConverter();
		}
	}
}
