/*
 * Declares an attached Document property for a preview element. Its change callback detaches the
 * replaced document from the preview and gives the new document this element as its Preview. It
 * also copies the same document into ReportDesignerDocumentView's property on the element, so one
 * assignment links both roles.
 */
using System.Windows;
using DevExpress.Mvvm.UI.Native;
namespace DevExpress.Xpf.Reports.UserDesigner.Native {
    public abstract class ReportDesignerPreview {
        public static readonly DependencyProperty DocumentProperty;
        static ReportDesignerPreview() {
            var registrator = DependencyPropertyRegistrator<ReportDesignerPreview>.New();
            registrator.RegisterAttached(d => GetDocument(d), out DocumentProperty, (ReportDesignerDocument)null, (preview, e) => OnDocumentChanged(preview, e));
        }
        public static ReportDesignerDocument GetDocument(DependencyObject preview) {
            return (ReportDesignerDocument)preview.GetValue(DocumentProperty);
        }
        public static void SetDocument(DependencyObject preview, ReportDesignerDocument document) {
            preview.SetValue(DocumentProperty, document);
        }
        private static void OnDocumentChanged(DependencyObject preview, DependencyPropertyChangedEventArgs e) {
            var oldDocument = (ReportDesignerDocument)e.OldValue;
            var newDocument = (ReportDesignerDocument)e.NewValue;
            IReportDesignerDocument oldDocumentRef = oldDocument;
            IReportDesignerDocument newDocumentRef = newDocument;
            // The old document is unlinked first so it stops pointing at this element once
            // replaced; null on either side is skipped, so assigning null only unlinks.
            if (oldDocument != null) oldDocumentRef.Preview = null;
            if (newDocument != null) newDocumentRef.Preview = preview;
            // Runs even when the new value is null, which clears the view link as well.
            ReportDesignerDocumentView.SetDocument(preview, newDocument);
        }
    }
}
