/*
 * One report opened in the designer: the design surface (an XRDiagramControl whose root item shows
 * the report), the key the storage knows the report by, its title, whether it has unsaved changes,
 * which view of it (designer, scripts or preview) is shown, and the script and scripting model of
 * its scripts view. It saves itself through the designer's storage, asks to save unsaved changes
 * when it closes, and serves as the owner of its report model: it opens subreports and runs the
 * report wizard in the same designer.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.Windows;
using DevExpress.Diagram.Core.Native;
using DevExpress.Mvvm;
using DevExpress.Xpf.Reports.UserDesigner.Native;
using DevExpress.Xpf.Reports.UserDesigner.Localization;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;
using DevExpress.XtraReports.UI;

namespace DevExpress.Xpf.Reports.UserDesigner {
	public class ReportDesignerDocument : DependencyObject, IReportDesignerDocument, IReportModelOwner, IReportProvider {
		public static readonly DependencyProperty ViewKindProperty = DependencyProperty.Register("ViewKind", typeof(ReportDesignerDocumentViewKind), typeof(ReportDesignerDocument),
			new PropertyMetadata(ReportDesignerDocumentViewKind.Designer, (d, e) => ((ReportDesignerDocument)d).RaiseViewKindChanged()));
		public static readonly DependencyProperty ScriptsProperty = DependencyProperty.Register("Scripts", typeof(string), typeof(ReportDesignerDocument),
			new PropertyMetadata(null, (d, e) => ((ReportDesignerDocument)d).OnScriptsChanged()));
		readonly Observable<ScriptContent> scriptContent = new Observable<ScriptContent>();
		readonly IEnumerable<IModelRegistry> modelRegistries = new IModelRegistry[] { new StandardModelsRegistry() };
		bool hasChanges;
		bool closed;
		string title;

		public ReportDesignerDocument(ReportDesigner designer) {
			DevExpress.Utils.Guard.ArgumentNotNull(designer, "designer");
			Designer = designer;
			Diagram = new XRDiagramControl();
			ReportDesigner.SetDesigner(Diagram, designer);
		}
		public ReportDesigner Designer { get; private set; }
		public XRDiagramControl Diagram { get; private set; }
		public XtraReport Report { get; private set; }
		/// <summary>
		/// The key of the report in the designer's storage; null until the report is saved.
		/// </summary>
		public string ReportID { get; private set; }
		/// <summary>
		/// Set for a document opened from a subreport (a SubreportDocumentTag).
		/// </summary>
		public object Tag { get; set; }
		public object Preview { get; private set; }
		object IReportDesignerDocument.Preview { set { Preview = value; } }
		public ReportDesignerDocumentViewKind ViewKind {
			get { return (ReportDesignerDocumentViewKind)GetValue(ViewKindProperty); }
			set { SetValue(ViewKindProperty, value); }
		}
		/// <summary>
		/// The scripts view's model: the report's components, their events and new handlers for them,
		/// and the validation of the script.
		/// </summary>
		public ScriptingModel ScriptingModel { get; private set; }
		/// <summary>
		/// The report's script (ScriptsSource) as the scripts view edits it.
		/// </summary>
		public string Scripts {
			get { return (string)GetValue(ScriptsProperty); }
			set { SetValue(ScriptsProperty, value); }
		}
		public string Title {
			get { return title; }
			private set {
				if(title == value)
					return;
				title = value;
				if(TitleChanged != null)
					TitleChanged(this, EventArgs.Empty);
			}
		}
		public bool HasChanges {
			get { return hasChanges; }
			private set {
				if(hasChanges == value)
					return;
				hasChanges = value;
				if(CanSaveChanged != null)
					CanSaveChanged(this, EventArgs.Empty);
			}
		}
		/// <summary>
		/// A report that was never saved, or has changed since it was, can be saved.
		/// </summary>
		public bool CanSave { get { return HasChanges || string.IsNullOrEmpty(ReportID); } }
		public event EventHandler TitleChanged;
		public event EventHandler CanSaveChanged;
		public event EventHandler ViewKindChanged;

		void RaiseViewKindChanged() {
			if(ViewKind == ReportDesignerDocumentViewKind.ScriptEditor && Report != null)
				RefreshScripts();
			if(ViewKindChanged != null)
				ViewKindChanged(this, EventArgs.Empty);
		}
		internal void Load(XtraReport report, string reportID) {
			DevExpress.Utils.Guard.ArgumentNotNull(report, "report");
			Report = report;
			ReportID = reportID;
			Diagram.RootItem.Initialize(report, this);
			DependencyPropertyDescriptor.FromProperty(XtraReportDiagramItem.DisplayNameProperty, typeof(XtraReportDiagramItem))
				.AddValueChanged(Diagram.RootItem, (s, e) => UpdateTitle());
			Diagram.UndoManager.StateChanged += (s, e) => HasChanges = true;
			scriptContent.ValueChanged += OnScriptContentChanged;
			ScriptingModel = new ScriptingModel(Diagram.RootItem.DesignerHost, Diagram.UndoManager, Diagram.RootItem, x => x == Report ? (DevExpress.Xpf.Diagram.DiagramItem)Diagram.RootItem : Diagram.RootItem.Factory.GetModel(x), scriptContent);
			ScriptingModel.ChangeCursorPosition += position => ViewKind = ReportDesignerDocumentViewKind.ScriptEditor;
			RefreshScripts();
			UpdateTitle();
		}
		/// <summary>
		/// The scripts view shows the report's current script in its current language, and its
		/// components with the selected one first chosen.
		/// </summary>
		void RefreshScripts() {
			scriptContent.Value = new ScriptContent(Report.ScriptLanguage, Report.ScriptsSource);
			var selection = Diagram.PrimarySelection as IXRDiagramItem;
			ScriptingModel.Refresh((selection == null ? null : selection.XRObject) as DevExpress.XtraReports.IScriptable ?? Report);
		}
		void OnScriptContentChanged() {
			Report.ScriptsSource = scriptContent.Value.Script;
			SetCurrentValue(ScriptsProperty, scriptContent.Value.Script);
		}
		void OnScriptsChanged() {
			if(Report == null || scriptContent.Value.Script == Scripts)
				return;
			scriptContent.Value = scriptContent.Value.NewWithScript(Scripts);
			HasChanges = true;
		}
		void UpdateTitle() {
			string name = Diagram.RootItem.DisplayName;
			Title = !string.IsNullOrEmpty(name) ? name : !string.IsNullOrEmpty(ReportID) ? ReportID : Report.Name;
		}

		public bool Save() {
			return SaveCore(false);
		}
		public bool SaveAs() {
			return SaveCore(true);
		}
		/// <summary>
		/// The storage decides where the report goes (for example by asking for a file name) and
		/// returns its key, or null when the user cancels. A failure is reported through the
		/// designer's DocumentSaveFailed event and, unless its handler says otherwise, shown.
		/// </summary>
		bool SaveCore(bool saveAs) {
			var storage = Designer.ReportStorage;
			string reportID;
			try {
				reportID = storage.Save(ReportID, this, saveAs, Title, Designer);
			} catch(Exception e) {
				var args = new ReportDesignerDocumentSaveFailedEventArgs(this, e, storage) { ErrorMessage = storage.GetErrorMessageOrDefault(e), Rethrow = false, ShowErrorMessage = true };
				Designer.RaiseDocumentSaveFailed(args);
				if(args.Rethrow)
					throw;
				if(args.ShowErrorMessage)
					Designer.DoWithMessageBoxService(x => x.ShowMessage(args.ErrorMessage, ReportDesignerStringId.Error.GetString(), MessageButton.OK, MessageIcon.Error));
				return args.ShowSaveFileDialogToSelectNewStorage && SaveCore(true);
			}
			if(reportID == null)
				return false;
			ReportID = reportID;
			// A new report opened from an empty subreport becomes that subreport's source once it is stored: a change of
			// the parent's document, which it can undo and will ask to save.
			var subreport = Tag is SubreportDocumentTag ? ((SubreportDocumentTag)Tag).Tag as XRSubreport : null;
			var parent = subreport != null && subreport.ReportSource == null && subreport.ReportSourceUrl != reportID ? Designer.Documents.FirstOrDefault(x => x.Report == subreport.RootReport) : null;
			if(parent != null)
				parent.Diagram.UndoManager.Execute(transaction => transaction.SetProperty(reportID, subreport, x => x.ReportSourceUrl, x => new FakeFinder<XRSubreport>(x)));
			HasChanges = false;
			if(CanSaveChanged != null)
				CanSaveChanged(this, EventArgs.Empty);
			UpdateTitle();
			return true;
		}
		/// <summary>
		/// Returns false when closing is cancelled; force closes without asking to save.
		/// </summary>
		public bool Close(bool force) {
			if(closed)
				return true;
			if(!force) {
				var e = new CancelEventArgs();
				OnClosing(e);
				if(e.Cancel)
					return false;
			}
			OnClosed();
			return true;
		}
		public void OnClosing(CancelEventArgs e) {
			var args = new ReportDesignerDocumentClosingEventArgs(this);
			if(!Designer.RaiseDocumentClosing(args)) {
				e.Cancel = true;
				return;
			}
			if(!args.ShowConfirmationMessageIfDocumentContainsUnsavedChanges || !HasChanges)
				return;
			var result = MessageResult.No;
			Designer.DoWithMessageBoxService(x => result = x.ShowMessage(string.Format("Do you want to save the changes made to {0}?", Title), ReportDesignerStringId.RibbonPage_Designer.GetString(), MessageButton.YesNoCancel, MessageIcon.Warning));
			if(result == MessageResult.Cancel || (result == MessageResult.Yes && !Save()))
				e.Cancel = true;
		}
		public void OnClosed() {
			if(closed)
				return;
			closed = true;
			Designer.RemoveDocument(this);
		}

		XtraReport IReportProvider.GetReport() {
			return Report;
		}
		XtraReport IReportProvider.GetReport(string newReportTitle) {
			Diagram.RootItem.DisplayName = newReportTitle;
			return Report;
		}

		IEnumerable<IModelRegistry> IReportModelOwner.ModelRegistries { get { return modelRegistries; } }
		/// <summary>
		/// Shows the designer's property grid for the current selection.
		/// </summary>
		void IReportModelOwner.ShowProperties() {
			Designer.ActiveDocument = this;
			Designer.RaisePropertiesRequested(this);
		}
		/// <summary>
		/// A subreport stored under a URL opens from the storage; an embedded one opens in a
		/// document tagged with the subreport; an empty one gets a new report of the storage.
		/// </summary>
		void IReportModelOwner.OpenSubreport(XRSubreportDiagramItem subreportDiagramItem) {
			var subreport = subreportDiagramItem.XRObject;
			if(!string.IsNullOrEmpty(subreport.ReportSourceUrl)) {
				Designer.OpenDocument(subreport.ReportSourceUrl);
				return;
			}
			var source = subreport.ReportSource ?? Designer.ReportStorage.CreateNewSubreportOrDefault();
			var document = Designer.OpenDocument(source);
			document.Tag = new SubreportDocumentTag(subreport, source);
		}
		DelegateCommand runWizardCommand;
		public DelegateCommand RunWizardCommand { get { return runWizardCommand ?? (runWizardCommand = new DelegateCommand(((IReportModelOwner)this).RunWizard)); } }
		/// <summary>
		/// The wizard builds a new report from this one; it opens in a new document.
		/// </summary>
		void IReportModelOwner.RunWizard() {
			Report.Extensions[ReportExtensionKeys.WizardContextKey] = WizardInitializationKeys.OpenedReport;
			Designer.DoWithWizardDialogService(dialog => {
				var viewModel = new ReportWizardViewModel(Designer.DataSourceWizardSettings, Designer.ServicesRegistry, Designer.ReportStorage) { Report = Report };
				if(dialog.ShowDialog(MessageButton.OKCancel, "Report Wizard", viewModel) == MessageResult.OK && viewModel.Report != Report)
					Designer.NewDocument(viewModel.Report);
			});
		}
	}
}
