/*
 * Turns a paper width and height into a display string, converted between inches and millimeters.
 * The bound values are width, height, source unit and target unit, in that order. Any null or
 * unset value gives null, and units other than inch or millimeter throw.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Data;
using DevExpress.XtraPrinting;
namespace DevExpress.Xpf.Reports.UserDesigner.ReportWizard.Utils {
	public class PaperKindToSizeStringConverter : System.Windows.Markup.MarkupExtension, IMultiValueConverter {
		public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
			if(values.Any(x => x == null || x == System.Windows.DependencyProperty.UnsetValue))
				return null;
			GraphicsUnit actualUnit = (GraphicsUnit)values[2];
			GraphicsUnit expectedUnit = (GraphicsUnit)values[3];
			if(!(actualUnit == GraphicsUnit.Inch || actualUnit == GraphicsUnit.Millimeter) || (expectedUnit != GraphicsUnit.Inch && expectedUnit != GraphicsUnit.Millimeter))
				throw new InvalidOperationException();
			var width = ConvertFloat((float)values[0], actualUnit, expectedUnit);
			var height = ConvertFloat((float)values[1], actualUnit, expectedUnit);
			// The numbers are formatted with the thread's current culture, not the culture
			// argument.
			return String.Format("{0} x {1}", width, height);
		}
		float ConvertFloat(float value, GraphicsUnit actual, GraphicsUnit expected) {
			// Inches keep two decimals and millimeters keep one. For example, 210 by 297
			// millimeters shown in inches is 8.2677 by 11.6929, which gives "8.27 x 11.69".
			return (float)Math.Round(GraphicsUnitConverter.Convert(value, actual, expected), expected == GraphicsUnit.Inch ? 2 : 1);
		}
		object[] IMultiValueConverter.ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture) {
			throw new System.NotSupportedException();
		}
		public override object ProvideValue(IServiceProvider serviceProvider) {  
			return this;
		}
	}
}
