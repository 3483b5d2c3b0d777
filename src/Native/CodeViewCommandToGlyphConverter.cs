/*
 * Supplies the 16x16 icon for the cut, copy and paste commands of the script editor. It maps the
 * command name to an image name, then resolves that name to an image through the DevExpress image
 * converter and extension.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Markup;
using DevExpress.Xpf.CodeView.Editing;
using DevExpress.Xpf.CodeView.Selection;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Core.Native;

namespace DevExpress.Xpf.Reports.UserDesigner.Native {
	public class CodeViewCommandToGlyphConverter : MarkupExtension, IValueConverter {
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture) {
			DXImageConverter converter = new DXImageConverter();
			var dxImage = (DXImageInfo)converter.ConvertFromInvariantString(GetImageNameByCodeViewModelCommandName((string)value));
			// The extension is called with no service provider, outside any XAML context.
			return new DXImageExtension {
				Image = dxImage
			}.ProvideValue(null);
		}
		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) {
			throw new NotSupportedException();
		}
		/// <summary>
		/// Returns itself, so one object serves as both the markup extension and the converter.
		/// </summary>
		public override object ProvideValue(IServiceProvider serviceProvider) {
			return this;
		}
		/// <summary>
		/// Uses string value equality; any other command name gives null.
		/// </summary>
		static string GetImageNameByCodeViewModelCommandName(string commandName) {
			if(commandName == EditingViewModel.nameofCutToClipboard)
				return "Cut_16x16.png";
			if(commandName == SelectionViewModel.nameofCopySelectedText)
				return "Copy_16x16.png";
			if(commandName == EditingViewModel.nameofInsertFromClipboard)
				return "Paste_16x16.png";
			return null;
		}
	}
}
