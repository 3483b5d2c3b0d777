/*
 * Adapts a ReportDesignerDocument to the IDocumentContent contract of a document pane. The title
 * is read from the document, and title changes are forwarded as property-change notifications. The
 * pane's close and destroy calls are passed on to the document's closing and closed handlers.
 */
using System.ComponentModel;
using DevExpress.Mvvm;
using System.Linq.Expressions;
using DevExpress.Mvvm.Native;
using DevExpress.Utils;
using DevExpress.Xpf.Reports.UserDesigner.Native;
namespace DevExpress.Xpf.Reports.UserDesigner {
	internal sealed class DesignerPaneDocumentContent : BindableBase, IDocumentContent {
		public DesignerPaneDocumentContent(ReportDesignerDocument document) {
			Guard.ArgumentNotNull(document, "document");
			Document = document;
			// Raising a change for Title lets the pane refresh its header when the document's
			// title changes; the handler is never removed, so the document keeps this wrapper
			// reachable.
			Document.TitleChanged += (s, e) => RaisePropertyChanged(nameofTitle);
		}
		public ReportDesignerDocument Document { get; private set; }
		IDocumentOwner IDocumentContent.DocumentOwner { get; set; }
		object IDocumentContent.Title {
			get {
				return Document.Title;
			}
		}
		/// <summary>
		/// The same CancelEventArgs is handed to the document, so the document's OnClosing can
		/// cancel the pane's close.
		/// </summary>
		void IDocumentContent.OnClose(System.ComponentModel.CancelEventArgs e) {
			IReportDesignerDocument documentRef = Document;
			documentRef.OnClosing(e);
		}
		void IDocumentContent.OnDestroy() {
			IReportDesignerDocument documentRef = Document;
			documentRef.OnClosed();
		}
		/// <summary>
		/// The property name comes from an expression rather than a literal, so it always matches
		/// the interface member.
		/// </summary>
		static readonly string nameofTitle = ExpressionHelper.GetPropertyName<IDocumentContent, object>(x => x.Title);
	}
}
