/*
 * Supplies a barcode symbology picker with its choices and its two-way binding. One markup
 * extension gives a shared list that holds one generator per symbology. The converter maps a
 * generator to its symbology code, and maps a chosen symbology back to a generator made by the
 * factory.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Data;
using System.Windows.Markup;
using DevExpress.Mvvm.Native;
using DevExpress.Xpf.Reports.UserDesigner.ChildForm;
using DevExpress.XtraPrinting.BarCode;
using DevExpress.XtraPrinting.BarCode.Native;

namespace DevExpress.Xpf.Reports.UserDesigner.Native {
	public class BarCodeGeneratorBaseToBarCodeSymbologyConverter : MarkupExtension, IValueConverter {
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture) {
			var barCodeGeneratorBase = value as BarCodeGeneratorBase;
			// A null value, or one that is not a generator, shows as Codabar, so the picker always
			// has a selection.
			return barCodeGeneratorBase.Return(x => x.SymbologyCode, () => BarCodeSymbology.Codabar);
		}

		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) {
			// A value that is not a symbology gives null; otherwise the factory builds the
			// generator that goes back to the bound property.
			var symbology = value as BarCodeSymbology?;
			if (symbology == null)
				return null;
			return BarCodeGeneratorFactory.Create((BarCodeSymbology)symbology);
		}
		public override object ProvideValue(IServiceProvider serviceProvider) {
			return this;
		}
	}
	public class BarCodeSymbologyItemsSource : MarkupExtension {
		/// <summary>
		/// Built once, when the type is first used, and then shared by every picker.
		/// </summary>
		static readonly IEnumerable<BarCodeGeneratorBase> Symbologies = Enum.GetValues(typeof(BarCodeSymbology)).Cast<BarCodeSymbology>()
			.Select(x => BarCodeGeneratorFactory.Create(x))
			.ToList();
		public override object ProvideValue(IServiceProvider serviceProvider) {
			return Symbologies;
		}
	}
}
