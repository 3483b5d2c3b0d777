/*
 * Wraps a report chart control as a designer diagram item whose parts (annotations, legends,
 * series, titles, series template, legend and diagram) appear as child diagram items.
 * InitializeCore chains those sources into one list, builds the child models from it through the
 * lazily created factory, and binds them to the diagram's items. Clicks and hover points on the
 * diagram go through the chart's own hit testing by briefly subscribing to its selection and
 * hot-track events. Ctrl+wheel zooms the chart, and the mouse position drives the annotation and
 * 3D tooltips. A nested controller carries the child index maps through delete, undo and copy.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using DevExpress.Charts.Native;
using DevExpress.Diagram.Core;
using DevExpress.Diagram.Core.Native;
using DevExpress.Diagram.Core.Native.Serialization;
using DevExpress.Mvvm;
using DevExpress.Mvvm.Native;
using DevExpress.Mvvm.UI.Native;
using DevExpress.Xpf.Core.Native;
using DevExpress.Xpf.Diagram;
using DevExpress.Xpf.Editors.Helpers;
using DevExpress.XtraCharts;
using DevExpress.XtraCharts.Native;
using DevExpress.XtraReports.UI;
using DevExpress.Xpf.Reports.UserDesigner.ChartDesigner.Native;
using DevExpress.Xpf.Reports.UserDesigner.Localization;
using DevExpress.Xpf.Reports.UserDesigner.Native;
using Legend = DevExpress.XtraCharts.Legend;
using Chart = DevExpress.XtraReports.UI.XRChart;
using IInputElement = DevExpress.Diagram.Core.Native.IInputElement;
namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram {
	public class XRChartDiagramItem : XRDiagramLogicRootItem, IAnnotatedComponent, IMappedContainer {
		#region dependancy props
		/// <summary>
		/// Registered in the static constructor together with the accessor below; the accessor is
		/// what DoWithChartDesignerDialogService uses to reach the dialog service built from this
		/// template.
		/// </summary>
		public static readonly DependencyProperty ChartDesignerDialogServiceTemplateProperty;
		private static readonly Action<XRChartDiagramItem, Action<IDialogService>> chartDesignerDialogServiceAccessor;
		#endregion

		private XRChartElementModelFactory factory;

		/// <summary>
		/// The chained adapter list built in InitializeCore; it is also handed out as
		/// IMappedContainer.MappedList when it implements IMappedList.
		/// </summary>
		internal IList<ChartElement> InnerElements;

		public XRChartElementModelFactory Factory {
			get { return factory ?? (factory = new XRChartElementModelFactory(this)); }
		}

		public override ImageSource Icon {
			get {
				return ReportDesignerImageLoader.GetImageSource("ReportExplorer16x16/XRChart");
			}
		}

		public DataTemplate ChartDesignerDialogServiceTemplate {
			get { return (DataTemplate)GetValue(ChartDesignerDialogServiceTemplateProperty); }
			set { SetValue(ChartDesignerDialogServiceTemplateProperty, value); }
		}

		protected override void OnAttachItem() {
			base.OnAttachItem();
			// The designer opens on its own only for a control the report factory still marks as
			// new, and only if a dialog template exists. Unmarking first keeps a later re-attach
			// from opening it again. BeginInvoke defers the dialog to a later dispatcher pass
			// instead of opening it inside the attach call.
			if(Report.Factory.IsNew(XRObject) && ChartDesignerDialogServiceTemplate != null) {
				Report.Factory.UnmarkAsNew(XRObject);
				Dispatcher.BeginInvoke(new Action(RunDesigner));
			}
		}

		// Opens the chart designer on a copy of this chart (the item's "Run Designer..." command); OK puts the copy in its place, Cancel drops it.
		public void RunDesigner() {
			DoWithChartDesignerDialogService(dialog => {
				var viewModel = new ChartDesignerWindowViewModel(Report, this);
				if(dialog.ShowDialog(MessageButton.OKCancel, ReportDesignerLocalizer.GetString(ReportDesignerStringId.ChartDesigner_Dialog_Title), viewModel) == MessageResult.OK)
					viewModel.Apply.Do(x => x());
			});
		}
		ICommand runDesignerCommand;
		/// <summary>
		/// The command is enabled only while a dialog template is set, the same condition
		/// OnAttachItem checks.
		/// </summary>
		public ICommand RunDesignerCommand { get { return runDesignerCommand ?? (runDesignerCommand = DelegateCommandFactory.Create(RunDesigner, () => ChartDesignerDialogServiceTemplate != null)); } }

		internal XRSeriesCollection SeriesCollection { get; private set; }
		internal XRAnnotationCollection<DevExpress.XtraCharts.Native.Chart, AnnotationCollection> AnnotationCollection { get; private set; }
		internal ChartDiagramFreezer DiagramFreezer { get; private set; }

		protected override void InitializeCore() {
			base.InitializeCore();
			// Updates the chart's view controller and ends its loading before any element adapters
			// are built over the chart.
			XRObject.Chart.ViewController.Update();
			XRObject.Chart.ViewController.OnEndLoading();
			DiagramFreezer = new ChartDiagramFreezer(XRObject);
			// The Legend and series template slots refuse assignment by throwing
			// NotSupportedException, while the Diagram slot writes through to the freezer's
			// Diagram.
			IList<ChartElement> items = ListAdapter<ChartElement>.FromTwoLists(ListAdapter<Legend>.FromObject(() => XRObject.Legend, x => { throw new NotSupportedException(); }), ListAdapter<DevExpress.XtraCharts.Diagram>.FromObject(() => DiagramFreezer.Diagram, x => DiagramFreezer.Diagram = x));
			IList<SeriesBase> seriesTemplateList = ListAdapter<SeriesBase>.FromObject(() => XRObject.SeriesTemplate, _ => { throw new NotSupportedException(); });
			AnnotationCollection = new XRAnnotationCollection<DevExpress.XtraCharts.Native.Chart, AnnotationCollection>(XRObject.Annotations, AnnotationUpdater.UpdateAnnotations);
			// Each FromTwoLists call takes a new source as its first argument and the list built
			// so far as its second, so the last source added here, the annotations, is passed
			// outermost.
			items = ListAdapter<ChartElement>.FromTwoLists<SeriesBase, ChartElement>(seriesTemplateList, items);
			items = ListAdapter<ChartElement>.FromTwoLists(ListAdapter<ChartTitle>.FromObjectList(XRObject.Titles), items);
			// The series collection receives the freezer's Freeze and Unfreeze delegates, so
			// series changes can hold the chart diagram steady while they run.
			items = ListAdapter<ChartElement>.FromTwoLists(SeriesCollection = new XRSeriesCollection(XRObject, DiagramFreezer.Freeze, DiagramFreezer.Unfreeze), items);
			items = ListAdapter<ChartElement>.FromTwoLists(ListAdapter<Legend>.FromObjectList(XRObject.Legends), items);
			items = ListAdapter<ChartElement>.FromTwoLists(AnnotationCollection, items);
			InnerElements = items;
			Elements = XRObjectModelCollection<XRChartElementDiagramItem>.Create(
				items,
				Factory);
			IChartInteractionProvider chart = XRObject;
			// These handlers stay attached for the item's life and only force a redraw of the
			// render layer, so hover and selection marks on the chart appear at once.
			chart.ObjectHotTracked += OnChartObjectHotTrackedOrSelected;
			chart.ObjectSelected += OnChartObjectHotTrackedOrSelected;
			Palettes = new PaletteCollection(XRObject.PaletteRepository);
			IndicatorsPalettes = new PaletteCollection(XRObject.IndicatorsPaletteRepository);
			// New chart elements are marked as new in the factory before their model is fetched,
			// so the model can tell them apart from loaded ones.
			ItemFactory = x => { Factory.MarkAsNew(x); return Factory.GetModel(x); };
			BindDiagramItems(Elements, Items);
			// The diagram resolves clicks and hover through these callbacks instead of its own hit
			// testing.
			SelectItemAtCallback = SelectObjectAt;
			HighlightItemAtCallback = HighlightObjectAt;
		}

		void OnChartObjectHotTrackedOrSelected(object sender, HotTrackEventArgs e) {
			Report.Diagram.InvalidateRenderLayer();
		}

		public ObservableCollection<XRChartElementDiagramItem> Elements { get; private set; }
		[EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
		public PaletteCollection Palettes { get; private set; }
		[EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
		public PaletteCollection IndicatorsPalettes { get; private set; }

		#region IAnnotatedComponent

		AnnotationCollection IAnnotatedComponent.Annotations {
			get { return XRObject.Annotations; }
		}

		ILockableCollection IAnnotatedComponent.LockableCollection {
			get { return AnnotationCollection; }
		}
		#endregion

		protected override IEnumerable<PropertyDescriptor> GetEditableProperties() {
			IEnumerable<PropertyDescriptor> properties = base.GetEditableProperties()
				.Concat(ProxyPropertyDescriptor.Create((XRChartDiagramItem x) => x.Palettes, x => x).Yield())
				.Concat(ProxyPropertyDescriptor.Create((XRChartDiagramItem x) => x.IndicatorsPalettes, x => x).Yield());

			properties = properties.InjectProperty(
				EffectiveValuePropertyDescriptor<Chart>.Create(x => x.BackColor, chart=>chart.BackColor))
				.InjectProperty(
				EffectiveValuePropertyDescriptor<Chart>.Create(x => x.Padding, chart=>chart.Padding)).InjectProperty(
				XRDiagramItemProperties.SeriesDataMember)
				.InjectProperty(XRDiagramItemProperties.ChartDataSourceProperty);
			// The series template, diagram and legend rows are their own items, which expand into those items' properties.
			properties = properties.Select(x => x.Name == "SeriesTemplate" ? new ConvertablePropertyDescriptor(x, new UserDesigner.Native.PropertyConverters.ChartElementConverter<SeriesBase>())
				: x.Name == "Diagram" ? new ConvertablePropertyDescriptor(x, new UserDesigner.Native.PropertyConverters.ChartElementConverter<DevExpress.XtraCharts.Diagram>())
				: x.Name == "Legend" ? new ConvertablePropertyDescriptor(x, new UserDesigner.Native.PropertyConverters.ChartElementConverter<Legend>()) : x);

			return properties;
		}


		/// <summary>
		/// Selection at a point is found by listening to the chart's ObjectSelected event during
		/// one SelectObjectsAt call. Coordinates are truncated, e.g. (10.7, 20.2) becomes (10, 20).
		/// The finally block removes the temporary handler even if hit testing throws.
		/// </summary>
		DiagramItem SelectObjectAt(System.Windows.Point point) {
			IChartInteractionProvider chart = XRObject;

			ChartElement selectedObject = null;
			// Objects that are not ChartElement become null here, and the last event raised wins.
			HotTrackEventHandler handler = (sender, e) => selectedObject = e.Object as ChartElement;

			chart.ObjectSelected += handler;
			try {
				XRObject.Chart.SelectObjectsAt(new System.Drawing.Point((int)point.X, (int)point.Y));
			} finally {
				chart.ObjectSelected -= handler;
			}

			// When nothing was hit, or only the chart itself, the whole chart item is the result;
			// otherwise the factory supplies the child model.
			return !IsChartElement(selectedObject) ? (DiagramItem)this : Factory.GetModel(selectedObject);
		}

		Option<System.Windows.Input.Cursor> HighlightObjectAt(System.Windows.Point point) {
			IChartInteractionProvider chart = XRObject;
			object hotTrackedObject = null;
			HotTrackEventHandler handler = (object sender, HotTrackEventArgs e) => {
				hotTrackedObject = e.Object;
			};

			chart.ObjectHotTracked += handler;
			try {
				XRObject.Chart.HighlightObjectsAt(new System.Drawing.Point((int)point.X, (int)point.Y));
			} finally {
				chart.ObjectHotTracked -= handler;
			}

			// Empty means nothing inside the chart is under the point. Otherwise the result is an
			// option holding a null cursor.
			return !IsChartElement(hotTrackedObject) ? Option<System.Windows.Input.Cursor>.Empty : ((System.Windows.Input.Cursor)null).AsOption();
		}

		bool IsChartElement(object obj) {
			// The chart object counts as background, not as one of its own elements.
			return obj != null && obj != XRObject;
		}

		public void UpdateSelection() {
			// Each With step yields null if its input is null, so nothing is selected in the chart
			// when there is no diagram, no primary selection, the selection is not a chart element
			// item, or it belongs to another chart.
			ChartElement item = this.With(x => x.GetDiagram()).With(x => x.PrimarySelection)
				.With<DiagramItem, XRChartElementDiagramItem>(x => x as XRChartElementDiagramItem)
				.With(x => {
					if (x.Chart != this) return null;
					return x.XRObject;
				});
			item.Do(XRObject.Chart.SelectHitTestable);
		}
		

		/// <summary>
		/// Set in InitializeCore to mark an element as new and return its model.
		/// </summary>
		public Func<ChartElement, DiagramItem> ItemFactory { get; set; }



		#region ChartDesignerDialogServiceActionHandlers
		protected void DoWithChartDesignerDialogService(Action<IDialogService> action) {
			chartDesignerDialogServiceAccessor(this, action);
		}
		#endregion

		/// <summary>
		/// Builds the expression d =&gt; d.ChartDesignerDialogServiceTemplate so the registrator
		/// can create both the dependency property and the service accessor from it.
		/// </summary>
		static XRChartDiagramItem() {
			Type ownerType = typeof(XRChartDiagramItem);
			var ownerTypeRegistrator = DependencyPropertyRegistrator<XRChartDiagramItem>.New();
			ParameterExpression arg = System.Linq.Expressions.Expression.Parameter(ownerType, "d");
			ownerTypeRegistrator.RegisterServiceTemplateProperty(
				System.Linq.Expressions.Expression.Lambda<Func<XRChartDiagramItem, DataTemplate>>(System.Linq.Expressions.Expression.Property(arg, "ChartDesignerDialogServiceTemplate"), arg),
				out ChartDesignerDialogServiceTemplateProperty, out chartDesignerDialogServiceAccessor).OverrideDefaultStyleKey();

		}

		protected class XRChartDiagramItemController : XRDiagramLogicRootItem.XRDiagramLogicRootItemController {
			protected class ChartInputElement : LogicRootItemInputElement, IInputElement {
				readonly IDiagramControl diagram;
				public ChartInputElement(Func<DiagramItem> getItem, ItemInputElementKind kind, IDiagramControl diagram)
					: base(getItem, kind) {
					this.diagram = diagram;
				}

				/// <summary>
				/// The pressed state gets a cursor provider that recomputes hit info and the
				/// pointer cursor for each point, plus the chart item, so a drag can act on the
				/// chart.
				/// </summary>
				protected override InputState CreatePointerToolMousePressedState(IDiagramControl diagram, IMouseButtonArgs mouseArgs) {
					Func<System.Windows.Point, IMouseArgs, DiagramCursor> cursorProvider = (s, args) => new DiagramCursor(s, GetHitInfo(s), GetPointerToolCursor(diagram, s, args));
					return ChartMousePressedActiveInputState.Create(diagram, cursorProvider, mouseArgs, GetMouseUpHandler(mouseArgs), StartPointerDrag, Item);
				}

				protected XRChartDiagramItem Item {
					get { return (XRChartDiagramItem)base.Item; }
				}

				bool IInputElement.IsPrimaryButton(MouseButtonKind button) {
					// The middle button also counts as primary here, in addition to the buttons
					// DefaultInputElement accepts.
					return button == MouseButtonKind.Middle || DefaultInputElement.IsPrimaryButton(button);
				}
			}

			public XRChartDiagramItemController(XRChartDiagramItem item) : base(item) {
			}

			public XRChartDiagramItem Item {
				get {
					return (XRChartDiagramItem)base.Item;
				}
			}


			internal override bool CanDeleteCore() {
				return Item.CanDelete;
			}
			internal override bool CanCopyCore() {
				return Item.CanCopy;
			}

			protected internal override IInputElement CreateInputElement(ItemInputElementKind kind) {
				return new ChartInputElement(() => Item, kind, Diagram);

			}

			/// <summary>
			/// The first delegate stores the index map of the item's children as the step runs; the
			/// second finds the item again through the finder and reapplies that map when the step
			/// is reversed.
			/// </summary>
			internal override void BeforeDelete(DevExpress.Utils.ITransaction transaction) {
				base.BeforeDelete(transaction);
				DiagramItemFinder finder = Item.GetFinder();

				transaction.Execute(finder,
					x => {
						var indexMap = DiagramItemIndicesHelper.Store(x.FindItem());
						return new { ItemFinder = x, Map = indexMap };
					},
					x => {
						DiagramItemIndicesHelper.Restore(x.ItemFinder.FindItem(), x.Map);
						return x.ItemFinder;
					});
			}

			/// <summary>
			/// The item is serialized once, now. Each call of the returned function deserializes a
			/// fresh clone and restores the stored child indices on it. Single() requires exactly
			/// one item to come back.
			/// </summary>
			internal override Func<IDiagramItem> StoreAsSerializable() {
				var control = Diagram;
				IDictionary<DiagramItemFinderPath, IList<int>> indexMap = DiagramItemIndicesHelper.Store(Item);

				StringSerializer serializer = control.Controller.CloneSerializer;
				string element = serializer.Serialize(Item.YieldToArray());
				return () => {
					var clone = serializer.Deserialize(element, null).UnwrapException().Single();
					DiagramItemIndicesHelper.Restore(clone, indexMap);
					return clone;
				};
			}
		}

		public XRChartDiagramItem() {
			// A single tooltip instance is created here and only opened or closed by
			// UpdateToolTip.
			annotationToolTip = new ToolTip() { Content = ReportDesignerLocalizer.GetString(ReportDesignerStringId.ChartDesigner_AnnotationMove), Placement = PlacementMode.Mouse };
		}

		public Chart XRObject {
			get { return (Chart)base.XRObject; }
		}

		protected override void InitializeNewXRControl() {
			base.InitializeNewXRControl();
			// A newly dropped chart starts with one bar series so it has something to draw.
			XRObject.Series.Add(new Series("Series 1", ViewType.Bar));
		}

		ICollectionWithStorage IMappedContainer.Collection {
			get { return (ICollectionWithStorage)Elements; }
		}

		IMappedList IMappedContainer.MappedList {
			get { return InnerElements as IMappedList; }
		}

		private readonly ToolTip annotationToolTip;

		protected override void OnMouseWheel(MouseWheelEventArgs e) {
			// The wheel is marked handled only when Ctrl is held and the chart can zoom at the
			// pointer; otherwise the event stays unhandled for the base handling. The base method
			// runs in both cases.
			if((ModifierKeysHelper.GetKeyboardModifiers() & ModifierKeys.Control) != 0) {
				var point = new System.Drawing.Point((int)e.GetPosition(this).X, (int)e.GetPosition(this).Y);
				if(XRObject.Chart.CanZoom(point)) {
					OnChartMouseWheel(e);
					e.Handled = true;
				}
			}
			base.OnMouseWheel(e);
		}

		protected override void OnMouseMove(MouseEventArgs e) {
			UpdateToolTip(e.GetPosition(this));
			base.OnMouseMove(e);
		}

		protected override XRDiagramItemControllerBase CreateXRItemController() {
			return new XRChartDiagramItemController(this);
		}

		/// <summary>
		/// An annotation under the pointer opens the annotation tooltip unless Ctrl is held, which
		/// keeps that tooltip closed during Ctrl+wheel zooming. Otherwise a 3D diagram gets its own
		/// tooltip mode, any other diagram gets none, and the annotation tooltip is closed.
		/// </summary>
		void UpdateToolTip(Point p) {
			IAnnotationDragElement annotation = ChartNavigationHelper.GetFocusedAnnotationChartElementByPoint(p, XRObject.Chart);
			if(annotation != null && (ModifierKeysHelper.GetKeyboardModifiers() & ModifierKeys.Control) == 0) {
				ChartToolTipPropertiesExtensions.SetShowToolTips(this, ChartToolTip.Annotation);
				annotationToolTip.IsOpen = true;
				return;
			}
			if(XRObject.Chart.Diagram is Diagram3D) {
				ChartToolTipPropertiesExtensions.SetShowToolTips(this, ChartToolTip.Diagram3D);
			} else {
				ChartToolTipPropertiesExtensions.SetShowToolTips(this, ChartToolTip.None);
			}
			annotationToolTip.IsOpen = false;
		}

		void OnChartMouseWheel(MouseWheelEventArgs e) {
			// A zero delta or a running animation is ignored. Math.Sign turns any delta into one
			// step, e.g. 120 gives 1 and -240 gives -1, and the render layer is then invalidated
			// so the zoom shows.
			if(e.Delta == 0 || XRObject.Chart.AnimationInProgress) return;
			XRObject.Chart.Zoom(Math.Sign(e.Delta), ZoomingKind.MouseWheel, null);
			this.GetDiagram().InvalidateRenderLayer();
		}
	}
}
