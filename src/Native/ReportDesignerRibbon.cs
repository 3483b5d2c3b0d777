/*
 * Declares an attached DocumentSelector property for a ribbon element. Its change callback keeps a
 * back-reference in step: the replaced selector has its Ribbon cleared, and the new selector gets
 * this element as its Ribbon. Unlike the preview link, nothing is copied to another property.
 */
using System.Windows;
using DevExpress.Mvvm.Native;
using DevExpress.Mvvm.UI.Native;
namespace DevExpress.Xpf.Reports.UserDesigner.Native {
    public abstract class ReportDesignerRibbon {
        public static readonly DependencyProperty DocumentSelectorProperty;
        static ReportDesignerRibbon() {
            var registrator = DependencyPropertyRegistrator<ReportDesignerRibbon>.New();
            registrator.RegisterAttached(d => ReportDesignerRibbon.GetDocumentSelector(d), out DocumentSelectorProperty, (ReportDesignerDocumentSelector)null, (d, e) => OnDocumentSelectorChanged(d, e));
        }
        public static ReportDesignerDocumentSelector GetDocumentSelector(DependencyObject d) {
            return (ReportDesignerDocumentSelector)d.GetValue(DocumentSelectorProperty);
        }
        public static void SetDocumentSelector(DependencyObject d, ReportDesignerDocumentSelector e) {
            d.SetValue(DocumentSelectorProperty, e);
        }
        private static void OnDocumentSelectorChanged(DependencyObject d, DependencyPropertyChangedEventArgs e) {
            var oldSelector = (ReportDesignerDocumentSelector)e.OldValue;
            var newSelector = (ReportDesignerDocumentSelector)e.NewValue;
            // Each selector holds one Ribbon; if the same selector is assigned to a second
            // element, its Ribbon is overwritten with the latest element.
            if (oldSelector != null) oldSelector.Ribbon = null;
            if (newSelector != null) newSelector.Ribbon = d;
        }
    }
}
