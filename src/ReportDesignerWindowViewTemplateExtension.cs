/*
 * Returns, as a XAML markup extension, a DataTemplate for the designer window view, built from a
 * template type on first read and cached in a static field so all callers share it.
 */
using System;
using System.Windows;
using System.Windows.Markup;
using DevExpress.XtraReports.UserDesigner;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Reports.UserDesigner.Native;

namespace DevExpress.Xpf.Reports.UserDesigner {
    public class ReportDesignerWindowViewTemplateExtension : MarkupExtension {
        static DataTemplate template;
        public static DataTemplate Template {
            get {
                // A null check on the static field means the template is built once and then
                // reused.
                if (template == null) {
                    template = XamlTemplateHelper.CreateDataTemplate(typeof(ReportDesignerWindowViewTemplate));
                }
                return template;
            }
        }
        public override object ProvideValue(IServiceProvider serviceProvider) { return Template; }
    }
}
