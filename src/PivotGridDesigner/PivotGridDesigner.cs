/*
 * Hosts a pivot grid editor that works on a copy rather than on the report's own grid. Setting
 * ReportModel puts the selected model's pivot grid into PivotGrid. That change builds a copy
 * inside a throwaway report and diagram, then adds four page view models in two groups, all
 * editing that copy. Page IsSelectedChanged events keep SelectedPageViewModel current, and
 * choosing a group selects one of its pages. When the hosting window's closing command runs, Save
 * writes the copy back into the original grid as one undo transaction and rebuilds the grid's
 * field items.
 */
using ReportExtensions = DevExpress.Xpf.Reports.UserDesigner.Native.ReportExtensions;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using DevExpress.Mvvm;
using DevExpress.Mvvm.Native;
using DevExpress.Mvvm.UI;
using DevExpress.Mvvm.UI.Interactivity;
using DevExpress.Mvvm.UI.Native;
using DevExpress.Utils;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Reports.UserDesigner.Native;
using DevExpress.Xpf.Reports.UserDesigner.PivotGridDesigner.Native;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;
using DevExpress.XtraPivotGrid;
using DevExpress.XtraReports.UI;
using DevExpress.XtraReports.UI.PivotGrid;
using DevExpress.Xpf.Reports.UserDesigner.PivotGridDesigner.ViewModels;
using System.ComponentModel;
using System.Collections;
using DevExpress.Diagram.Core.Native;

namespace DevExpress.Xpf.Reports.UserDesigner.PivotGridDesigner {
	public class PivotGridDesigner : Control {
		public static readonly DependencyProperty ReportModelProperty;
		public static readonly DependencyProperty SelectedGroupProperty;
		public static readonly DependencyProperty SelectedPageViewModelProperty;
		private static readonly DependencyPropertyKey SelectedPageViewModelPropertyKey;
		public static readonly DependencyProperty PivotGridProperty;
		private static readonly DependencyPropertyKey PivotGridPropertyKey;
		public static readonly DependencyProperty OpenFileDialogServiceTemplateProperty;
		/// <summary>
		/// The copy that every page edits. It is created in OnPivotGridChanged, and Save copies it
		/// back and disposes its pivot grid.
		/// </summary>
		private XRPivotGridDiagramItem editingPivotGridDiagramItem;
		/// <summary>
		/// Produced during registration; each DoWith* method passes this control and the caller's
		/// action to its accessor.
		/// </summary>
		private static readonly Action<PivotGridDesigner, Action<IOpenFileDialogService>> openFileDialogServiceAccessor;
		public static readonly DependencyProperty SaveFileDialogServiceTemplateProperty;
		private static readonly Action<PivotGridDesigner, Action<ISaveFileDialogService>> saveFileDialogServiceAccessor;
		public static readonly DependencyProperty MessageBoxServiceTemplateProperty;
		private static readonly Action<PivotGridDesigner, Action<IMessageBoxService>> messageBoxServiceAccessor;
		private readonly ICommand closingCommand;
		/// <summary>
		/// CreateGroups is an iterator, so each enumeration of this field reruns it and builds new
		/// GroupViewModel objects.
		/// </summary>
		private readonly IEnumerable<GroupViewModel> groups;
		private readonly ObservableCollection<PageViewModelBase> views = new ObservableCollection<PageViewModelBase>();

		static PivotGridDesigner() {
			// ReportModel and SelectedGroup changes run their handlers. SelectedPageViewModel and
			// PivotGrid can be set only inside this class, and a PivotGrid change runs
			// OnPivotGridChanged.
			DependencyPropertyRegistrator<PivotGridDesigner>.New()
				.Register(d => d.ReportModel, out ReportModelProperty, null, d => d.OnReportModelChanged())
				.Register(d => d.SelectedGroup, out SelectedGroupProperty, null, d => d.OnSelectedGroupChanged())
				.RegisterReadOnly(d => d.SelectedPageViewModel, out SelectedPageViewModelPropertyKey, out SelectedPageViewModelProperty, null)
				.RegisterReadOnly(d => d.PivotGrid, out PivotGridPropertyKey, out PivotGridProperty, null, d => d.OnPivotGridChanged())
				.RegisterServiceTemplateProperty<PivotGridDesigner, IOpenFileDialogService>(d => d.OpenFileDialogServiceTemplate,
					out OpenFileDialogServiceTemplateProperty, out openFileDialogServiceAccessor, null)
				.RegisterServiceTemplateProperty<PivotGridDesigner, ISaveFileDialogService>(d => d.SaveFileDialogServiceTemplate,
					out SaveFileDialogServiceTemplateProperty, out saveFileDialogServiceAccessor, null)
				.RegisterServiceTemplateProperty<PivotGridDesigner, IMessageBoxService>(d => d.MessageBoxServiceTemplate,
					out MessageBoxServiceTemplateProperty, out messageBoxServiceAccessor, null)
				.OverrideDefaultStyleKey();
		}

		public PivotGridDesigner() {
			// This command is handed to the window service attached in OnApplyTemplate, so window
			// closing leads to OnClosing and then Save.
			this.closingCommand = DelegateCommandFactory.Create(OnClosing);
			this.groups = CreateGroups();
		}

		public ICommand ClosingCommand {
			get { return this.closingCommand; }
		}

		public ObservableCollection<PageViewModelBase> Views {
			get { return this.views; }
		}

		public XtraReportDiagramItem ReportModel {
			get { return (XtraReportDiagramItem)GetValue(ReportModelProperty); }
			set { SetValue(ReportModelProperty, value); }
		}
		private void OnReportModelChanged() {
			if(ReportModel == null)
				return;
			// The report's selected model must wrap an XRPivotGrid, or this cast throws.
			this.PivotGrid = (XRPivotGrid)ReportModel.SelectedModel.XRObject;
		}

		public GroupViewModel SelectedGroup {
			get { return (GroupViewModel)GetValue(SelectedGroupProperty); }
			set { SetValue(SelectedGroupProperty, value); }
		}
		private void OnSelectedGroupChanged() {
			if(SelectedGroup == null)
				return;
			// Takes the first page added for the group, e.g. the Fields page for "Main" because it
			// is added before Layout. The group must own at least one page, or the next line
			// dereferences null.
			var pageViewModel = this.views.FirstOrDefault(x => x.Group == this.SelectedGroup);
			pageViewModel.IsSelected = true;
		}

		public PageViewModelBase SelectedPageViewModel {
			get { return (PageViewModelBase)GetValue(SelectedPageViewModelProperty); }
			private set { SetValue(SelectedPageViewModelPropertyKey, value); }
		}

		public XRPivotGrid PivotGrid {
			get { return (XRPivotGrid)GetValue(PivotGridProperty); }
			private set { SetValue(PivotGridPropertyKey, value); }
		}
		private void OnPivotGridChanged() {
			if(PivotGrid == null)
				return;
			// The copy must exist before the pages are created, since each page receives it.
			this.editingPivotGridDiagramItem = CreateEditingPivotGridDiagramItem();
			// The header lookups must match the headers built in CreateGroups exactly, or First
			// throws.
			var mainGroup = groups.First(x => x.Header == "Main");
			var printingGroup = groups.First(x => x.Header == "Printing");
			// Pages are appended in the order Fields and Layout (Main), then Appearances and
			// PrintingSettings (Printing); Views is not cleared first.
			this.Views.Add(FieldsPageViewModel.Create(mainGroup, this.editingPivotGridDiagramItem, ui => DoWithMessageBoxService(ui)));
			this.Views.Add(LayoutPageViewModel.Create(mainGroup, this.editingPivotGridDiagramItem,
				openFileAction => DoWithOpenFileDialogService(openFileAction),
				saveFileAction => DoWithSaveFileDialogService(saveFileAction),
				messageAction => DoWithMessageBoxService(messageAction)));
			this.Views.Add(AppearancesPageViewModel.Create(printingGroup, this.editingPivotGridDiagramItem,
				openFileAction => DoWithOpenFileDialogService(openFileAction),
				saveFileAction => DoWithSaveFileDialogService(saveFileAction)));
			this.Views.Add(PrintingSettingsPageViewModel.Create(printingGroup, this.editingPivotGridDiagramItem));
			// Subscribes only after all four pages exist, so any page setting IsSelected updates
			// SelectedPageViewModel.
			foreach(var page in this.Views)
				page.IsSelectedChanged += SelectedPageViewModelChanged;
		}

		public void DoWithOpenFileDialogService(Action<IOpenFileDialogService> action) {
			openFileDialogServiceAccessor(this, action);
		}
		public DataTemplate OpenFileDialogServiceTemplate {
			get { return (DataTemplate)GetValue(OpenFileDialogServiceTemplateProperty); }
			set { SetValue(OpenFileDialogServiceTemplateProperty, value); }
		}
		public void DoWithSaveFileDialogService(Action<ISaveFileDialogService> action) {
			saveFileDialogServiceAccessor(this, action);
		}
		public DataTemplate SaveFileDialogServiceTemplate {
			get { return (DataTemplate)GetValue(SaveFileDialogServiceTemplateProperty); }
			set { SetValue(SaveFileDialogServiceTemplateProperty, value); }
		}
		public void DoWithMessageBoxService(Action<IMessageBoxService> action) {
			messageBoxServiceAccessor(this, action);
		}
		public DataTemplate MessageBoxServiceTemplate {
			get { return (DataTemplate)GetValue(MessageBoxServiceTemplateProperty); }
			set { SetValue(MessageBoxServiceTemplateProperty, value); }
		}

		public override void OnApplyTemplate() {
			base.OnApplyTemplate();
			// Attaches the window service that fires ClosingCommand; each call adds another
			// behavior instance.
			Interaction.GetBehaviors(this).Add(new CurrentWindowService() { ClosingCommand = ClosingCommand });
		}

		protected IEnumerable<GroupViewModel> CreateGroups() {
			yield return new GroupViewModel("Main", (ImageSource)new SvgImageSourceExtension {
				Uri = new Uri("pack://application:,,,/DevExpress.Xpf.ReportDesigner.v17.1;component/Images/PivotGridDesigner16x16/Main.svg"),
				Size = new Size(24, 24)
			}.ProvideValue(null));
			yield return new GroupViewModel("Printing", (ImageSource)new SvgImageSourceExtension {
				Uri = new Uri("pack://application:,,,/DevExpress.Xpf.ReportDesigner.v17.1;component/Images/PivotGridDesigner16x16/Printing.svg"),
				Size = new Size(24, 24)
			}.ProvideValue(null));
		}

		private void OnClosing() {
			// Handlers are removed before saving so pages changing state during teardown no longer
			// touch SelectedPageViewModel.
			foreach(var page in this.Views)
				page.IsSelectedChanged -= SelectedPageViewModelChanged;
			Save();
		}

		private void SelectedPageViewModelChanged(object sender, EventArgs e) {
			var page = ((PageViewModelBase)sender);
			if(page.IsSelected)
				this.SelectedPageViewModel = page;
		}

		private void Save() {
			var diagram = this.ReportModel.Diagram;
			// Looks up the diagram item of the original grid, which is the item whose field items
			// get replaced.
			var pivotGridDiagramItem = (XRPivotGridDiagramItem)ReportModel.Factory.GetModel(PivotGrid);
			diagram.SelectItem(pivotGridDiagramItem);
			// Everything inside this lambda runs as one transaction, so a single undo reverts the
			// whole write-back.
			diagram.UndoManager.Execute((transaction) => {
				// Drops the original grid's current field items; new ones are added from the
				// copy's fields below.
				AddRemoveDiagramItemActions.RemoveItems(transaction, pivotGridDiagramItem.GetDiagram(), pivotGridDiagramItem.Items);
				var fields = new List<XRPivotGridField>();
				fields.AddRange(editingPivotGridDiagramItem.XRObject.Fields.Cast<XRPivotGridField>());
				// The fields are held in a list and cleared from the copy, so they are detached
				// from it before it is copied and disposed.
				editingPivotGridDiagramItem.XRObject.Fields.Clear();
				// Copies from the edited copy into the original, the reverse of the call in
				// CreateFakeReport.
				PivotGridHelper.Copy(editingPivotGridDiagramItem.XRObject, this.PivotGrid);
				editingPivotGridDiagramItem.XRObject.Dispose();
				foreach(var field in fields) {
					// Clears the site from the throwaway report's container before the field is
					// added to the real diagram.
					field.Site = null;
					AddRemoveDiagramItemActions.AddItem(transaction, this.ReportModel.Diagram.ItemFactory(field), pivotGridDiagramItem);
				}
			});
		}

		private XRPivotGridDiagramItem CreateEditingPivotGridDiagramItem() {
			// Builds a throwaway report holding a grid copy, wraps it in its own factory and
			// diagram, adds placeholder components, then finds and selects the grid item.
			var report = CreateFakeReport();
			XtraReportModelFactory factory = new XtraReportModelFactory(new ReportModelOwner());
			XtraReportDiagramItem root = factory.GetModel(report);
			FillFakedComponents(root, GetUnusedReportNames(root.DesignerHost));
			// CreateFakeReport puts the grid in the top margin band, so that band is where the
			// search happens.
			BandDiagramItem band = (BandDiagramItem)root.Factory.GetModel(report.Bands[BandKind.TopMargin]);
			var pivotGridItem = band.BandControlsContainer.Components.First(x => x is XRPivotGridDiagramItem);
			root.Diagram.SelectItem(pivotGridItem);
			return (XRPivotGridDiagramItem)pivotGridItem;
		}

		private XtraReport CreateFakeReport() {
			XRPivotGrid pivotGrid = new XRPivotGrid();
			// Copies from the report's grid into a new grid, so edits never reach the original
			// until Save.
			PivotGridHelper.Copy(this.PivotGrid, pivotGrid);
			XtraReport report = new XtraReport();
			// Shares the real report's data source and member, so the copy sees the same data.
			report.DataSource = ReportModel.XRObject.DataSource;
			report.DataMember = ReportModel.XRObject.DataMember;
			TopMarginBand topMargin = new TopMarginBand();
			report.Bands.Add(topMargin);
			topMargin.Controls.Add(pivotGrid);
			return report;
		}
		private IEnumerable<string> GetUnusedReportNames(ReportExtensions.IReportDesignerHost designerHost) {
			// Takes the real report's component names and matches the throwaway report's
			// components against them in order. A name found in the list is removed; a name not
			// found is replaced by the first remaining real name, which is then removed. Example:
			// real [A, B, C, D], throwaway [A, X, C] gives A removed, X renamed to B, C removed,
			// and returns [D]. Every component must have a site.
			List<string> names = this.ReportModel.DesignerHost.Container.Components.Cast<IComponent>().Select(x => x.Site.Name).ToList();
			foreach(IComponent component in designerHost.Container.Components) {
				if(!names.Contains(component.Site.Name) && names.Count > 0)
					component.Site.Name = names.First();
				names.Remove(component.Site.Name);
			}
			return names;
		}
		private void FillFakedComponents(XtraReportDiagramItem root, IEnumerable<string> names) {
			// Adds one placeholder diagram item per leftover name, so every name used in the real
			// report also exists in the throwaway diagram.
			foreach(string name in names) {
				FakeComponent fake = new FakeComponent() { Name = name };
				XRComponentDiagramItemBase item = (XRComponentDiagramItemBase)root.Diagram.ItemFactory(fake);
				root.Components.Add(item);
			}
		}
		/// <summary>
		/// A bare component that only carries a name for FillFakedComponents.
		/// </summary>
		class FakeComponent : Component {
			public string Name { get; set; }
		}
	}
}
