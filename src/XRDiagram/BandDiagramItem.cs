/*
 * Represents a report band in the XR diagram designer. GetComponentCollection turns the band's
 * controls container and sub-bands, or a detail report's nested bands, into the item's component
 * list. GetEditableProperties exposes multi-column settings for Detail bands,
 * DetailCountAtDesignTime for DetailReport bands and Level for leveled kinds. A OneWayToSource
 * binding pushes the Level dependency property into the band, and OnBandLevelChanged then moves
 * the item to the position BandsOrderingHelper gives while keeping other leveled bands at their
 * levels. The nested controller supplies stack layout, undoable deletion that keeps child indices,
 * and cloning through the diagram's clone serializer.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using DevExpress.Diagram.Core.Native;
using DevExpress.Mvvm.Native;
using DevExpress.Mvvm.UI.Native;
using DevExpress.Xpf.Diagram;
using DevExpress.Xpf.Reports.UserDesigner.Native;
using DevExpress.Xpf.Reports.UserDesigner.ReportExplorer;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram.Layout;
using DevExpress.XtraReports.UI;
using System.ComponentModel;
using System.Collections.ObjectModel;
using System.Windows;
using DevExpress.Diagram.Core;
using DevExpress.Xpf.Core;
using DevExpress.XtraPrinting;
using System.Windows.Data;
using DevExpress.Xpf.Reports.UserDesigner.Helpers;
using DevExpress.Diagram.Core.InteractiveLayout.Native;
using DevExpress.Diagram.Core.InteractiveLayout;
using DevExpress.Xpf.Diagram.Native;
using DevExpress.Diagram.Core.Native.Serialization;
using DevExpress.Utils;
namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram {
	public class BandDiagramItem : BandDiagramItemBase, IDiagramStack, IMappedContainer {
		public static readonly DependencyProperty LevelProperty;
		/// <summary>
		/// Level defaults to 0, and each change runs OnBandLevelChanged.
		/// </summary>
		static BandDiagramItem() {
			DependencyPropertyRegistrator<BandDiagramItem>.New()
				.Register(d => d.Level, out LevelProperty, 0, d => d.OnBandLevelChanged()).OverrideDefaultStyleKey();
		}
		/// <summary>
		/// The reorder in OnBandLevelChanged runs as a locked action of this locker.
		/// </summary>
		readonly Locker locker = new Locker();
		/// <summary>
		/// Initialized in InitializeCore for every item except DetailReportBandDiagramItem, and
		/// placed first in InnerElements.
		/// </summary>
		internal readonly BandControlsContainer controlsContainer = new BandControlsContainer();
		/// <summary>
		/// Assigned by GetComponentCollection for bands that are not detail reports, so it stays
		/// null for detail report bands; it backs IMappedContainer.MappedList.
		/// </summary>
		internal IList<XRControl> InnerElements;
		public BandDiagramItem()
			: base() {
			XRDiagramItemBase.SetLayoutProperties(this, LayoutProperties);
		}
		public int Level {
			get { return (int)GetValue(LevelProperty); }
			set { SetValue(LevelProperty, value); }
		}
		/// <summary>
		/// These pass-throughs cast XRObject to DetailBand, so they work only on Detail bands,
		/// which are the only ones GetEditableProperties injects them for.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never), BrowsableAttribute(false)]
		public MultiColumnMode MultiColumnMode {
			get { return ((DetailBand)XRObject).MultiColumn.Mode; }
			set { ((DetailBand)XRObject).MultiColumn.Mode = value; }
		}
		[EditorBrowsable(EditorBrowsableState.Never), BrowsableAttribute(false)]
		public ColumnLayout MultiColumnLayout {
			get { return ((DetailBand)XRObject).MultiColumn.Layout; }
			set { ((DetailBand)XRObject).MultiColumn.Layout = value; }
		}
		[EditorBrowsable(EditorBrowsableState.Never), BrowsableAttribute(false)]
		public int MultiColumnColumnCount {
			get { return ((DetailBand)XRObject).MultiColumn.ColumnCount; }
			set { ((DetailBand)XRObject).MultiColumn.ColumnCount = value; }
		}
		[EditorBrowsable(EditorBrowsableState.Never), BrowsableAttribute(false)]
		public float MultiColumnColumnWidth {
			get { return ((DetailBand)XRObject).MultiColumn.ColumnWidth; }
			set { ((DetailBand)XRObject).MultiColumn.ColumnWidth = value; }
		}
		[EditorBrowsable(EditorBrowsableState.Never), BrowsableAttribute(false)]
		public float MultiColumnColumnSpacing {
			get { return ((DetailBand)XRObject).MultiColumn.ColumnSpacing; }
			set { ((DetailBand)XRObject).MultiColumn.ColumnSpacing = value; }
		}
		/// <summary>
		/// Casts to DetailReportBand and is injected only for DetailReport bands.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never), BrowsableAttribute(false)]
		public int DetailCountAtDesignTime {
			get { return ((DetailReportBand)XRObject).ReportPrintOptions.DetailCountAtDesignTime; }
			set { ((DetailReportBand)XRObject).ReportPrintOptions.DetailCountAtDesignTime = value; }
		}
		/// <summary>
		/// Relies on the container being the first item, matching the order GetComponentCollection
		/// builds, with ReverseItemsOrder left false.
		/// </summary>
		internal BandControlsContainerDiagramItem BandControlsContainer { get { return (BandControlsContainerDiagramItem)Items.First(); } }
		protected override bool ReverseItemsOrder { get { return false; } }
		ICollectionWithStorage IMappedContainer.Collection { get { return (ICollectionWithStorage)Components; } }
		IMappedList IMappedContainer.MappedList { get { return (IMappedList)InnerElements; } }
		protected override void InitializeCore() {
			// Detail report items skip the container because their components come from the nested
			// report's bands.
			if (!(this is DetailReportBandDiagramItem))
				controlsContainer.Initialize(XRObject);
			base.InitializeCore();
			// Levels are bound only after base initialization, and only for the band kinds whose
			// XRObject has a Level.
			if(BandKind == BandKind.DetailReport)
				BindDetailReport();
			else if(BandKind == BandKind.GroupHeader || BandKind == BandKind.GroupFooter)
				BindGroupBand();
			// Bitmask test: Detail, TopMargin or BottomMargin gives a nonzero result and CanDelete
			// is false; ReportHeader gives zero and the band can be deleted.
			CanDelete = (XRObject.BandKind & (BandKind.TopMargin | BandKind.Detail | BandKind.BottomMargin)) == 0;
		}
		protected override XRDiagramItem.XRDiagramItemControllerBase CreateXRItemController() {
			return new BandDiagramItemController(this);
		}
		protected override IEnumerable<System.ComponentModel.PropertyDescriptor> GetEditableProperties() {
			var result = base.GetEditableProperties();
			if(BandLayoutProperties.LeveledBandKinds.Contains(BandKind))
				result = result.InjectProperty(XRDiagramItemProperties.LevelProperty, "Level");
			switch(XRObject.BandKind) {
				case BandKind.Detail:
					return result
						.InjectProperty(this, x => x.MultiColumnMode)
						.InjectProperty(this, x => x.MultiColumnLayout)
						.InjectProperty(this, x => x.MultiColumnColumnCount)
						.InjectProperty(this, x => x.MultiColumnColumnWidth)
						.InjectProperty(this, x => x.MultiColumnColumnSpacing)
					;
				case BandKind.DetailReport:
					return result
						.InjectProperty(this, x => x.DetailCountAtDesignTime);
			}
			return result;
		}
		/// <summary>
		/// Detail reports list their nested report's bands, sorted by ordered band index; other
		/// bands list the controls container followed by their sub-bands.
		/// </summary>
		protected override IList<XRControl> GetComponentCollection() {
			if(XRObject is DetailReportBand) {
				var rootBands = (IList<XRControl>)ListAdapter<XRControl>.FromObjectList(((XtraReportBase)(object)XRObject).Bands);
				return ListAdapter<XRControl>.FromUnsortedList(rootBands, x => BandsOrderingHelper.GetOrderedBandIndex((XtraReportBase)(object)XRObject, (Band)x));
			}
			var subBands = ListAdapter<SubBand>.FromObjectList(XRObject.SubBands);
			// The container slot is a single fixed entry; replacing it throws.
			var containerList = ListAdapter<SubBand>.FromObject(() => controlsContainer, x => { throw new NotSupportedException(); });
			return InnerElements = ListAdapter<XRControl>.FromTwoLists(containerList, subBands, x => false);
		}
		/// <summary>
		/// A table of contents item is accepted only by ReportHeader or ReportFooter bands directly
		/// under the diagram root, and only when the band holds no other one; the item already
		/// there is accepted again.
		/// </summary>
		protected internal override bool CanAddItem(DiagramItem item) {
			if(item is XRTableOfContentsDiagramItem) {
				DiagramItem existingTocItem = Items.FirstOrDefault(x => x is XRTableOfContentsDiagramItem);
				if(this.ParentItem() is XRDiagramRoot && (BandKind == BandKind.ReportHeader || BandKind == BandKind.ReportFooter))
					return existingTocItem == null || existingTocItem == item;
				return false;
			}
			return true;
		}
		/// <summary>
		/// Explorer entries cover sub-bands and controls, sorted with ControlComparer.
		/// </summary>
		protected override ObservableCollection<IReportExplorerItem> InitializeReportExplorerItems() {
			var xrControls = XRObject.SubBands.Concat((((XRControl)XRObject).Controls).Cast<XRControl>());
			var result = new ObservableCollection<IReportExplorerItem>(
				xrControls
				.Select(x => Report.Factory.GetModel(x))
				.Cast<XRControlDiagramItem>()
				.OrderBy(x => x.XRObject, new ControlComparer())
			);
			foreach(var childXrControl in xrControls) {
				// Removing before adding keeps repeated initialization from attaching the handler
				// twice.
				childXrControl.LocationChanged -= OnChildLocationChanged;
				childXrControl.LocationChanged += OnChildLocationChanged;
			}
			return result;
		}
		protected override void OnChildLocationChanged(object sender, ChangeEventArgs e) {
			// First throws if the sender is no longer a sub-band or control of this band.
			var mChild = XRObject.SubBands.Concat((((XRControl)XRObject).Controls).Cast<XRControl>())
				.Select(Report.Factory.GetModel)
				.Cast<XRControlDiagramItem>()
				.First(x => x.XRObject == sender);
			MoveReportExplorerItem(mChild);
		}
		static void UpdateLevel(BandDiagramItem item) {
			// Throws InvalidCastException for bands that are neither GroupBand nor
			// DetailReportBand.
			var level = item.XRObject is GroupBand ? ((GroupBand)item.XRObject).Level : ((DetailReportBand)item.XRObject).Level;
			if(item.Level != level)
				item.Level = level;
		}
		void OnBandLevelChanged() {
			var owner = this.ParentItem() as DiagramContainerBase;
			if(owner == null || XRObject.Report == null)
				return;
			// If the band reports a different level than the item holds, the item takes the band's
			// value, which runs this handler again.
			if(Level != GetBandLevel(XRObject))
				Level = GetBandLevel(XRObject);
			var newIndex = BandsOrderingHelper.GetOrderedBandIndex(XRObject.Report, XRObject);
			// When the level puts the band at another index, every leveled band's level is saved
			// first. The move happens inside BeginInit/EndInit, and the saved levels are then
			// written back and copied to the items, so the move leaves other bands at their prior
			// levels.
			if(newIndex != owner.Items.IndexOf(this))
				locker.DoLockedAction(() => {
					XRDiagramControl xRDiagramControl = Report.Diagram;
					Dictionary<Band, int> bandLevels = new Dictionary<Band, int>();
					var bands = GetBandsToUpdate(xRDiagramControl.RootItem, x => true);
					bands.ForEach(x => bandLevels[x.XRObject] = GetBandLevel(x.XRObject));
					XRObject.RootReport.BeginInit();
					owner.Items.Move(owner.Items.IndexOf(this), newIndex);
					Level = GetBandLevel(XRObject);
					bands.ForEach(x => {
						SetBandLevel(x.XRObject, bandLevels[x.XRObject]);
						UpdateLevel(x);
					});
					XRObject.RootReport.EndInit();
				});
			// Layout is not notified while the report is loading.
			if(!XRObject.RootReport.ReportIsLoading)
				this.NotifyLayoutChanged();
		}
		static IEnumerable<BandDiagramItem> GetBandsToUpdate(XtraReportDiagramItem rootReportItem, Func<BandDiagramItem, bool> bandsEvaluator) {
			// Collects leveled bands anywhere under the root report item, excluding the root
			// itself, that also pass the predicate.
			return rootReportItem.GetSelfAndChildren()
			.Except((rootReportItem).Yield<IDiagramItem>())
			.OfType<BandDiagramItem>()
			.Where(b => BandLayoutProperties.LeveledBandKinds.Contains(b.BandKind) && bandsEvaluator(b));
		}
		/// <summary>
		/// Only group and detail report bands carry a level; any other band throws.
		/// </summary>
		internal static int GetBandLevel(Band x) {
			if(x is GroupBand)
				return ((GroupBand)x).Level;
			if(x is DetailReportBand)
				return ((DetailReportBand)x).Level;
			throw new NotSupportedException();
		}
		static void SetBandLevel(Band band, int level) {
			if(band is GroupBand)
				((GroupBand)band).Level = level;
			else if(band is DetailReportBand)
				((DetailReportBand)band).Level = level;
			else throw new NotSupportedException();
		}
		/// <summary>
		/// Setting a OneWayToSource binding can write the item's current Level, initially 0, into
		/// the band, so the band's level is read first and assigned back.
		/// </summary>
		void BindDetailReport() {
			var band = (DetailReportBand)XRObject;
			int previousLevel = band.Level;
			BindingOperations.SetBinding(this, LevelProperty, new Binding("Level") { Source = band, Mode = BindingMode.OneWayToSource });
			Level = previousLevel;
		}
		void BindGroupBand() {
			var band = (GroupBand)XRObject;
			int previousLevel = band.Level;
			BindingOperations.SetBinding(this, LevelProperty, new Binding("Level") { Source = band, Mode = BindingMode.OneWayToSource });
			Level = previousLevel;
		}
		protected class BandDiagramItemController : BandDiagramItemControllerBase {
			protected BandDiagramItem Item { get { return (BandDiagramItem)base.Item; } }
			public BandDiagramItemController(BandDiagramItem item)
				: base(item) {
			}
			/// <summary>
			/// Children are laid out as a stack.
			/// </summary>
			internal override LayoutTraits GetLayoutTraits() {
				return LayoutTraits.Create<IDiagramStack>(Item, new StackLayoutBehavior(x => false));
			}
			protected override bool NeedToCreateHeaderAdorner() {
				return true;
			}
			/// <summary>
			/// Records the child index map with the item finder in the transaction, so undoing the
			/// deletion restores the children's positions.
			/// </summary>
			internal override void BeforeDelete(ITransaction transaction) {
				base.BeforeDelete(transaction);
				transaction.Execute(Item.GetFinder(),
					x => {
						var map = DiagramItemIndicesHelper.Store(x.FindItem());
						return new { ItemFinder = x, Map = map };
					},
					x => {
						DiagramItemIndicesHelper.Restore(x.ItemFinder.FindItem(), x.Map);
						return x.ItemFinder;
					}
				);
			}
			/// <summary>
			/// The index map and serialized form are captured at call time; each call of the
			/// returned function deserializes a fresh clone, which must be exactly one item, and
			/// reapplies those indices.
			/// </summary>
			internal override Func<IDiagramItem> StoreAsSerializable() {
				var diagram = Diagram;
				IDictionary<DiagramItemFinderPath, IList<int>> indexMap = DiagramItemIndicesHelper.Store(Item);
				var serializer = diagram.Controller.CloneSerializer;
				var serializedItem = serializer.Serialize.Invoke(((BandDiagramItem)Item).YieldToArray());
				return () => {
					var clone = serializer.Deserialize(serializedItem, null).UnwrapException<UnknownItemKindException, IList<IDiagramItem>>().Single();
					DiagramItemIndicesHelper.Restore(clone, indexMap);
					return clone;
				};
			}
		}
	}
}
