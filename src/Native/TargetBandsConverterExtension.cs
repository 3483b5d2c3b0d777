/*
 * Lets XAML create a new TargetBandsConverter inline wherever the extension is used.
 */
using System;
using System.Windows.Markup;

namespace DevExpress.Xpf.Reports.UserDesigner.Native {
    public class TargetBandsConverterExtension : MarkupExtension {
        public override object ProvideValue(IServiceProvider serviceProvider) {
            return new TargetBandsConverter();
        }
    }
}
