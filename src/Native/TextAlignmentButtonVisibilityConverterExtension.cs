/*
 * Creates, from XAML, a TextAlignmentButtonVisibilityConverter preset with the alignment given on
 * the extension, so each button's markup can name its own alignment.
 */
using System;
using System.Windows.Markup;
using DevExpress.XtraPrinting;

namespace DevExpress.Xpf.Reports.UserDesigner.Native {
    public class TextAlignmentButtonVisibilityConverterExtension : MarkupExtension {
        public TextAlignment TextAlignment { get; set; }

        public override object ProvideValue(IServiceProvider serviceProvider) {
            return new TextAlignmentButtonVisibilityConverter() { TextAlignment = TextAlignment };
        }
    }
}
