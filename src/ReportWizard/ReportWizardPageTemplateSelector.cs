using System.Windows;
using System.Windows.Controls;
using DevExpress.Xpf.DataAccess.DataSourceWizard;
namespace DevExpress.Xpf.Reports.UserDesigner.ReportWizard {
    /// <summary>
    /// Picks a wizard page's template by the page's type, or by a base type for the run-time POCO
    /// subclass of a page.
    /// </summary>
    public class ReportWizardPageTemplateSelector : DataSourceWizardPageTemplateSelector {
        public override DataTemplate SelectTemplate(object item, DependencyObject container) {
            var element = container as FrameworkElement;
            for(var type = item == null ? null : item.GetType(); type != null && element != null; type = type.BaseType) {
                var template = element.TryFindResource(new DataTemplateKey(type)) as DataTemplate;
                if(template != null)
                    return template;
            }
            return base.SelectTemplate(item, container);
        }
    }
}
