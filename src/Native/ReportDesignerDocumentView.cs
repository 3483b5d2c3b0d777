/*
 * Declares an attached Document property that ties a WPF element acting as a designer view to a
 * ReportDesignerDocument. It has no change callback, so setting it only stores the value;
 * ReportDesignerPreview sets it whenever its own Document changes.
 */
using System.Windows;
using DevExpress.Mvvm.UI.Native;
namespace DevExpress.Xpf.Reports.UserDesigner.Native {
    public abstract class ReportDesignerDocumentView {
        public static readonly DependencyProperty DocumentProperty;
        static ReportDesignerDocumentView() {
            var registrator = DependencyPropertyRegistrator<ReportDesignerDocumentView>.New();
            registrator.RegisterAttached(d => GetDocument(d), out DocumentProperty, (ReportDesignerDocument)null);
        }
        public static ReportDesignerDocument GetDocument(DependencyObject view) {
            return (ReportDesignerDocument)view.GetValue(DocumentProperty);
        }
        public static void SetDocument(DependencyObject view, ReportDesignerDocument document) {
            view.SetValue(DocumentProperty, document);
        }
    }
}
