/*
 * The report designer control. It keeps the open documents and the active one, the storage that
 * documents are created in, opened from and saved to, the serializer, the data source wizard
 * settings and services, the context menu customizations and the commands of its ribbon. A view
 * (classic or browser) shows the documents; ShowWindow puts the designer into a window of its own.
 * Every element below the designer finds it through the inherited Designer attached property.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using DevExpress.Mvvm;
using DevExpress.Mvvm.UI;
using DevExpress.Xpf.Bars;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.DataAccess.DataSourceWizard;
using DevExpress.Xpf.Diagram;
using DevExpress.Xpf.Reports.UserDesigner.Native;
using DevExpress.Xpf.Reports.UserDesigner.Localization;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;
using DevExpress.XtraReports.UI;

namespace DevExpress.Xpf.Reports.UserDesigner {
	public class ReportDesigner : Control, INativeReportDesignerUI {
		public static readonly DependencyProperty DesignerProperty = DependencyProperty.RegisterAttached("Designer", typeof(ReportDesigner), typeof(ReportDesigner),
			new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.Inherits));
		public static readonly DependencyProperty ActiveDocumentProperty = DependencyProperty.Register("ActiveDocument", typeof(ReportDesignerDocument), typeof(ReportDesigner),
			new PropertyMetadata(null, (d, e) => ((ReportDesigner)d).OnActiveDocumentChanged(e)));
		public static readonly DependencyProperty ViewProperty = DependencyProperty.Register("View", typeof(IReportDesignerView), typeof(ReportDesigner),
			new PropertyMetadata(null, (d, e) => ((ReportDesigner)d).OnViewChanged((IReportDesignerView)e.OldValue, (IReportDesignerView)e.NewValue)));
		public static readonly DependencyProperty ReportStorageProperty = DependencyProperty.Register("ReportStorage", typeof(IReportStorage), typeof(ReportDesigner),
			new PropertyMetadata(null, null, (d, v) => v ?? new DefaultReportStorage((ReportDesigner)d)));
		public static readonly DependencyProperty ReportSerializerProperty = DependencyProperty.Register("ReportSerializer", typeof(IReportSerializer), typeof(ReportDesigner),
			new PropertyMetadata(null, null, (d, v) => v ?? new DefaultReportSerializer()));
		public static readonly DependencyProperty DataSourceWizardSettingsProperty = DependencyProperty.Register("DataSourceWizardSettings", typeof(DataSourceWizardSettings), typeof(ReportDesigner),
			new PropertyMetadata(null));
		public static ReportDesigner GetDesigner(DependencyObject d) {
			var designer = (ReportDesigner)d.GetValue(DesignerProperty);
			// Report items are not always in the visual tree; they reach the designer through the
			// diagram they belong to.
			var item = d as DiagramItem;
			if(designer == null && item != null) {
				var diagram = XRDiagramItemBase.GetDiagram(item);
				if(diagram != null && diagram != d)
					designer = (ReportDesigner)diagram.GetValue(DesignerProperty);
			}
			return designer;
		}
		public static void SetDesigner(DependencyObject d, ReportDesigner value) {
			d.SetValue(DesignerProperty, value);
		}
		static ReportDesigner() {
			DefaultStyleKeyProperty.OverrideMetadata(typeof(ReportDesigner), new FrameworkPropertyMetadata(typeof(ReportDesigner)));
		}

		readonly ObservableCollection<ReportDesignerDocument> documents = new ObservableCollection<ReportDesignerDocument>();
		IReportDesignerView defaultView;
		public ReportDesigner() {
			// The default styles of the designer and of everything it shows stand in Themes/Generic.xaml;
			// the designer brings them along instead of an assembly-level ThemeInfo attribute.
			Themes.DefaultStyles.Register(this);
			SetResourceReference(StyleProperty, typeof(ReportDesigner));
			SetDesigner(this, this);
			// The defaults come from the coerce callbacks, which WPF runs only on a set value or here.
			CoerceValue(ReportStorageProperty);
			CoerceValue(ReportSerializerProperty);
			Documents = new ReadOnlyObservableCollection<ReportDesignerDocument>(documents);
			ServicesRegistry = new ObservableCollection<EntryBase>();
			ContextMenuCustomizationActions = new ObservableCollection<IBarManagerControllerAction>();
			MessageBoxService = new DXMessageBoxService();
			ActualCommands = new ReportDesignerCommands();
			ActualCommands.Attach(this);
			keyboardController = new ReportDesignerKeyboardController(ActualCommands);
			ActualCommands.RegisterHotKeys(keyboardController);
			Loaded += (s, e) => AttachHostWindow(Window.GetWindow(this));
			Unloaded += (s, e) => AttachHostWindow(null);
		}
		Window hostWindow;
		/// <summary>
		/// The window that hosts the designer closes only after each document has closed, asking to
		/// save its changes.
		/// </summary>
		void AttachHostWindow(Window window) {
			if(hostWindow != null)
				hostWindow.Closing -= OnHostWindowClosing;
			hostWindow = window;
			if(hostWindow != null)
				hostWindow.Closing += OnHostWindowClosing;
		}
		void OnHostWindowClosing(object sender, CancelEventArgs e) {
			if(!e.Cancel && !CloseDocuments())
				e.Cancel = true;
		}
		/// <summary>
		/// Closes the documents one by one as their closing rules say; false when one refuses.
		/// </summary>
		internal bool CloseDocuments() {
			foreach(var document in documents.ToArray()) {
				if(!document.Close(false))
					return false;
			}
			return true;
		}
		readonly ReportDesignerKeyboardController keyboardController;
		/// <summary>
		/// Keys pressed on the active design surface run its commands first; then the designer's own
		/// (new, open, save, undo, ...) run wherever the key was pressed in the designer.
		/// </summary>
		protected override void OnKeyDown(System.Windows.Input.KeyEventArgs e) {
			base.OnKeyDown(e);
			if(!e.Handled && IsInActiveDiagram(e.OriginalSource as DependencyObject))
				keyboardController.ProcessKeyDown(e, CommandScope.Diagram);
			if(!e.Handled)
				keyboardController.ProcessKeyDown(e, CommandScope.Designer);
		}
		/// <summary>
		/// A click on the design surface gives it the keyboard focus, so its keys reach the designer.
		/// </summary>
		protected override void OnPreviewMouseDown(System.Windows.Input.MouseButtonEventArgs e) {
			base.OnPreviewMouseDown(e);
			if(IsInActiveDiagram(e.OriginalSource as DependencyObject) && !ActiveDocument.Diagram.IsKeyboardFocusWithin)
				ActiveDocument.Diagram.Focus();
		}
		bool IsInActiveDiagram(DependencyObject element) {
			var diagram = ActiveDocument == null ? null : ActiveDocument.Diagram;
			for(; element != null && diagram != null; element = element is System.Windows.Media.Visual ? System.Windows.Media.VisualTreeHelper.GetParent(element) : LogicalTreeHelper.GetParent(element)) {
				if(element == diagram)
					return true;
			}
			return false;
		}

		public ReadOnlyObservableCollection<ReportDesignerDocument> Documents { get; private set; }
		public ObservableCollection<EntryBase> ServicesRegistry { get; private set; }
		public ObservableCollection<IBarManagerControllerAction> ContextMenuCustomizationActions { get; private set; }
		public ReportDesignerCommands ActualCommands { get; private set; }
		public IMessageBoxService MessageBoxService { get; set; }
		public IOpenFileDialogService OpenFileDialogService { get; set; }
		public ISaveFileDialogService SaveFileDialogService { get; set; }
		public IDialogService WizardDialogService { get; set; }
		public ReportDesignerDocument ActiveDocument {
			get { return (ReportDesignerDocument)GetValue(ActiveDocumentProperty); }
			set { SetValue(ActiveDocumentProperty, value); }
		}
		public IReportDesignerView View {
			get { return (IReportDesignerView)GetValue(ViewProperty); }
			set { SetValue(ViewProperty, value); }
		}
		/// <summary>
		/// Never null: with no storage set, reports are kept in files chosen through the designer's
		/// file dialogs.
		/// </summary>
		public IReportStorage ReportStorage {
			get { return (IReportStorage)GetValue(ReportStorageProperty); }
			set { SetValue(ReportStorageProperty, value); }
		}
		public IReportSerializer ReportSerializer {
			get { return (IReportSerializer)GetValue(ReportSerializerProperty); }
			set { SetValue(ReportSerializerProperty, value); }
		}
		public DataSourceWizardSettings DataSourceWizardSettings {
			get { return (DataSourceWizardSettings)GetValue(DataSourceWizardSettingsProperty); }
			set { SetValue(DataSourceWizardSettingsProperty, value); }
		}
		/// <summary>
		/// The view that shows the documents: View, or a classic view made on first use.
		/// </summary>
		public IReportDesignerView ActualView {
			get {
				if(View != null)
					return View;
				if(defaultView == null) {
					defaultView = new ReportDesignerClassicView();
					defaultView.AttachReportDesigner(this);
				}
				return defaultView;
			}
		}

		public event DependencyPropertyChangedEventHandler ActiveDocumentChanged;
		public event EventHandler<ReportDesignerDocumentEventArgs> DocumentOpened;
		public event EventHandler<ReportDesignerDocumentClosingEventArgs> DocumentClosing;
		public event EventHandler<ReportDesignerDocumentEventArgs> DocumentClosed;
		public event EventHandler<ReportDesignerDocumentLoadFailedEventArgs> DocumentLoadFailed;
		public event EventHandler<ReportDesignerDocumentSaveFailedEventArgs> DocumentSaveFailed;
		public event EventHandler<ReportDesignerDocumentSubreportLoadFailedEventArgs> SubreportLoadFailed;

		void OnActiveDocumentChanged(DependencyPropertyChangedEventArgs e) {
			var newDocument = (ReportDesignerDocument)e.NewValue;
			if(newDocument != null)
				ActualView.ActivateDocument(newDocument);
			if(ActiveDocumentChanged != null)
				ActiveDocumentChanged(this, e);
		}
		void OnViewChanged(IReportDesignerView oldView, IReportDesignerView newView) {
			if(newView == null)
				return;
			newView.AttachReportDesigner(this);
			foreach(var document in documents)
				newView.OpenDocument(document, d => { });
			if(ActiveDocument != null)
				newView.ActivateDocument(ActiveDocument);
		}

		/// <summary>
		/// Opens a new, unsaved document for the report, or for a new report of the storage when
		/// none is given.
		/// </summary>
		public ReportDesignerDocument NewDocument(XtraReport report = null) {
			var document = new ReportDesignerDocument(this);
			document.Load(report ?? ReportStorage.CreateNewOrDefault(), null);
			return AddDocument(document);
		}
		/// <summary>
		/// Asks the storage which report to open; null when the user cancels.
		/// </summary>
		public ReportDesignerDocument OpenDocument() {
			string reportID = ReportStorage.Open(this);
			return string.IsNullOrEmpty(reportID) ? null : OpenDocument(reportID);
		}
		/// <summary>
		/// A report that is already open is activated instead of opened twice. A failed load is
		/// reported through DocumentLoadFailed; unless its handler says otherwise, the message is
		/// shown (not for a report the user refused to load) and null is returned.
		/// </summary>
		public ReportDesignerDocument OpenDocument(string reportID) {
			var opened = documents.FirstOrDefault(x => string.Equals(x.ReportID, reportID, StringComparison.Ordinal));
			if(opened != null) {
				ActiveDocument = opened;
				return opened;
			}
			var document = new ReportDesignerDocument(this);
			XtraReport report;
			try {
				report = ReportStorage.LoadOrFail(reportID, ReportSerializer);
			} catch(Exception e) {
				var loading = e as ReportLoadingException;
				var args = new ReportDesignerDocumentLoadFailedEventArgs(document, e, reportID) {
					ErrorMessage = ReportStorage.GetErrorMessageOrDefault(e), Rethrow = false, ShowErrorMessage = loading == null || loading.ShowError
				};
				if(DocumentLoadFailed != null)
					DocumentLoadFailed(this, args);
				if(args.Rethrow)
					throw;
				if(args.ShowErrorMessage)
					DoWithMessageBoxService(x => x.ShowMessage(args.ErrorMessage, ReportDesignerStringId.Error.GetString(), MessageButton.OK, MessageIcon.Error));
				return args.ShowOpenFileDialogToSelectNewSource ? OpenDocument() : null;
			}
			document.Load(report, reportID);
			return AddDocument(document);
		}
		public ReportDesignerDocument OpenDocument(XtraReport report) {
			// A report already open (an embedded subreport opened again) shows its document.
			var opened = documents.FirstOrDefault(x => x.Report == report);
			if(opened != null) {
				ActiveDocument = opened;
				return opened;
			}
			var document = new ReportDesignerDocument(this);
			document.Load(report, report.SourceUrl);
			return AddDocument(document);
		}
		ReportDesignerDocument AddDocument(ReportDesignerDocument document) {
			ReportStorage.ResolveSubreports(document.Report, ReportSerializer, e => {
				var args = new ReportDesignerDocumentSubreportLoadFailedEventArgs(document, e.Exception, e.ReportSourceUrl) {
					ErrorMessage = e.ErrorMessage, Rethrow = e.Rethrow, ShowErrorMessage = e.ShowErrorMessage
				};
				if(SubreportLoadFailed != null)
					SubreportLoadFailed(this, args);
				e.ErrorMessage = args.ErrorMessage;
				e.Rethrow = args.Rethrow;
				e.ShowErrorMessage = args.ShowErrorMessage;
				e.MessageBoxService = DoWithMessageBoxService;
			});
			documents.Add(document);
			ActualView.OpenDocument(document, x => ActiveDocument = x);
			ActiveDocument = document;
			if(DocumentOpened != null)
				DocumentOpened(this, new ReportDesignerDocumentEventArgs(document));
			return document;
		}
		internal bool RaiseDocumentClosing(ReportDesignerDocumentClosingEventArgs e) {
			if(DocumentClosing != null)
				DocumentClosing(this, e);
			return !e.Cancel;
		}
		internal void RemoveDocument(ReportDesignerDocument document) {
			if(!documents.Remove(document))
				return;
			ActualView.DestroyDocument(document);
			if(ActiveDocument == document)
				ActiveDocument = documents.LastOrDefault();
			if(DocumentClosed != null)
				DocumentClosed(this, new ReportDesignerDocumentEventArgs(document));
		}
		// The property grid shows the properties as the report elements' metadata says: it is registered before the first designer.
		static readonly bool metadataRegistered = Native.Metadata.MetadataRegistrator.Register();
		/// <summary>
		/// Raised when a report item asks for its properties; the view shows its property grid.
		/// </summary>
		public event EventHandler<ReportDesignerDocumentEventArgs> PropertiesRequested;
		internal void RaisePropertiesRequested(ReportDesignerDocument document) {
			if(PropertiesRequested != null)
				PropertiesRequested(this, new ReportDesignerDocumentEventArgs(document));
		}
		internal void RaiseDocumentSaveFailed(ReportDesignerDocumentSaveFailedEventArgs e) {
			if(DocumentSaveFailed != null)
				DocumentSaveFailed(this, e);
		}

		public void ShowWindow() {
			ShowWindow(null);
		}
		public void ShowWindow(FrameworkElement owner) {
			ActualView.ShowWindow(owner);
		}
		/// <summary>
		/// Closes each document, asking to save its changes, then the window that holds the
		/// designer; a document that refuses to close stops it.
		/// </summary>
		public void Exit() {
			if(!CloseDocuments())
				return;
			var window = Window.GetWindow(this);
			if(window != null)
				window.Close();
		}

		public void DoWithMessageBoxService(Action<IMessageBoxService> action) {
			action(MessageBoxService ?? new DXMessageBoxService());
		}
		public void DoWithOpenFileDialogService(Action<IOpenFileDialogService> action) {
			action(OpenFileDialogService ?? new OpenFileDialogService());
		}
		public void DoWithSaveFileDialogService(Action<ISaveFileDialogService> action) {
			action(SaveFileDialogService ?? new SaveFileDialogService());
		}
		public void DoWithWizardDialogService(Action<IDialogService> action) {
			action(WizardDialogService ?? new DialogService { ViewTemplate = ReportWizardViewModel.ViewTemplate });
		}
	}
}
