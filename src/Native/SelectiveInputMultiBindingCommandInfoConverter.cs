/*
 * Picks three clipboard commands out of a code view's command binding provider and returns them as
 * an array for binding. The class serves as its own markup extension, so XAML uses the same
 * instance as the converter.
 */
namespace DevExpress.Xpf.Reports.UserDesigner.Native {
    using System;
    using System.Globalization;
    using System.Windows.Data;
    using System.Windows.Markup;
    using DevExpress.Xpf.CodeView;
    using DevExpress.Xpf.CodeView.Editing;
    using DevExpress.Xpf.CodeView.Selection;
    using DevExpress.Xpf.CodeView.ViewModel;
    public class SelectiveInputMultiBindingCommandInfoConverter : MarkupExtension, IValueConverter {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture) {
            // The bound value must implement ICommandBindingProvider or the cast throws. The
            // returned order is cut, copy, then paste from the clipboard.
            ICommandBindingProvider commandBindingProvider = (ICommandBindingProvider)value;
            return new InputMultiBindingCommandInfo[] { 
                commandBindingProvider[EditingViewModel.nameofCutToClipboard], 
                commandBindingProvider[SelectionViewModel.nameofCopySelectedText], 
                commandBindingProvider[EditingViewModel.nameofInsertFromClipboard] 
            };
        }
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) {
            throw new NotSupportedException();
        }
        public override object ProvideValue(IServiceProvider serviceProvider) {
            return this;
        }
    }
}
