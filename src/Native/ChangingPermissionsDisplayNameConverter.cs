/*
 * Turns a PDF changing-permissions value into its localized display name for one-way bindings.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Markup;
using DevExpress.XtraPrinting;
using DevExpress.XtraPrinting.Localization;

namespace DevExpress.Xpf.Reports.UserDesigner.Native {
	public class ChangingPermissionsDisplayNameConverter : IValueConverter {
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture) {
			// Unboxing a null or non-enum value throws here.
			ChangingPermissions changingPermissions = (ChangingPermissions)value;
			switch (changingPermissions) {
				case ChangingPermissions.None:
					return PreviewLocalizer.GetString(PreviewStringId.ExportOption_PdfChangingPermissions_None);
				case ChangingPermissions.InsertingDeletingRotating:
					return PreviewLocalizer.GetString(PreviewStringId.ExportOption_PdfChangingPermissions_InsertingDeletingRotating);
				case ChangingPermissions.FillingSigning:
					return PreviewLocalizer.GetString(PreviewStringId.ExportOption_PdfChangingPermissions_FillingSigning);
				case ChangingPermissions.CommentingFillingSigning:
					return PreviewLocalizer.GetString(PreviewStringId.ExportOption_PdfChangingPermissions_CommentingFillingSigning);
				case ChangingPermissions.AnyExceptExtractingPages:
					return PreviewLocalizer.GetString(PreviewStringId.ExportOption_PdfChangingPermissions_AnyExceptExtractingPages);
				// Any value other than the five listed ones throws, rather than showing an empty
				// name.
				default:
					throw new InvalidOperationException();
			}
		}
		/// <summary>
		/// One-way only: a display name is never parsed back into a permission.
		/// </summary>
		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) {
			throw new NotSupportedException();
		}
	}
	/// <summary>
	/// Each XAML use gets its own new converter instance.
	/// </summary>
	public class ChangingPermissionsDisplayNameConverterExtension : MarkupExtension {
		public override object ProvideValue(IServiceProvider serviceProvider) {
			return new ChangingPermissionsDisplayNameConverter();
		}
	}
}
