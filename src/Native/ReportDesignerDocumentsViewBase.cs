/*
 * The base of the designer's views (classic and browser). It holds one pane content per open
 * document and the active one, keeps the active pane and the designer's active document in step,
 * and shows the designer in a window of its own: a ribbon window for the classic view, a tabbed
 * window for the browser view. A browser view closes its window when its last tab closes, if so
 * set.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using DevExpress.Mvvm;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Ribbon;

namespace DevExpress.Xpf.Reports.UserDesigner.Native {
	public abstract class ReportDesignerDocumentsViewBase : Control, IReportDesignerView {
		public static readonly DependencyProperty ActiveDocumentContentProperty = DependencyProperty.Register("ActiveDocumentContent", typeof(IDocumentContent), typeof(ReportDesignerDocumentsViewBase),
			new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, (d, e) => ((ReportDesignerDocumentsViewBase)d).OnActiveDocumentContentChanged()));
		readonly ObservableCollection<IDocumentContent> documents = new ObservableCollection<IDocumentContent>();
		Window window;
		protected ReportDesignerDocumentsViewBase() {
			Documents = new ReadOnlyObservableCollection<IDocumentContent>(documents);
		}
		public ReportDesigner Designer { get; private set; }
		public ReadOnlyObservableCollection<IDocumentContent> Documents { get; private set; }
		public IDocumentContent ActiveDocumentContent {
			get { return (IDocumentContent)GetValue(ActiveDocumentContentProperty); }
			set { SetValue(ActiveDocumentContentProperty, value); }
		}
		void OnActiveDocumentContentChanged() {
			var content = ActiveDocumentContent as DesignerPaneDocumentContent;
			if(Designer != null && content != null)
				Designer.ActiveDocument = content.Document;
		}
		DesignerPaneDocumentContent FindContent(ReportDesignerDocument document) {
			return documents.OfType<DesignerPaneDocumentContent>().FirstOrDefault(x => x.Document == document);
		}
		public void AttachReportDesigner(ReportDesigner designer) {
			Designer = designer;
			ReportDesigner.SetDesigner(this, designer);
		}
		public void OpenDocument(ReportDesignerDocument document, Action<ReportDesignerDocument> onDocumentOpened) {
			if(FindContent(document) == null)
				documents.Add(new DesignerPaneDocumentContent(document));
			onDocumentOpened(document);
		}
		public void DestroyDocument(ReportDesignerDocument document) {
			var content = FindContent(document);
			if(content == null)
				return;
			documents.Remove(content);
			if(ActiveDocumentContent == content)
				ActiveDocumentContent = documents.LastOrDefault();
			var browserView = this as ReportDesignerBrowserView;
			if(documents.Count == 0 && window != null && browserView != null && browserView.CloseWindowWhenLastTabIsClosed)
				window.Close();
		}
		public void ActivateDocument(ReportDesignerDocument document) {
			ActiveDocumentContent = FindContent(document);
		}
		/// <summary>
		/// The window's content is the designer, shown through the designer window view template;
		/// the owner's window, if any, owns the new window.
		/// </summary>
		public void ShowWindow(FrameworkElement owner) {
			if(window != null) {
				window.Activate();
				return;
			}
			window = CreateWindow();
			window.DataContext = new ReportDesignerWindowDataContext(Designer);
			window.Content = window.DataContext;
			window.ContentTemplate = ReportDesignerWindowViewTemplateExtension.Template;
			window.Owner = owner == null ? null : Window.GetWindow(owner);
			// The closed window lets the designer go, so that the next window can show it.
			window.Closed += (s, e) => {
				((Window)s).Content = null;
				((Window)s).DataContext = null;
				window = null;
			};
			window.Show();
		}
		protected virtual Window CreateWindow() {
			var browserView = this as ReportDesignerBrowserView;
			if(browserView != null)
				return new DXTabbedWindow { Style = browserView.NewWindowStyle ?? ReportDesignerTabbedWindowStyleExtension.Style };
			return new DXRibbonWindow { Style = ReportDesignerRibbonWindowStyleExtension.Style };
		}
	}
}
