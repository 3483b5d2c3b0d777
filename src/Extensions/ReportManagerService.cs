/*
 * Manages reports for a host view. Predefined reports come from the PredefinedReports collection,
 * and user reports are kept in a store under a path built from the user's application data path
 * and Name, where each entry holds the serialized report with its serialized ReportInfo as
 * metadata. The service is also the designer's storage, so designer Load and Save calls come back
 * through GetReports, GetReport, SaveReport and UpdateReport. Subclasses supply layout generation
 * and data binding for generated, loaded and wizard-made reports. Changes to stored or predefined
 * reports raise ReportsChanged.
 */
namespace DevExpress.Xpf.Reports.UserDesigner.Extensions {
	using System;
	using System.Collections.Generic;
	using System.Collections.Specialized;
	using System.IO;
	using System.Linq;
	using System.Windows;
	using System.Windows.Controls;
	using System.Windows.Markup;
	using DevExpress.Mvvm;
	using DevExpress.Mvvm.Native;
	using DevExpress.Mvvm.POCO;
	using DevExpress.Mvvm.UI;
	using DevExpress.Mvvm.UI.Interactivity;
	using DevExpress.Xpf.Core;
	using DevExpress.Xpf.Native;
	using DevExpress.Xpf.Printing;
	using DevExpress.Xpf.Reports.UserDesigner.Extensions.Native;
	using DevExpress.XtraEditors.DXErrorProvider;
	using DevExpress.XtraReports.UI;

	/// <summary>
	/// Content given in markup goes into PredefinedReports, so predefined reports can be listed as
	/// child elements of the service.
	/// </summary>
	[ContentProperty("PredefinedReports")]
	public abstract class ReportManagerService : ServiceBase, IReportManagerService, IReportStorage {
		private FileSystemStore customStore;
		private PredefinedReportsStore predefinedStore;
		private PersistentReportInfoSerializer reportInfoSerializer;
		private PersistentReportSerializer reportSerializer;
		private string displayName;

		public abstract XtraReport GenerateReport(XtraReport initialReport);
		public abstract void AssignDataSource(XtraReport report);

		/// <summary>
		/// Created lazily because its path depends on Name, which markup and object initializers
		/// set only after the constructor has run.
		/// </summary>
		FileSystemStore CustomStore { get {
			return customStore ??
			       (customStore = new FileSystemStore(Path.Combine(System.Windows.Forms.Application.UserAppDataPath, this.Name)));
		} }
		/// <summary>
		/// Falls back to Name while no display name is assigned; setting null restores the
		/// fallback.
		/// </summary>
		public string DisplayName { get { return displayName ?? this.Name; } set { displayName = value; } }
		public PredefinedReportCollection PredefinedReports { get; private set; }
		public ReportManagerServiceViewModel ViewModel { get; private set; }

		#region ReportsChanged
		public event EventHandler ReportsChanged;
		/// <summary>
		/// Raised on attach and after each save, update, removal and PredefinedReports change, so
		/// listeners can reload the list.
		/// </summary>
		void RaiseReportsChanged() {
			if(ReportsChanged != null)
				ReportsChanged(this, EventArgs.Empty);
		}
		#endregion

		protected override void OnAttached() {
			base.OnAttached();
			// Checked after base attachment so CustomStore never builds its path from an empty
			// Name.
			if(string.IsNullOrWhiteSpace(Name))
				throw new InvalidOperationException("The Name property of ReportManagerService must be set.");
			RaiseReportsChanged();
		}

		public ReportManagerService() {
			reportInfoSerializer = new PersistentReportInfoSerializer();
			reportSerializer = new PersistentReportSerializer();
			PredefinedReports = new PredefinedReportCollection();
			// The handler is attached before any item can be added, so every later collection
			// change raises ReportsChanged.
			PredefinedReports.CollectionChanged += PredefinedReports_CollectionChanged;
			predefinedStore = new PredefinedReportsStore(PredefinedReports);
			ViewModel = new ReportManagerServiceViewModel(this);
		}

		void PredefinedReports_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e) {
			RaiseReportsChanged();
		}

		/// <summary>
		/// Stores in two steps, because ReportInfo carries the key: the report is added with empty
		/// metadata to obtain a key, then the info built from that key is written as metadata with
		/// null content.
		/// </summary>
		public ReportInfo SaveReport(XtraReport report) {
			string key = CustomStore.AddItem(reportSerializer.Save(report), new byte[0]);
			ReportInfo reportInfo = new ReportInfo(key, false);
			CustomStore.UpdateItem(key, null, reportInfoSerializer.Save(reportInfo));
			RaiseReportsChanged();
			return reportInfo;
		}

		public XtraReport GetReport(ReportInfo id) {
			// Predefined reports take precedence; the custom store is read only when the
			// predefined store returns null for the key.
			return predefinedStore.GetItem(id.Key) ?? reportSerializer.Load(CustomStore.GetItem(id.Key));
		}

		public IEnumerable<ReportInfo> GetReports() {
			// Predefined reports are yielded first, then custom ones. The sequence is lazy, so
			// each enumeration reads the stores again.
			foreach(string key in predefinedStore.GetKeys()) {
				yield return predefinedStore.GetMetadata(key);
			}
			foreach(string key in CustomStore.GetKeys()) {
				byte[] metadata = CustomStore.GetMetadata(key);
				// Entries with no metadata, or metadata that deserializes to null, are skipped
				// instead of failing the enumeration.
				if(metadata == null)
					continue;
				ReportInfo reportInfo = reportInfoSerializer.Load(metadata);
				if(reportInfo == null)
					continue;
				yield return reportInfo;
			}
		}

		public void RemoveReport(ReportInfo id) {
			// Only custom reports are removed here; predefined ones belong to PredefinedReports.
			CustomStore.RemoveItem(id.Key);
			RaiseReportsChanged();
		}

		public void UpdateReport(ReportInfo info, XtraReport report) {
			// A null report passes null content, so only the metadata is written; UpdateReportInfo
			// relies on this.
			CustomStore.UpdateItem(info.Key, report == null ? null : reportSerializer.Save(report), reportInfoSerializer.Save(info));
			RaiseReportsChanged();
		}

		public void UpdateReportInfo(ReportInfo info) {
			UpdateReport(info, null);
		}

		public virtual bool HasPreview {
			get {
				return false;
			}
		}

		public void ShowReport(XtraReport report, ReportInfo info, bool forcePreview, bool forceEdit, bool showWizard) {
			// The wizard flag overrides every other argument.
			if(showWizard) {
				ShowReportWizard();
				return;
			}
			ShowReport(report, info, forcePreview, forceEdit);
		}

		void ShowReport(XtraReport report, ReportInfo info, bool forcePreview, bool forceEdit) {
			ReportDesigner designer = new ReportDesigner();
			designer.ReportStorage = this;
			// With neither report nor info, a report is generated from the host and bound to data;
			// with an info, the stored report is opened by key through this storage, which calls
			// Load.
			if(info == null && report == null) {
				report = GenerateReport(null);
				AssignDataSource(report);
			}
			ReportDesignerDocument document = info == null ? designer.NewDocument(report) : designer.OpenDocument(info.Key);
			// A report that failed to open has shown its error already.
			if(document == null)
				return;
			// forceEdit keeps the design view even for read-only reports; for example,
			// forcePreview true with forceEdit true still opens in design mode.
			if(!forceEdit) {
				if(forcePreview || (info != null && info.IsReadOnly)) {
					document.ViewKind = ReportDesignerDocumentViewKind.Preview;
				}
			}
			designer.ShowWindow();
		}

		string IReportStorage.GetErrorMessage(Exception exception) {
			return null;
		}

		/// <summary>
		/// The designer's own new and open commands are disabled; reports are created and opened
		/// only through this service.
		/// </summary>
		bool IReportStorage.CanCreateNew() {
			return false;
		}
		XtraReport IReportStorage.CreateNew() {
			throw new NotSupportedException();
		}
		bool IReportStorage.CanOpen() {
			return false;
		}
		string IReportStorage.Open(IReportDesignerUI designer) {
			throw new NotSupportedException();
		}

		XtraReport IReportStorage.CreateNewSubreport() {
			return new XtraReport();
		}

		/// <summary>
		/// For an unknown key info is null, the null-propagating With yields null and Do skips
		/// binding, so null is returned.
		/// </summary>
		XtraReport IReportStorage.Load(string reportID, IReportSerializer designerReportSerializer) {
			ReportInfo info = GetReports().FirstOrDefault(i => i.Key == reportID);
			var report = info.With(GetReport);
			if(info != null && report != null) {
				report.DisplayName = info.Name;
			}
			report.Do(AssignDataSource);
			return report;
		}

		/// <summary>
		/// Static, so it is loaded once on first access and shared by all instances;
		/// ShowReportNameDialog looks up its templates by key here.
		/// </summary>
		static ResourceDictionary resourceDictionary;
		internal static ResourceDictionary ResourceDictionary {
			get {
				if(resourceDictionary == null) {
					resourceDictionary = new ResourceDictionary();
					const string path = "/Extensions/ReportBehaviors/ReportServiceResources.xaml";
					var uri = string.Format("pack://application:,,,/{0};component{1}", "DevExpress.Xpf.ReportDesigner.v17.1", path);
					resourceDictionary.Source = new Uri(uri, UriKind.Absolute);
				}
				return resourceDictionary;
			}
		}

		/// <summary>
		/// Shows a modal, non-resizable dialog centred on owner, built from the named template and
		/// a view model prefilled with name. Returns null unless the view model reports OK;
		/// otherwise it returns the trimmed name, with null staying null.
		/// </summary>
		internal string ShowReportNameDialog(Window owner, string template, string name, string title) {
			var window = new DXWindow();
			var vm = ViewModelSource.Create(() => new ReportNameDialogViewModel(window.Close) { Name = name });
			window.Title = title;
			window.Content = new ContentPresenter { Content = vm, ContentTemplate = (DataTemplate)ResourceDictionary[template] };
			window.SizeToContent = SizeToContent.WidthAndHeight;
			window.ResizeMode = ResizeMode.NoResize;
			window.Owner = owner;
			window.WindowStartupLocation = WindowStartupLocation.CenterOwner;
			window.ShowDialog();
			if(!vm.IsOK)
				return null;
			return vm.Name.With(n => n.Trim());
		}

		string IReportStorage.Save(string reportID, IReportProvider reportProvider, bool saveAs, string reportTitle,
			IReportDesignerUI designer) {
			ReportInfo info = GetReports().FirstOrDefault(i => i.Key == reportID);
			// A predefined (read-only) report is stored as a new report of the user's.
			if(info != null && !saveAs && !info.IsReadOnly)
				UpdateReport(info, reportProvider.GetReport());
			else {
				// Cancelling the name dialog returns null and nothing is stored.
				string proposed = ShowReportNameDialog(Window.GetWindow((DependencyObject)designer), "RenameDialogTemplate", "",
					PrintingLocalizer.GetString(PrintingStringId.RenameDialogEnterName));
				if(proposed == null)
					return null;
				var newReport = reportProvider.GetReport(proposed);
				// Save As on a writable report overwrites its own entry under the new name rather
				// than creating a copy.
				if(info == null || info.IsReadOnly)
					info = SaveReport(newReport);
				else
					UpdateReport(info, newReport);
				newReport.DisplayName = proposed;
				info.Name = proposed;
				info.IsReadOnly = false;
				// Metadata is written again because SaveReport stored it before the name and
				// read-only flag were set.
				UpdateReportInfo(info);
			}
			// The key is new for a report saved as new; otherwise it is the original one.
			return info.Key;
		}

		/// <summary>
		/// Offers a theme picker over the office themes, one excluded by name, ordered by name
		/// length with the first preselected. On OK the chosen page format, unit and orientation
		/// are applied before layout generation, the generated styles take the theme, data is bound
		/// and the report opens in the designer for editing.
		/// </summary>
		internal virtual void ShowReportWizard() {
			XtraReport report = new XtraReport();
			DXDialogWindow window = new DXDialogWindow() {
				CommandsSource = UICommand.GenerateFromMessageButton(MessageButton.OKCancel),
			};
			List<ThemeInfo> themes = null;
			ReportThemeSelector reportThemes = new ReportThemeSelector();
			Themes.DefaultStyles.Register(reportThemes);
			themes =
				OfficeThemeRepository.Themes.Where(t => t.Name != "Retrospect")
					.OrderBy(x => x.Name.Length)
					.Select(t => new ThemeInfo { Theme = t, Shades = OfficeThemesConverter.MakeShades(t.Colors) })
					.ToList();
			ThemesViewModel themesViewModel = ViewModelSource.Create(() => new ThemesViewModel() { Themes = themes });
			reportThemes.DataContext = themesViewModel;
			var wizard = new WizardService();
			Interaction.GetBehaviors(reportThemes).Add(wizard);
			((ISupportServices)themesViewModel).ServiceContainer.RegisterService(wizard);
			reportThemes.Loaded += (s, e) => themesViewModel.ViewLoaded();
			reportThemes.SelectedTheme = themes.First();
			window.Content = reportThemes;
			window.Width = 800;
			window.Height = 490;
			window.Title = PrintingLocalizer.GetString(PrintingStringId.NewReportWizardCaption);
			window.ShowIcon = false;
			window.WindowStartupLocation = WindowStartupLocation.CenterOwner;
			window.ResizeMode = ResizeMode.NoResize;
			window.Owner = Window.GetWindow(this.AssociatedObject);
			UICommand result = window.ShowDialogWindow();
			// A null result means the window was closed without choosing a command.
			if(result == null || !object.Equals(result.Tag, MessageResult.OK))
				return;
			report.PaperKind = themesViewModel.PageSetupViewModel.SelectedPageFormat.Kind;
			report.ReportUnit = themesViewModel.PageSetupViewModel.SelectedUnit.Unit;
			report.Landscape = themesViewModel.PageSetupViewModel.IsHorizontal;
			// Must run before the styles are looked up, since First throws if any of the six named
			// styles is missing from the generated style sheet.
			GenerateReport(report);
			ReportStyles reportStyles = new ReportStyles() {
				Header = report.StyleSheet.First(s => s.Name == "ReportHeaderBandStyle"),
				GroupHeader = report.StyleSheet.First(s => s.Name == "ReportGroupHeaderBandStyle"),
				Footer = report.StyleSheet.First(s => s.Name == "ReportFooterBandStyle"),
				GroupFooter = report.StyleSheet.First(s => s.Name == "ReportGroupFooterBandStyle"),
				DetailEven = report.StyleSheet.First(s => s.Name == "ReportEvenStyle"),
				DetailOdd = report.StyleSheet.First(s => s.Name == "ReportOddStyle"),
			};
			// Applies the selected theme's colors and fonts to the six band styles.
			OfficeThemesConverter.ConvertTheme(null, reportThemes.SelectedTheme.Theme.Colors, reportThemes.SelectedTheme.Theme.Fonts, reportStyles);
			AssignDataSource(report);
			// With a report and no info this opens an unsaved new document, and forceEdit keeps it
			// out of preview.
			ShowReport(report, null, false, true);
		}
	}
}
