/*
 * The root item of the design surface: it shows an XtraReport. Initialize ties it to the report
 * and to the designer that hosts it (IReportModelOwner): it puts the report into design mode under
 * a designer host, creates the factory of the items of the report's objects and lets the owner's
 * registries fill it, binds the page settings, units, font, color, alignment and name of the report
 * to the root's properties, shows the bands and the cross-band controls, lists the report's
 * non-visual components (data sources, parameters, calculated fields, styles, formatting rules)
 * and builds the field list's data source nodes. Adding a component model to Components adds the
 * component to the report collection it belongs to; removing the model takes it out again.
 *
 * The report model of an editor or panel is the attached ReportModel property; it is inherited
 * down the element tree.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using System.Windows.Media;
using DevExpress.Mvvm.Native;
using DevExpress.Utils;
using DevExpress.Xpf.DataAccess.Native;
using DevExpress.Xpf.Diagram;
using DevExpress.Xpf.Reports.UserDesigner.FieldList;
using DevExpress.Xpf.Reports.UserDesigner.Native;
using DevExpress.Xpf.Reports.UserDesigner.Helpers;
using DevExpress.Xpf.Reports.UserDesigner.Native.ReportExtensions;
using DevExpress.Xpf.Reports.UserDesigner.ReportExplorer;
using DevExpress.Xpf.Reports.UserDesigner.ReportExplorer.Native;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram.Layout;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram.Native;
using DevExpress.Xpf.Reports.UserDesigner.Localization;
using DevExpress.XtraReports.Parameters;
using DevExpress.XtraReports.UI;
using TextAlignment = DevExpress.XtraPrinting.TextAlignment;

namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram {
	public class XtraReportDiagramItem : XRDiagramRoot, IXRDiagramItem, IXRDiagramContainer, IReportExplorerContainerItem, System.ComponentModel.INotifyPropertyChanged {
		public static readonly DependencyProperty DisplayNameProperty = DependencyProperty.Register("DisplayName", typeof(string), typeof(XtraReportDiagramItem), new PropertyMetadata(string.Empty));
		public static readonly DependencyProperty FontProperty = DependencyProperty.Register("Font", typeof(System.Drawing.Font), typeof(XtraReportDiagramItem), new PropertyMetadata(null));
		public static readonly DependencyProperty XRTextAlignmentProperty = DependencyProperty.Register("XRTextAlignment", typeof(TextAlignment), typeof(XtraReportDiagramItem), new PropertyMetadata(default(TextAlignment)));
		public static readonly DependencyProperty ForeColorProperty = DependencyProperty.Register("ForeColor", typeof(Color), typeof(XtraReportDiagramItem), new PropertyMetadata(default(Color)));
		static readonly DependencyPropertyKey SelectedModelPropertyKey = DependencyProperty.RegisterReadOnly("SelectedModel", typeof(IXRDiagramItem), typeof(XtraReportDiagramItem), new PropertyMetadata(null));
		public static readonly DependencyProperty SelectedModelProperty = SelectedModelPropertyKey.DependencyProperty;
		static readonly DependencyPropertyKey DataSourcesPropertyKey = DependencyProperty.RegisterReadOnly("DataSources", typeof(IEnumerable<FieldListNodeBase>), typeof(XtraReportDiagramItem), new PropertyMetadata(null));
		public static readonly DependencyProperty DataSourcesProperty = DataSourcesPropertyKey.DependencyProperty;
		public static readonly DependencyProperty ReportModelProperty = DependencyProperty.RegisterAttached("ReportModel", typeof(XtraReportDiagramItem), typeof(XtraReportDiagramItem),
			new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.Inherits));
		public static XtraReportDiagramItem GetReportModel(DependencyObject d) { return (XtraReportDiagramItem)d.GetValue(ReportModelProperty); }
		public static void SetReportModel(DependencyObject d, XtraReportDiagramItem value) { d.SetValue(ReportModelProperty, value); }

		IDataSourceWizardExtensions dataSourceWizardExtensions;
		ComponentGroup<XRControlStyle> styles;
		ComponentGroup<FormattingRule> formattingRules;
		public XtraReportDiagramItem(XRDiagramControl diagram)
			: base(diagram) {
			SetReportModel(this, this);
		}
		public XtraReport XRObject { get; private set; }
		public XtraReportBase XRObjectBase { get { return XRObject; } }
		object IXRDiagramItem.XRObject { get { return XRObject; } }
		public IReportModelOwner ReportModelOwner { get; private set; }
		public DesignSite.DesignerHost DesignerHost { get; private set; }
		public XRControlModelFactory Factory { get; private set; }
		public ISite Site { get { return XRObject != null ? XRObject.Site : null; } }
		/// <summary>
		/// The items of the bands and cross-band controls, in the order the surface shows them.
		/// </summary>
		public ObservableCollection<XRControlDiagramItem> Bands { get; private set; }
		/// <summary>
		/// The items of the report's non-visual components. They follow the bands among the
		/// root's items, where they stay hidden; adding one there adds its component to the report.
		/// </summary>
		public ReportComponentCollection Components { get; private set; }
		public string DisplayName {
			get { return (string)GetValue(DisplayNameProperty); }
			set { SetValue(DisplayNameProperty, value); }
		}
		public System.Drawing.Font Font {
			get { return (System.Drawing.Font)GetValue(FontProperty); }
			set { SetValue(FontProperty, value); }
		}
		public TextAlignment XRTextAlignment {
			get { return (TextAlignment)GetValue(XRTextAlignmentProperty); }
			set { SetValue(XRTextAlignmentProperty, value); }
		}
		public Color ForeColor {
			get { return (Color)GetValue(ForeColorProperty); }
			set { SetValue(ForeColorProperty, value); }
		}
		/// <summary>
		/// The report item the diagram has selected first, this item when the report itself is
		/// selected.
		/// </summary>
		public IXRDiagramItem SelectedModel {
			get { return (IXRDiagramItem)GetValue(SelectedModelProperty); }
		}
		/// <summary>
		/// The field list's nodes of the data sources the report can bind to.
		/// </summary>
		public IEnumerable<FieldListNodeBase> DataSources {
			get { return (IEnumerable<FieldListNodeBase>)GetValue(DataSourcesProperty); }
		}
		/// <summary>
		/// What the data source wizard does with a data source it creates for the object the
		/// property grid shows: the source joins the report's components and becomes that
		/// object's data source.
		/// </summary>
		public IDataSourceWizardExtensions DataSourceWizardExtensions {
			get { return dataSourceWizardExtensions ?? (dataSourceWizardExtensions = new SelectionDataSourceWizardExtensions(this)); }
		}
		public IEnumerable<FieldListNodeBase> FieldListNodes { get { return DataSources ?? Enumerable.Empty<FieldListNodeBase>(); } }

		public void Initialize(XtraReport report, IReportModelOwner owner) {
			Guard.ArgumentNotNull(report, "report");
			Guard.ArgumentNotNull(owner, "owner");
			if(XRObject != null)
				throw new InvalidOperationException();
			XRObject = report;
			ReportModelOwner = owner;
			DesignerHost = new DesignSite.DesignerHost(report);
			DesignSite.EnableDesignMode(report, false, DesignerHost);
			// A renamed report shows its new name in the report explorer's root row.
			((DesignSite)report.Site).NameOwner = x => PropertyChanged?.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs("ControlName"));
			Factory = new XRControlModelFactory(this);
			foreach(var registry in owner.ModelRegistries.OfType<IModelRegistry<XRControlModelFactory>>())
				registry.Register(Factory);
			BindReportProperties();
			Components = new ReportComponentCollection(this);
			styles = new ComponentGroup<XRControlStyle>(this, ReportDesignerImageLoader.GetImageSource("ReportExplorer16x16/Style"), ReportDesignerLocalizer.GetString(ReportDesignerStringId.ReportExplorer_Styles), ListAdapter<XRControlStyle>.FromObjectList(XRObject.StyleSheet));
			formattingRules = new ComponentGroup<FormattingRule>(this, ReportDesignerImageLoader.GetImageSource("ReportExplorer16x16/FormattingRule"), ReportDesignerLocalizer.GetString(ReportDesignerStringId.ReportExplorer_FormattingRules), ListAdapter<FormattingRule>.FromObjectList(XRObject.FormattingRuleSheet));
			InitializeBands();
			if(Bands == null) {
				Bands = XRObjectModelCollection<XRControlDiagramItem>.Create<XRControl, IComponent, XRDiagramItem>(ListAdapter<XRControl>.FromObjectList(XRObject.Bands), Factory);
				XRObjectDiagramItem.BindDiagramItems(Bands, Items, false, false);
			}
			XRObjectDiagramItem.BindDiagramItems(Components, Items, () => Bands != null ? Bands.Count : 0, x => !(x is XRControlDiagramItem));
			new FieldListComponentTracker(ExplorerItems, UpdateDataSources);
			UpdateSelectedModel();
		}
		void BindReportProperties() {
			var report = XRObject;
			float dpi = report.Dpi;
			var reportUnit = report.ReportUnit;
			var displayName = report.DisplayName;
			var font = report.Font;
			var textAlignment = report.TextAlignment;
			var foreColor = report.ForeColor;
			SetBinding(DisplayNameProperty, new Binding("DisplayName") { Source = report, Mode = BindingMode.OneWayToSource });
			SetBinding(FontProperty, new Binding("Font") { Source = report, Mode = BindingMode.OneWayToSource, Converter = IncorrectValuePreventer.Create(() => report.Font) });
			SetBinding(XRTextAlignmentProperty, new Binding("TextAlignment") { Source = report, Mode = BindingMode.OneWayToSource });
			SetBinding(ForeColorProperty, new Binding("ForeColor") { Source = report, Mode = BindingMode.OneWayToSource, Converter = new DrawingColorToMediaColorConverter() });
			SetBinding(ReportUnitProperty, new Binding("ReportUnit") { Source = report, Mode = BindingMode.OneWayToSource });
			DisplayName = displayName;
			Font = font;
			XRTextAlignment = textAlignment;
			ForeColor = WinFontHelper.ColorToColor(foreColor);
			ReportUnit = reportUnit;
			XRDiagramItemBase.SetDpi(this, dpi);
			LayoutProperties.Bind(report);
		}
		/// <summary>
		/// A new report unit changes the report's DPI; the items then convert with the new DPI.
		/// </summary>
		protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e) {
			base.OnPropertyChanged(e);
			if(e.Property == ReportUnitProperty && XRObject != null && XRDiagramItemBase.GetDpi(this) != XRObject.Dpi)
				XRDiagramItemBase.SetDpi(this, XRObject.Dpi);
		}
		/// <summary>
		/// Shows the bands in the order the report prints them, followed by the cross-band
		/// controls; a new band goes to the band list, anything else to the cross-band controls.
		/// A root that overrides it with nothing (the chart designer's) gets the report's bands as they stand.
		/// </summary>
		protected virtual void InitializeBands() {
			var bands = (IList<XRControl>)ListAdapter<XRControl>.FromObjectList(XRObject.Bands);
			var orderedBands = ListAdapter<XRControl>.FromUnsortedList(bands, x => BandsOrderingHelper.GetOrderedBandIndex(XRObject, (Band)x));
			var crossBandControls = ListAdapter<XRControl>.FromObjectList(XRObject.CrossBandControls);
			var controls = ListAdapter<XRControl>.FromTwoLists(orderedBands, crossBandControls, x => x is Band);
			Bands = XRObjectModelCollection<XRControlDiagramItem>.Create<XRControl, IComponent, XRDiagramItem>(controls, Factory);
			XRObjectDiagramItem.BindDiagramItems(Bands, Items, false, false);
		}
		internal void UpdateSelectedModel() {
			var selection = Diagram != null ? Diagram.PrimarySelection : null;
			SetValue(SelectedModelPropertyKey, selection as IXRDiagramItem ?? this);
		}
		public void UpdateDataSources() {
			if(XRObject == null)
				return;
			SetValue(DataSourcesPropertyKey, FieldListDataSource.GetDataSources(XRObject, Diagram, false).ToList());
		}
		/// <summary>
		/// Runs the changes through a change service that records them in the transaction, so
		/// they are undone together.
		/// </summary>
		public void MakeChanges(ITransaction transaction, Action<IXRChangeService> changes) {
			using(var service = new XRChangeService(this, transaction))
				changes(service);
		}

		protected override object EditablePropertiesCacheKey {
			get { return Tuple.Create(GetType(), XRObject != null ? XRObject.GetType() : null, Diagram != null ? Diagram.PropertyGridKey : PropertyGridKey.Common); }
		}
		protected override IEnumerable<PropertyDescriptor> GetEditableProperties() {
			if(XRObject == null)
				return Enumerable.Empty<PropertyDescriptor>();
			return TypeDescriptor.GetProperties(XRObject, new Attribute[] { BrowsableAttribute.Yes }).Cast<PropertyDescriptor>()
				.Select(x => (PropertyDescriptor)new XRObjectPropertyDescriptor(x, XRObject.GetType()))
				.InjectProperty(XRDiagramItemProperties.PaperKindProperty, "PaperKind")
				.InjectProperty(XRDiagramItemProperties.LandscapeProperty, "Landscape")
				.InjectProperty(XRDiagramItemProperties.PageMarginsFProperty, "Margins")
				.InjectProperty(XRDiagramItemProperties.PageWidthProperty, "PageWidth")
				.InjectProperty(XRDiagramItemProperties.PageHeightProperty, "PageHeight")
				.InjectProperty(XRDiagramItemProperties.SnappingModeProperty, "SnappingMode")
				.InjectProperty(XRDiagramItemProperties.SnapGridSizeProperty, "SnapGridSize")
				.InjectProperty(XRDiagramItemProperties.ReportUnitProperty, "ReportUnit")
				.InjectProperty(XRDiagramItemProperties.DisplayNameProperty, "DisplayName")
				.InjectProperty(XRDiagramItemProperties.ReportFontProperty, "Font")
				.InjectProperty(XRDiagramItemProperties.ReportTextAlignmentProperty, "TextAlignment")
				.InjectProperty(XRDiagramItemProperties.ReportForeColorProperty, "ForeColor")
				.ToList();
		}

		#region IReportExplorerContainerItem
		public ImageSource Icon { get { return ReportDesignerImageLoader.GetImageSource("ReportExplorer16x16/XtraReport"); } }
		public string ControlName { get { return XRObject != null ? XRObject.Name : null; } }
		public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
		public string TypeString { get { return ((IComponent)XRObject).GetDisplayName(); } }
		bool IReportExplorerItem.HasDataBindings { get { return false; } }
		void IReportExplorerItem.Delete() { }
		ObservableCollection<IReportExplorerItem> explorerItems;
		/// <summary>
		/// The bands and cross-band controls, then the style and formatting-rule groups, then the other
		/// components; one collection that follows the report's bands and components.
		/// </summary>
		public IEnumerable<IReportExplorerItem> ChildItems {
			get { return XRObject == null ? Enumerable.Empty<IReportExplorerItem>() : ExplorerItems; }
		}
		ObservableCollection<IReportExplorerItem> ExplorerItems {
			get {
				if(explorerItems == null) {
					explorerItems = new ObservableCollection<IReportExplorerItem>();
					Bands.CollectionChanged += (s, e) => UpdateExplorerItems();
					Components.CollectionChanged += (s, e) => UpdateExplorerItems();
					UpdateExplorerItems();
				}
				return explorerItems;
			}
		}
		void UpdateExplorerItems() {
			var items = Bands.Cast<IReportExplorerItem>()
				.Concat(new IReportExplorerItem[] { styles, formattingRules })
				.Concat(Components.Where(x => !(x.XRObject is XRControlStyle) && !(x.XRObject is FormattingRule)))
				.ToList();
			for(int i = 0; i < items.Count; i++) {
				int index = explorerItems.IndexOf(items[i]);
				if(index < 0)
					explorerItems.Insert(i, items[i]);
				else if(index != i)
					explorerItems.Move(index, i);
			}
			while(explorerItems.Count > items.Count)
				explorerItems.RemoveAt(explorerItems.Count - 1);
		}
		#endregion

		sealed class SelectionDataSourceWizardExtensions : DataSourceWizardExtensionsBase {
			public SelectionDataSourceWizardExtensions(XtraReportDiagramItem report) : base(report) { }
			protected override object SelectedObject { get { return ReportModel.Diagram.SelectionModel; } }
		}
		/// <summary>
		/// Keeps the component models and the report's collections in step: each component lives
		/// in the collection of its kind.
		/// </summary>
		public sealed class ReportComponentCollection : ObservableCollection<XRComponentDiagramItemBase> {
			readonly XtraReportDiagramItem owner;
			bool filling;
			internal ReportComponentCollection(XtraReportDiagramItem owner) {
				this.owner = owner;
				filling = true;
				try {
					foreach(IComponent component in GetReportComponents(owner.XRObject).Where(x => owner.Factory.IsRegistered(x.GetType())))
						Add((XRComponentDiagramItemBase)owner.Factory.GetModel(component));
				} finally {
					filling = false;
				}
			}
			static IEnumerable<IComponent> GetReportComponents(XtraReport report) {
				return report.ComponentStorage.OfType<IComponent>()
					.Concat(report.Parameters.OfType<IComponent>())
					.Concat(report.CalculatedFields.OfType<IComponent>())
					.Concat(report.StyleSheet.OfType<IComponent>())
					.Concat(report.FormattingRuleSheet.OfType<IComponent>())
					.Distinct()
					.ToList();
			}
			IList GetReportCollection(IComponent component) {
				var report = owner.XRObject;
				if(component is Parameter)
					return (IList)report.Parameters;
				if(component is CalculatedField)
					return (IList)report.CalculatedFields;
				if(component is XRControlStyle)
					return (IList)report.StyleSheet;
				if(component is FormattingRule)
					return (IList)report.FormattingRuleSheet;
				return (IList)report.ComponentStorage;
			}
			/// <summary>
			/// Adds the model the report's factory made for a component.
			/// </summary>
			public void Add(XRDiagramItem item) {
				base.Add((XRComponentDiagramItemBase)item);
			}
			protected override void InsertItem(int index, XRComponentDiagramItemBase item) {
				if(!filling) {
					var list = GetReportCollection(item.XRObject);
					// At its place among the components of its collection (a parameter moved down, a style put back by undo).
					if(!list.Contains(item.XRObject))
						list.Insert(this.Take(index).Count(x => GetReportCollection(x.XRObject) == list), item.XRObject);
					var group = item.XRObject is XRControlStyle ? (object)owner.styles : item.XRObject is FormattingRule ? owner.formattingRules : null;
					if(group is ComponentGroup<XRControlStyle>)
						((ComponentGroup<XRControlStyle>)group).TryAddItem(item);
					else if(group is ComponentGroup<FormattingRule>)
						((ComponentGroup<FormattingRule>)group).TryAddItem(item);
				}
				base.InsertItem(index, item);
			}
			protected override void RemoveItem(int index) {
				var item = this[index];
				var list = GetReportCollection(item.XRObject);
				if(list.Contains(item.XRObject))
					list.Remove(item.XRObject);
				(item.XRObject is XRControlStyle ? owner.styles.Items2 : item.XRObject is FormattingRule ? owner.formattingRules.Items2 : null).Do(x => x.Remove(item));
				base.RemoveItem(index);
			}
			protected override void SetItem(int index, XRComponentDiagramItemBase item) {
				RemoveItem(index);
				InsertItem(index, item);
			}
			protected override void ClearItems() {
				while(Count > 0)
					RemoveItem(Count - 1);
			}
		}
	}
}
