/*
 * The design surface of the report designer: a diagram control whose root item shows an XtraReport
 * (XtraReportDiagramItem) with its bands and controls. It creates the report items of new report
 * objects (ItemFactory), keeps the selected item of the report model, uses the designer's selection
 * adorners, builds the context menu of the selected item from its template and the designer's
 * customizations, keeps the stack of the collection editors opened from the property grid, and
 * tells the items in which property-grid mode (PropertyGridKey) their properties are shown. Its
 * rulers place the ruler scales and band headers beside the page; its default tool is the pointer.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using DevExpress.Diagram.Core;
using DevExpress.Diagram.Core.Native;
using DevExpress.Diagram.Core.Native.Serialization;
using DevExpress.Mvvm;
using DevExpress.Mvvm.UI.Native;
using DevExpress.Xpf.Bars;
using DevExpress.Xpf.Diagram;
using DevExpress.Xpf.Diagram.Native;
using DevExpress.Xpf.Reports.UserDesigner.Native;
using DevExpress.Xpf.Reports.UserDesigner.Helpers;
using DevExpress.Xpf.Reports.UserDesigner.Native.ReportExtensions;
using DevExpress.XtraReports.Native;
using DevExpress.XtraReports.UI;

namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram {
	public class XRDiagramControl : DiagramControlEx {
		public static readonly DependencyProperty PropertyGridKeyProperty = DependencyProperty.Register("PropertyGridKey", typeof(PropertyGridKey), typeof(XRDiagramControl),
			new PropertyMetadata(PropertyGridKey.Common));
		/// <summary>
		/// The width, in diagram units, of the rulers beside the page.
		/// </summary>
		public static readonly DependencyProperty RulerWidthProperty = DependencyProperty.Register("RulerWidth", typeof(double), typeof(XRDiagramControl),
			new PropertyMetadata(24d));
		static XRDiagramControl() {
			DependencyPropertyRegistrator<XRDiagramControl>.New().OverrideDefaultStyleKey();
		}
		readonly Stack<ICollectionEditorController> openedCollectionEditors = new Stack<ICollectionEditorController>();
		public XRDiagramControl() {
			XRCommands = new XRDiagramControlCommands(this);
		}
		/// <summary>
		/// The surface's own commands that menus bind to.
		/// </summary>
		public XRDiagramControlCommands XRCommands { get; private set; }
		public new XtraReportDiagramItem RootItem {
			get { return (XtraReportDiagramItem)base.RootItem; }
		}
		public PropertyGridKey PropertyGridKey {
			get { return (PropertyGridKey)GetValue(PropertyGridKeyProperty); }
			set { SetValue(PropertyGridKeyProperty, value); }
		}
		public double RulerWidth {
			get { return (double)GetValue(RulerWidthProperty); }
			set { SetValue(RulerWidthProperty, value); }
		}
		/// <summary>
		/// The collection editors opened one inside another from the property grid, the innermost
		/// on top.
		/// </summary>
		public Stack<ICollectionEditorController> OpenedCollectionEditors {
			get { return openedCollectionEditors; }
		}
		/// <summary>
		/// The item of a report object the designer has just created: the object is marked as new,
		/// so its item sets it up, for example a new table gets its first row of cells.
		/// </summary>
		public DiagramItem ItemFactory(IComponent component) {
			var factory = RootItem.Factory;
			factory.MarkAsNew(component);
			return factory.GetModel(component);
		}
		protected override DiagramRoot CreateRootItem() {
			return new XtraReportDiagramItem(this);
		}
		protected override DiagramControllerEx CreateControllerEx() {
			return new XRDiagramController(this);
		}
		internal override IAdornerFactory CreateAdornerFactory() {
			return new XRAdornerFactory(this);
		}
		internal override IMultipleItemsActions CreateMultipleItemsActions(bool allowMerge) {
			return new XRDiagramMultipleItemsActions(this, allowMerge);
		}
		internal override HorizontalRuler CreateHorizontalRuler() {
			return new XRHorizontalRuler(this);
		}
		internal override VerticalRuler CreateVerticalRuler() {
			return new XRVerticalRuler(this);
		}
		protected override DiagramTool CreateDefaultTool() {
			return new XRPoinerTool(this);
		}
		protected override void OnSelectionChanged(DiagramSelectionChangedEventArgs e) {
			base.OnSelectionChanged(e);
			var rootItem = RootItem;
			if(rootItem != null)
				rootItem.UpdateSelectedModel();
		}
		/// <summary>
		/// The menu of the selected item: the actions of its context-menu template, followed by
		/// the designer's customization actions for that menu.
		/// </summary>
		protected internal override IEnumerable<IBarManagerControllerAction> CreateContextMenu() {
			var item = PrimarySelection as DiagramItem;
			var popupMenu = item != null ? ContextMenuCustomizationHelper.GetPopupMenu(item) : null;
			if(popupMenu == null)
				return null;
			var actions = popupMenu.Items.Cast<IBarManagerControllerAction>().ToList();
			popupMenu.Items.Clear();
			var dataContext = new XRDiagramContextMenuItemsData(this);
			var result = actions.Concat(ContextMenuCustomizationHelper.GetCustomizationActions(this, popupMenu.Name)).ToList();
			foreach(var element in result.OfType<FrameworkContentElement>())
				element.DataContext = dataContext;
			return result;
		}

		/// <summary>
		/// Inserts a detail report band into the report of the selected element, bound to the data
		/// relation named by the parameter (or unbound without one), as one undoable step.
		/// </summary>
		internal void InsertDetailReport(string relationName) {
			var report = GetSelectedReportItem();
			if(report == null)
				return;
			var reportBase = (XtraReportBase)((IXRDiagramItem)report).XRObject;
			var band = new DetailReportBand();
			if(!string.IsNullOrEmpty(relationName))
				band.DataMember = relationName;
			var bandItem = ItemFactory(band);
			int index = reportBase.GetOrderedBandIndex(band);
			this.ExecuteWithUpdateBandLevelsAndSelectionRestore(transaction => AddRemoveDiagramItemActions.AddItem(transaction, bandItem, report, index));
		}
		internal bool CanInsertDetailReport() {
			return GetSelectedReportItem() != null;
		}
		IXRDiagramContainer GetSelectedReportItem() {
			var control = PrimarySelection as XRControlDiagramItem;
			if(control != null)
				return control.GetReport();
			return RootItem != null && RootItem.XRObject != null ? RootItem : null;
		}

		public class XRDiagramControlCommands {
			public XRDiagramControlCommands(XRDiagramControl diagram) {
				InsertDetailReport = new DelegateCommand<string>(diagram.InsertDetailReport, _ => diagram.CanInsertDetailReport());
			}
			public ICommand InsertDetailReport { get; private set; }
		}

		/// <summary>
		/// Report controls go into a band's controls container, cross-band controls into the report,
		/// bands where they are put, and no other control into the report itself. Copies are the report controls as the report's
		/// serializer writes them, read back as new controls under names of their own.
		/// </summary>
		protected class XRDiagramController : DiagramControllerEx {
			public XRDiagramController(XRDiagramControl diagram)
				: base(diagram) {
			}
			new XRDiagramControl Diagram { get { return (XRDiagramControl)base.Diagram; } }
			public override IDiagramItem CoerceInsertTarget(IDiagramItem target, IEnumerable<IDiagramItem> items) {
				if(items.Any() && items.All(x => x is XRCrossBandControlDiagramItem))
					return Diagram.RootItem;
				var owner = base.CoerceInsertTarget(target, items);
				if(items.All(x => x is BandDiagramItemBase))
					return owner;
				var band = owner as BandDiagramItem;
				return band != null ? band.BandControlsContainer : owner is XtraReportDiagramItem ? null : owner;
			}
			public override StringSerializer CloneSerializer {
				get {
					var root = Diagram.RootItem;
					return new StringSerializer(items => {
						using(var stream = new MemoryStream()) {
							XRSerializationHelper.SerializeControl(items.Select(x => (IComponent)((IXRDiagramItem)x).XRObject).ToList(), stream);
							return Convert.ToBase64String(stream.ToArray());
						}
					}, (text, context) => {
						var components = XRSerializationHelper.DeserializeControl(new MemoryStream(Convert.FromBase64String(text)), root.DesignerHost).ToList();
						GiveUniqueNames(components.OfType<XRControl>(), root.DesignerHost, new HashSet<string>());
						return Either<UnknownItemKindException, IList<IDiagramItem>>.Right(components.Select(x => (IDiagramItem)root.Factory.GetModel(x)).ToList());
					});
				}
			}
			static void GiveUniqueNames(IEnumerable<XRControl> controls, DesignSite.DesignerHost host, HashSet<string> used) {
				foreach(var control in controls) {
					string name = control.Name;
					for(int i = 1; string.IsNullOrEmpty(name) || !host.IsValidName(null, name) || used.Contains(name); i++)
						name = XRNameCreationService.GetDefaultBaseName(control.GetType().Name) + i;
					used.Add(name);
					control.Name = name;
					GiveUniqueNames(control.Controls.Cast<XRControl>(), host, used);
				}
			}
		}
	}
}
