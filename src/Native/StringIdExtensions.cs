/*
 * Converts a PrintingPermissions value into its localized display name from the preview localizer,
 * for use in XAML.
 */
using System;
using System.Text;
using System.Windows;
using System.Windows.Markup;
using DevExpress.Xpf.Printing;
using DevExpress.XtraPrinting;
using DevExpress.XtraPrinting.Localization;

namespace DevExpress.Xpf.Reports.UserDesigner.Native {
	public class PrintingPermissionsDisplayNameConverter : System.Windows.Data.IValueConverter {
		public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
			// Unboxing cast, so null or a value of another type throws instead of falling to the
			// default branch.
			var printingPermission = (PrintingPermissions)value;
			switch(printingPermission) {
				case PrintingPermissions.AllowPrintingAndChanges:
					return PreviewLocalizer.GetString(PreviewStringId.Prop_PermissionLevelAllowChanges);
				case PrintingPermissions.AllowPrinting:
					return PreviewLocalizer.GetString(PreviewStringId.Prop_PermissionLevelAllowPrints);
				case PrintingPermissions.NoPrintingAndChanges:
					return PreviewLocalizer.GetString(PreviewStringId.Prop_PermissionLevelNoPrintsNoChanges);
				default:
					// Any value other than the three named permissions, including a combination of
					// flags, throws InvalidOperationException.
					throw new InvalidOperationException();
			}
		}
		public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
			throw new NotSupportedException();
		}
	}
	public class PrintingPermissionsDisplayNameConverterExtension : MarkupExtension {
		public override object ProvideValue(IServiceProvider serviceProvider) {
			// Each use of the extension in XAML gets a new converter instance.
			return new PrintingPermissionsDisplayNameConverter();
		}
	}
}
