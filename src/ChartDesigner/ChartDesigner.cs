/*
 * Hosts a chart editor in WPF. When its template is applied, it builds a throwaway report around a
 * clone of the chart from the main report model, loads that report into an inner diagram control,
 * and locks the band and chart item so only the chart's content can be edited. All edits go
 * through the inner diagram's undo manager. The Save, Undo, Redo and ChangeChartType commands ask
 * that manager whether they can run, and are re-queried whenever its state changes. Save clones
 * the edited chart again and swaps it for the original in a single transaction on the main report
 * diagram. Most handlers use template parts stored in OnApplyTemplate, so they rely on it having
 * run first.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Printing;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using DevExpress.Diagram.Core.Native;
using DevExpress.Mvvm;
using DevExpress.Mvvm.Native;
using DevExpress.Mvvm.UI.Native;
using DevExpress.Utils;
using DevExpress.XtraCharts;
using DevExpress.XtraReports.Native;
using DevExpress.XtraReports.UI;
using DevExpress.Xpf.Diagram;
using DevExpress.Xpf.LayoutControl;
using DevExpress.Xpf.Reports.UserDesigner.ChartDesigner.Native;
using DevExpress.Xpf.Reports.UserDesigner.FieldList;
using DevExpress.Xpf.Reports.UserDesigner.GroupSort.Native;
using DevExpress.Xpf.Reports.UserDesigner.Native;
using DevExpress.Xpf.Reports.UserDesigner.Native.ReportExtensions;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram.Native;

namespace DevExpress.Xpf.Reports.UserDesigner.ChartDesigner {
	[TemplatePart(Name = PART_ChartDesignerDiagramControl, Type = typeof(ChartDesignerDiagramControl))]
	public class ChartDesigner : Control {
		/// <summary>
		/// Name the template must give the inner diagram control; OnApplyTemplate uses the found
		/// part without a null check.
		/// </summary>
		const string PART_ChartDesignerDiagramControl = "PART_ChartDesignerDiagramControl";
		/// <summary>
		/// Set in OnApplyTemplate. The command predicates fall back to false while it is null, but
		/// the tab, undo, redo and size handlers dereference it directly.
		/// </summary>
		ChartDesignerDiagramControl chartDesignerDiagramControl;
		public static readonly DependencyProperty ChangeChartTypeControlDialogServiceTemplateProperty;
		/// <summary>
		/// Delegate produced when the ChangeChartTypeControlDialogServiceTemplate property is
		/// registered; it runs the given action with an IDialogService for a given designer.
		/// </summary>
		static readonly Action<ChartDesigner, Action<IDialogService>> changeChartTypeControlDialogServiceAccessor;
		public static readonly DependencyProperty MessageBoxServiceTemplateProperty;
		static readonly Action<ChartDesigner, Action<IMessageBoxService>> messageBoxServiceAccessor;
		readonly ICommand undoCommand;
		readonly ICommand redoCommand;
		readonly ICommand saveCommand;
		readonly ICommand changeChartTypeCommand;
		/// <summary>
		/// The layout item, structure control, binding control and property grid are optional parts
		/// fetched with "as"; their uses go through null checks, Do or With.
		/// </summary>
		LayoutItem designerLayoutItem;
		ChartStructureControl chartStructureControl;
		ChartDataBindingControl chartDataBindingControl;
		DevExpress.Xpf.PropertyGrid.PropertyGridControl propertyGrid;
		public static readonly DependencyProperty ReportModelProperty;
		public static readonly DependencyProperty XRChartDiagramItemProperty;
		public static readonly DependencyProperty ChartDesignerReportModelProperty;
		public static readonly DependencyProperty SelectedTabProperty;
		public static readonly DependencyProperty NodesProperty;
		static readonly DependencyPropertyKey NodesPropertyKey;
		public static readonly DependencyProperty DesignerXRChartDiagramItemProperty;
		static readonly DependencyPropertyKey DesignerXRChartDiagramItemPropertyKey;
		public static readonly DependencyProperty ChartDesignerDataSourcesProperty;
		static readonly DependencyPropertyKey ChartDesignerDataSourcesPropertyKey;
		public static readonly DependencyProperty EditorProperty;

		/// <summary>
		/// SelectedTab defaults to Options and calls OnSelectedTabChanged when it changes. Nodes,
		/// DesignerXRChartDiagramItem and ChartDesignerDataSources are read-only and written only
		/// through their keys. Editor is attached and inherited, so elements inside the designer
		/// can reach it with GetEditor.
		/// </summary>
		static ChartDesigner() {
			DependencyPropertyRegistrator<ChartDesigner>.New()
														.Register(d => d.ReportModel, out ReportModelProperty, null)
														.Register(d => d.XRChartDiagramItem, out XRChartDiagramItemProperty, null)
														.Register(d => d.ChartDesignerReportModel, out ChartDesignerReportModelProperty, null)
														.Register(d => d.SelectedTab, out SelectedTabProperty, ChartDesignerTab.Options, d => d.OnSelectedTabChanged())
														.RegisterReadOnly(d => d.Nodes, out NodesPropertyKey, out NodesProperty, null)
														.RegisterReadOnly(d => d.DesignerXRChartDiagramItem, out DesignerXRChartDiagramItemPropertyKey, out DesignerXRChartDiagramItemProperty, null)
														.RegisterReadOnly(d => d.ChartDesignerDataSources, out ChartDesignerDataSourcesPropertyKey, out ChartDesignerDataSourcesProperty, null)
														.RegisterAttached(d => ChartDesigner.GetEditor(d), out EditorProperty, null, FrameworkPropertyMetadataOptions.Inherits).OverrideDefaultStyleKey();
			// Each service template property is registered through its own registrator and returns
			// an accessor delegate, which is kept in the static fields above.
			RegisterChangeChartTypeServiceTemplateProperty(out ChangeChartTypeControlDialogServiceTemplateProperty, out changeChartTypeControlDialogServiceAccessor);
			RegisterMessageBoxServiceTemplateProperty(out MessageBoxServiceTemplateProperty, out messageBoxServiceAccessor);
		}
		public ChartDesigner() {
			// Save uses the CanUndo predicate, so it is enabled only while the inner diagram has
			// an edit that can be undone.
			saveCommand = DelegateCommandFactory.Create(Save, () => chartDesignerDiagramControl.Return(x => x.CanUndo, () => false));
			undoCommand = DelegateCommandFactory.Create(Undo, () => chartDesignerDiagramControl.Return(x => x.CanUndo, () => false));
			redoCommand = DelegateCommandFactory.Create(Redo, () => chartDesignerDiagramControl.Return(x => x.CanRedo, () => false));
			// Enabled only when the designer chart item exists and its chart has at least one
			// series; the cast to IEnumerable<ISeries> is what allows Any to be called.
			changeChartTypeCommand = DelegateCommandFactory.Create(ChangeChartType,
				() => DesignerXRChartDiagramItem.Return(x => ((IEnumerable<DevExpress.Charts.Native.ISeries>)x.XRObject.Series).Any(), () => false));
			// Setting the inherited Editor value on the designer itself makes GetEditor return
			// this instance for every element in its visual tree.
			SetEditor(this, this);
			DragOver += OnDragOver;
			// A dropped object stored under "DragSource" that implements IBindingDataDroppable
			// receives an empty BindingData (null source, empty member); any other dropped data is
			// ignored.
			Drop += (s, e) => {
				IBindingDataDroppable droppable = e.Data.GetData("DragSource") as IBindingDataDroppable;
				if(droppable != null) {
					droppable.DoDropAction(GetEmptyBindingData());
				}
			};
		}
		#region Commands
		public ICommand UndoCommand { get { return undoCommand; } }
		public ICommand RedoCommand { get { return redoCommand; } }
		public ICommand SaveCommand { get { return saveCommand; } }
		public ICommand ChangeChartTypeCommand { get { return changeChartTypeCommand; } }
		#endregion

		#region Services		
		public void DoWithMessageBoxService(Action<IMessageBoxService> action) {
			messageBoxServiceAccessor(this, action);
		}
		public DataTemplate MessageBoxServiceTemplate {
			get { return (DataTemplate)GetValue(MessageBoxServiceTemplateProperty); }
			set { SetValue(MessageBoxServiceTemplateProperty, value); }
		}

		protected void DoWithChangeChartTypeControlDialogService(Action<IDialogService> action) {
			changeChartTypeControlDialogServiceAccessor(this, action);
		}
		public DataTemplate ChangeChartTypeControlDialogServiceTemplate {
			get { return (DataTemplate)GetValue(ChangeChartTypeControlDialogServiceTemplateProperty); }
			set { SetValue(ChangeChartTypeControlDialogServiceTemplateProperty, value); }
		}
		/// <summary>
		/// Shows the dialog with no UI commands and a null title; the ViewType the dialog passes to
		/// the supplied command is handed to ChangeChartTypeCore.
		/// </summary>
		void ChangeChartType() {
			DoWithChangeChartTypeControlDialogService(dialog => dialog.ShowDialog((IEnumerable<UICommand>)null, null, DelegateCommandFactory.Create<ViewType>(ChangeChartTypeCore)));
		}
		/// <summary>
		/// Selects the chart item, then changes the view of every series that was not auto-created,
		/// and of the series template, inside one undo transaction, so a single Undo restores all
		/// of them. The series list is materialized before any view change runs.
		/// </summary>
		void ChangeChartTypeCore(ViewType viewType) {
			DesignerXRChartDiagramItem.GetDiagram().SelectItem(DesignerXRChartDiagramItem);
			DesignerXRChartDiagramItem.GetDiagram().UndoManager.Execute(transaction => {
				foreach(ChartDesignerSeriesDiagramItem item in DesignerXRChartDiagramItem.Elements.OfType<ChartDesignerSeriesDiagramItem>().Where(x => !x.XRObject.IsAutoCreated).ToList()) {
					ChangeSeriesViewHelper.ChangeSeriesView(transaction, item, XRDiagramItemProperties.SeriesViewProperty, viewType);
				}
				// The series template is wrapped through ItemFactory and its view changed too, so
				// series that the chart generates from the template also take the new view type.
				ChartSeriesBaseDiagramItem template = (ChartSeriesBaseDiagramItem)DesignerXRChartDiagramItem.ItemFactory(DesignerXRChartDiagramItem.XRObject.SeriesTemplate);
				ChangeSeriesViewHelper.ChangeSeriesView(transaction, template, XRDiagramItemProperties.SeriesViewProperty, viewType);
			}, true);
		}
		#endregion
		/// <summary>
		/// Builds a zero-margin report with no grid that uses the main report's data source. Each
		/// data source component is added once, guarded by Contains. The report gets one detail
		/// band, the main report's calculated fields, and a clone of the chart, so edits touch the
		/// clone and reach the report only through Save.
		/// </summary>
		XtraReport CreateFakeReport() {
			XtraReport report = new XtraReport() {
				Margins = new Margins(0, 0, 0, 0),
				DrawGrid = false,
				DataSource = ReportModel.XRObject.DataSource
			};
			foreach(IComponent component in DataSourcesCollector.GetDataSources(ReportModel.XRObject, false).OfType<IComponent>()) {
				if(!report.ComponentStorage.Contains(component)) {
					report.ComponentStorage.Add(component);
				}
			}
			Band detail = XtraReport.CreateBand(BandKind.Detail);
			report.Bands.Add(detail);
			foreach(CalculatedField field in ReportModel.XRObject.CalculatedFields) {
				report.CalculatedFields.Add(field);
			}
			detail.Controls.Add(XRChartElementHelper.CloneXRChart(this.XRChartDiagramItem.XRObject));
			return report;
		}

		/// <summary>
		/// Options and Properties set different PropertyGridKey filters and then refresh the grid;
		/// Data refreshes the binding panel; any other tab value does nothing. OnApplyTemplate also
		/// calls this once to apply the initial tab.
		/// </summary>
		void OnSelectedTabChanged() {
			if(SelectedTab == ChartDesignerTab.Options) {
				chartDesignerDiagramControl.PropertyGridKey = PropertyGridKey.HideInChartDesignerOptionsTab;
				UpdateChartDesignerPropertyGrid();
			} else if(SelectedTab == ChartDesignerTab.Properties) {
				chartDesignerDiagramControl.PropertyGridKey = PropertyGridKey.HideInChartDesignerPropertiesTab;
				UpdateChartDesignerPropertyGrid();
			} else if(SelectedTab == ChartDesignerTab.Data) {
				UpdateChartDataBindingControlState();
			}
		}
		/// <summary>
		/// Immediate is reset in finally even if the update throws. Raising PropertyChanged with an
		/// empty name follows the INotifyPropertyChanged convention that all properties changed, so
		/// bound views re-read every value.
		/// </summary>
		void UpdateChartDesignerPropertyGrid() {
			chartDesignerDiagramControl.Immediate = true;
			try {
				IMultiModel multiModel = (IMultiModel)chartDesignerDiagramControl.SelectionModel;
				IPropertiesProvider propertiesProvider = multiModel.PropertiesProvider;
				propertiesProvider.UpdateProperties();
				chartDesignerDiagramControl.SelectionModel.RaisePropertyChanged(string.Empty);
			} finally {
				chartDesignerDiagramControl.Immediate = false;
			}
		}
		/// <summary>
		/// Undo and Redo run the inner diagram's commands and then refresh the binding panel, which
		/// only happens when a data container is selected.
		/// </summary>
		void Undo() {
			chartDesignerDiagramControl.Commands.Undo.Execute(null);
			UpdateChartDataBindingControlState();
		}
		void Redo() {
			chartDesignerDiagramControl.Commands.Redo.Execute(null);
			UpdateChartDataBindingControlState();
		}
		/// <summary>
		/// Reads the original chart's location and size, builds a model from a fresh clone of the
		/// designer chart, and gives it that location and size. The designer keeps editing its own
		/// copy after saving.
		/// </summary>
		void Save() {
			XRChartDiagramItem originalChartDiagramItem = this.XRChartDiagramItem;
			object locationX = XRDiagramItemProperties.ControlLocationFProperty.GetValue(originalChartDiagramItem);
			object size = XRDiagramItemProperties.ControlSizeFProperty.GetValue(originalChartDiagramItem);
			XRChartDiagramItem chartDiagramItem = (XRChartDiagramItem)ReportModel.Factory
				.GetModel(XRChartElementHelper.CloneXRChart(this.DesignerXRChartDiagramItem.XRObject));
			XRDiagramItemProperties.ControlLocationFProperty.SetValue(chartDiagramItem, locationX);
			XRDiagramItemProperties.ControlSizeFProperty.SetValue(chartDiagramItem, size);
			// The parent is captured before removal. Removal and insertion happen in one undoable
			// transaction, and selection is restored to the new item.
			ReportModel.Diagram.ExecuteWithSelectionRestore(transaction => {
				var parent = originalChartDiagramItem.ParentItem();
				transaction.RemoveItem(originalChartDiagramItem);
				transaction.AddItem(chartDiagramItem, parent);
			}, RestoreSelectionInfo.RestoreSpecificItems(chartDiagramItem.YieldToArray()), true);
		}
		/// <summary>
		/// Converts the layout item's size to report units using the chart's DPI. Page width and
		/// height are truncated to int, while the band height stays a float. For example, a
		/// conversion giving 400.7 by 300.2 yields a 400 by 300 page, a band height of 300.2, and a
		/// chart sized 397.7 by 297.2 placed at the origin.
		/// </summary>
		void OnDesignerChartDiagramSizeChanged(object sender, SizeChangedEventArgs e) {
			if(designerLayoutItem == null) return;
			XRChartDiagramItem chartDiagramItem = GetChartDiagramItem();
			float width = BoundsConverter.ToFloat(designerLayoutItem.ActualWidth, XRDiagramItemBase.GetDpi(chartDiagramItem));
			float height = BoundsConverter.ToFloat(designerLayoutItem.ActualHeight, XRDiagramItemBase.GetDpi(chartDiagramItem));
			XRDiagramItemProperties.PageWidthProperty.SetValue(chartDesignerDiagramControl.RootItem, (int)width);
			XRDiagramItemProperties.PageHeightProperty.SetValue(chartDesignerDiagramControl.RootItem, (int)height);
			BandDiagramItem band = ChartDesignerReportModel.Items.OfType<BandDiagramItem>().First(x => x.BandKind == BandKind.Detail);
			XRDiagramItemProperties.BandHeightFProperty.SetValue(band, height);
			System.Drawing.SizeF towidth = new System.Drawing.SizeF(width - 3f, height - 3f);
			XRDiagramItemProperties.ControlSizeFProperty.SetValue(chartDiagramItem, towidth);
			PointFloat locationX = new PointFloat(0, 0);
			XRDiagramItemProperties.ControlLocationFProperty.SetValue(chartDiagramItem, locationX);
		}
		/// <summary>
		/// Returns the first chart item in the detail band; First throws if the band or the chart
		/// item is absent.
		/// </summary>
		XRChartDiagramItem GetChartDiagramItem() {
			BandDiagramItem band = ChartDesignerReportModel.Items.OfType<BandDiagramItem>().First(x => x.BandKind == BandKind.Detail);
			return (XRChartDiagramItem)band.BandControlsContainer.NestedItems.First(x => x is XRChartDiagramItem);
		}
		/// <summary>
		/// Leaves the Data tab for Options whenever the new selection is not a data container, so
		/// the Data tab stays open only while one is selected.
		/// </summary>
		void OnSelectionChanged(object sender, DiagramSelectionChangedEventArgs e) {
			UpdateChartDataBindingControlState();
			if(SelectedTab == ChartDesignerTab.Data && !DataSourceContainerIsSelected()) {
				SelectedTab = ChartDesignerTab.Options;
			}
		}
		void UpdateChartDataBindingControlState() {
			if(DataSourceContainerIsSelected()) {
				chartDataBindingControl.Do(x => x.UpdateInnerControlsState());
			}
		}
		/// <summary>
		/// True for the designer chart itself, or for any series item whose object is not the
		/// chart's series template.
		/// </summary>
		bool DataSourceContainerIsSelected() {
			IXRDiagramItem item = ChartDesignerReportModel.SelectedModel;
			return item is DesignerXRChartDiagramItem || (item is ChartDesignerSeriesBaseDiagramItem && item.XRObject != DesignerXRChartDiagramItem.XRObject.SeriesTemplate);
		}
		/// <summary>
		/// Looks up the field list node for the chart's effective data source and data member,
		/// treating a null member as empty. Nodes becomes that node followed by the "none" node, or
		/// just the "none" node when no node is found.
		/// </summary>
		void SetDataSourcesFieldList() {
			FieldListNodeBase node = GroupSortUtils.FindDataMemberNode(ReportModel, ((IDataContainer)DesignerXRChartDiagramItem.XRObject).GetEffectiveDataSource(),
				DesignerXRChartDiagramItem.XRObject.DataMember ?? string.Empty, true);
			Nodes = node.Return(x => x.Yield().Concat(FieldListDataSource.GetNoneNode().Yield()), () => FieldListDataSource.GetNoneNode().Yield());
		}
		/// <summary>
		/// Shows the Scroll effect only for IBindingDataDroppable data under "DragSource", and
		/// marks the event handled in either case.
		/// </summary>
		void OnDragOver(object sender, DragEventArgs e) {
			e.Effects = e.Data.GetData("DragSource") is IBindingDataDroppable ? DragDropEffects.Scroll : DragDropEffects.None;
			e.Handled = true;
		}
		static BindingData GetEmptyBindingData() {
			return new BindingData(null, string.Empty);
		}
		static void RegisterChangeChartTypeServiceTemplateProperty(out DependencyProperty dialogServiceTemplateProperty, out Action<ChartDesigner, Action<IDialogService>> dialogServiceAccessor) {
			ServiceTemplatePropertyRegistrator.RegisterServiceTemplateProperty<ChartDesigner, IDialogService>(DependencyPropertyRegistrator<ChartDesigner>.New(),
				d => d.ChangeChartTypeControlDialogServiceTemplate, out dialogServiceTemplateProperty, out dialogServiceAccessor);
		}
		static void RegisterMessageBoxServiceTemplateProperty(out DependencyProperty messageBoxServiceTemplateProperty, out Action<ChartDesigner, Action<IMessageBoxService>> messageBoxServiceAccessor) {
			ServiceTemplatePropertyRegistrator.RegisterServiceTemplateProperty<ChartDesigner, IMessageBoxService>(DependencyPropertyRegistrator<ChartDesigner>.New(),
				d => d.MessageBoxServiceTemplate, out messageBoxServiceTemplateProperty, out messageBoxServiceAccessor);
		}
		/// <summary>
		/// The order of steps matters here: template parts are fetched, the root is initialized
		/// with the cloned report, and only then are the band and chart looked up, locked and
		/// selected. After that, event handlers are attached and the data sources and tab state are
		/// applied.
		/// </summary>
		public override void OnApplyTemplate() {
			base.OnApplyTemplate();
			chartDesignerDiagramControl = (ChartDesignerDiagramControl)GetTemplateChild(PART_ChartDesignerDiagramControl);
			designerLayoutItem = GetTemplateChild("PART_DesignerLayout") as LayoutItem;
			if(designerLayoutItem != null) { designerLayoutItem.SizeChanged += OnDesignerChartDiagramSizeChanged; }
			chartStructureControl = GetTemplateChild("PART_ChartStructure") as ChartStructureControl;
			chartDataBindingControl = GetTemplateChild("PART_ChartDataBindingControl") as ChartDataBindingControl;
			propertyGrid = GetTemplateChild("PART_PropertyGrid") as DevExpress.Xpf.PropertyGrid.PropertyGridControl;
			(DataContext as ChartDesignerWindowViewModel).Do(x => x.Apply = () => { if(saveCommand.CanExecute(null)) Save(); });
			XtraReport report = CreateFakeReport();
			// The root must be initialized before ChartDesignerReportModel is set and before the
			// detail band is searched for below.
			chartDesignerDiagramControl.RootItem.Initialize(report, new ChartDesignerReportModelOwner());
			XRDiagramItemProperties.PaperKindProperty.SetValue(chartDesignerDiagramControl.RootItem, PaperKind.Custom);
			// Leaving the diagram clears hot tracking in both the structure tree and the chart,
			// then invalidates the render layer so the highlight is redrawn away.
			chartDesignerDiagramControl.MouseLeave += (s, e) => {
				chartStructureControl.With(x => x.HotTrackNode = null);
				DesignerXRChartDiagramItem.XRObject.Chart.HotHitElement(null);
				((XRDiagramControl)s).InvalidateRenderLayer();
			};
			// SetCurrentValue changes the effective value without replacing any binding on the
			// property.
			this.SetCurrentValue(ChartDesignerReportModelProperty, chartDesignerDiagramControl.RootItem);
			BandDiagramItem band = this.ChartDesignerReportModel.Items.OfType<BandDiagramItem>().First(x => x.BandKind == BandKind.Detail);
			// The band can be neither resized nor selected, and the chart can be neither resized,
			// moved, deleted nor copied; the chart's size and position come from the layout size
			// handler.
			band.CanResize = false;
			band.CanSelect = false;
			DesignerXRChartDiagramItem designerChart = (DesignerXRChartDiagramItem)band.BandControlsContainer.NestedItems.First(x => x is DesignerXRChartDiagramItem);
			XRDiagramItemBase.SetShowBorders(designerChart, false);
			designerChart.CanResize = false;
			designerChart.CanMove = false;
			designerChart.CanDelete = false;
			designerChart.CanCopy = false;
			// When a chart item's logical children change, the matching node in the structure tree
			// rebuilds its children.
			designerChart.UpdateLogicItemsCallback = item => ChartStructureHelper.FindNodeByComponent(chartStructureControl.Items, item.XRObject).Do(x => x.UpdateChildren());
			this.ChartDesignerReportModel.Diagram.SelectItem(designerChart);
			DesignerXRChartDiagramItem = designerChart;
			this.chartDesignerDiagramControl.SelectionChanged += OnSelectionChanged;
			// Every undo manager state change re-queries all four commands' CanExecute and
			// refreshes the property grid rows.
			this.chartDesignerDiagramControl.UndoManager.StateChanged += (s, e) => {
				foreach(ICommand command in new[] { saveCommand, undoCommand, redoCommand, changeChartTypeCommand })
					((IDelegateCommand)command).RaiseCanExecuteChanged();
				propertyGrid.Do(x => x.RefreshRows());
			};
			// The data sources, field list and tab state are applied last, after
			// DesignerXRChartDiagramItem is set, because they read it.
			ChartDesignerDataSources = FieldListDataSource.GetDataSources(this.ReportModel.XRObject, chartDesignerDiagramControl, true);
			SetDataSourcesFieldList();
			OnSelectedTabChanged();
			XtraReportDiagramItem.SetReportModel(this, this.ChartDesignerReportModel);
		}
		/// <summary>
		/// The main report model; it must be set before the template is applied, since
		/// CreateFakeReport and Save read it.
		/// </summary>
		public XtraReportDiagramItem ReportModel {
			get { return (XtraReportDiagramItem)GetValue(ReportModelProperty); }
			set { SetValue(ReportModelProperty, value); }
		}
		/// <summary>
		/// The original chart item in the main report; Save replaces it with an edited clone.
		/// </summary>
		public XRChartDiagramItem XRChartDiagramItem {
			get { return (XRChartDiagramItem)GetValue(XRChartDiagramItemProperty); }
			set { SetValue(XRChartDiagramItemProperty, value); }
		}
		/// <summary>
		/// Root of the inner diagram, holding the cloned report; OnApplyTemplate assigns it.
		/// </summary>
		public XtraReportDiagramItem ChartDesignerReportModel {
			get { return (XtraReportDiagramItem)GetValue(ChartDesignerReportModelProperty); }
			set { SetValue(ChartDesignerReportModelProperty, value); }
		}
		public ChartDesignerTab SelectedTab {
			get { return (ChartDesignerTab)GetValue(SelectedTabProperty); }
			set { SetValue(SelectedTabProperty, value); }
		}
		/// <summary>
		/// Field list nodes for the chart's data member, always ending with the "none" node.
		/// </summary>
		public IEnumerable<FieldListNodeBase> Nodes {
			get { return (IEnumerable<FieldListNodeBase>)GetValue(NodesProperty); }
			private set { SetValue(NodesPropertyKey, value); }
		}
		/// <summary>
		/// The locked chart item inside the inner diagram that the user edits.
		/// </summary>
		public DesignerXRChartDiagramItem DesignerXRChartDiagramItem {
			get { return (DesignerXRChartDiagramItem)GetValue(DesignerXRChartDiagramItemProperty); }
			private set { SetValue(DesignerXRChartDiagramItemPropertyKey, value); }
		}
		public IEnumerable<FieldListNodeBase> ChartDesignerDataSources {
			get { return (IEnumerable<FieldListNodeBase>)GetValue(ChartDesignerDataSourcesProperty); }
			private set { SetValue(ChartDesignerDataSourcesPropertyKey, value); }
		}
		/// <summary>
		/// Reads the inherited Editor value, which gives the enclosing designer for any element in
		/// its tree.
		/// </summary>
		public static ChartDesigner GetEditor(DependencyObject d) {
			return (ChartDesigner)d.GetValue(EditorProperty);
		}
		public static void SetEditor(DependencyObject d, ChartDesigner value) {
			d.SetValue(EditorProperty, value);
		}
	}
}
