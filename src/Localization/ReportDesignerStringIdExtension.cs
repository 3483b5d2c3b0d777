/*
 * Resolves ReportDesignerStringId values to localized text through ReportDesignerLocalizer: a
 * markup extension for XAML, and an extension method for code.
 */
namespace DevExpress.Xpf.Reports.UserDesigner.Localization {
    using System;
    using System.Windows.Markup;

    public class ReportDesignerStringIdExtension : MarkupExtension {
        public ReportDesignerStringId StringId { get; set; }
        /// <summary>
        /// Looks the string up each time the markup is evaluated.
        /// </summary>
        public override object ProvideValue(IServiceProvider serviceProvider) {
            return ReportDesignerLocalizer.GetString(StringId);
        }
    }

    internal static class StringIdExtensions {
        public static string GetString(this ReportDesignerStringId stringId) {
            return ReportDesignerLocalizer.GetString(stringId);
        }
    }
}
