// Plain stand-in for the framework's WPF diagram control (DevExpress.Xpf.Diagram), written from the library's calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using DevExpress.Diagram.Core;
using DevExpress.Diagram.Core.Native;
using DevExpress.Diagram.Core.InteractiveLayout;
using DevExpress.Utils;

namespace DevExpress.Xpf.Diagram {
    public class DiagramItem : Control, IDiagramItem, IDiagramItemBounds {
        public static readonly DependencyProperty CanSelectProperty = DependencyProperty.Register("CanSelect", typeof(bool), typeof(DiagramItem), new PropertyMetadata(true));
        public static readonly DependencyProperty CanMoveProperty = DependencyProperty.Register("CanMove", typeof(bool), typeof(DiagramItem), new PropertyMetadata(true));
        public static readonly DependencyProperty CanResizeProperty = DependencyProperty.Register("CanResize", typeof(bool), typeof(DiagramItem), new PropertyMetadata(true));
        public static readonly DependencyProperty CanRotateProperty = DependencyProperty.Register("CanRotate", typeof(bool), typeof(DiagramItem), new PropertyMetadata(true));
        public static readonly DependencyProperty CanCopyProperty = DependencyProperty.Register("CanCopy", typeof(bool), typeof(DiagramItem), new PropertyMetadata(true));
        public static readonly DependencyProperty CanDeleteProperty = DependencyProperty.Register("CanDelete", typeof(bool), typeof(DiagramItem), new PropertyMetadata(true));
        public static readonly DependencyProperty SelectionLayerProperty = DependencyProperty.Register("SelectionLayer", typeof(ISelectionLayer), typeof(DiagramItem), new PropertyMetadata(null));
        public static readonly DependencyProperty PositionProperty = DependencyProperty.Register("Position", typeof(Point), typeof(DiagramItem), new PropertyMetadata(default(Point)));
        public static readonly DependencyProperty AngleProperty = DependencyProperty.Register("Angle", typeof(double), typeof(DiagramItem), new PropertyMetadata(0d));
        public static readonly DependencyProperty TextAlignmentProperty = DependencyProperty.Register("TextAlignment", typeof(TextAlignment), typeof(DiagramItem), new PropertyMetadata(TextAlignment.Left));
        public static readonly DependencyProperty IsSelectedProperty = DependencyProperty.Register("IsSelected", typeof(bool), typeof(DiagramItem), new PropertyMetadata(false));
        public static readonly DependencyProperty WeightProperty = DependencyProperty.Register("Weight", typeof(double), typeof(DiagramItem), new PropertyMetadata(1d));
        public static readonly DependencyProperty TextDecorationsProperty = DependencyProperty.Register("TextDecorations", typeof(TextDecorationCollection), typeof(DiagramItem), new PropertyMetadata(null));
        DiagramItemController controller;
        public bool CanSelect { get { return (bool)GetValue(CanSelectProperty); } set { SetValue(CanSelectProperty, value); } }
        public bool CanMove { get { return (bool)GetValue(CanMoveProperty); } set { SetValue(CanMoveProperty, value); } }
        public bool CanResize { get { return (bool)GetValue(CanResizeProperty); } set { SetValue(CanResizeProperty, value); } }
        public bool CanRotate { get { return (bool)GetValue(CanRotateProperty); } set { SetValue(CanRotateProperty, value); } }
        public bool CanCopy { get { return (bool)GetValue(CanCopyProperty); } set { SetValue(CanCopyProperty, value); } }
        public bool CanDelete { get { return (bool)GetValue(CanDeleteProperty); } set { SetValue(CanDeleteProperty, value); } }
        public ISelectionLayer SelectionLayer { get { return (ISelectionLayer)GetValue(SelectionLayerProperty); } set { SetValue(SelectionLayerProperty, value); } }
        public Point Position { get { return (Point)GetValue(PositionProperty); } set { SetValue(PositionProperty, value); } }
        public double Weight { get { return (double)GetValue(WeightProperty); } set { SetValue(WeightProperty, value); } }
        public TextDecorationCollection TextDecorations { get { return (TextDecorationCollection)GetValue(TextDecorationsProperty); } set { SetValue(TextDecorationsProperty, value); } }
        public TextAlignment TextAlignment { get { return (TextAlignment)GetValue(TextAlignmentProperty); } set { SetValue(TextAlignmentProperty, value); } }
        public static readonly DependencyProperty AnchorsProperty = DependencyProperty.Register("Anchors", typeof(Sides), typeof(DiagramItem), new PropertyMetadata(Sides.Left | Sides.Top));
        public Sides Anchors { get { return (Sides)GetValue(AnchorsProperty); } set { SetValue(AnchorsProperty, value); } }
        public double Angle { get { return (double)GetValue(AngleProperty); } set { SetValue(AngleProperty, value); } }
        public bool IsSelected { get { return (bool)GetValue(IsSelectedProperty); } internal set { SetValue(IsSelectedProperty, value); } }
        DiagramItem owner;
        public DiagramItem Owner { get { return owner; } internal set { if(owner == value) return; owner = value; Controller.SetParent(value); if(value != null) value.NotifyLayoutChanged(); } }
        protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e) {
            base.OnPropertyChanged(e);
            if(e.Property != WidthProperty && e.Property != HeightProperty) return;
            NotifyLayoutChanged();
            if(owner != null) owner.NotifyLayoutChanged();
        }
        public Size Size { get { return new Size(Width, Height); } set { Width = value.Width; Height = value.Height; } }
        protected internal virtual IList<DiagramItem> NestedItems { get { return EmptyItems; } }
        static readonly IList<DiagramItem> EmptyItems = new DiagramItem[0];
        public DiagramItemController Controller { get { return controller ?? (controller = CreateController()); } }
        protected virtual DiagramItemController CreateController() { return new DefaultDiagramItemController(this); }
        public void NotifyLayoutChanged() { Controller.NotifyLayoutChanged(); }
        protected DiagramItemCollection CreateDiagramItemCollection() { return new DiagramItemCollection(this); }
        IDiagramItem IDiagramItem.Owner { get { return Owner; } }
        IList<IDiagramItem> IDiagramItem.NestedItems { get { return new ItemsView(NestedItems); } }
        IDiagramControl IDiagramItem.Diagram { get { return GetDiagramControl(); } }
        internal DiagramControl GetDiagramControl() {
            DiagramItem item = this;
            while(item.Owner != null) item = item.Owner;
            var root = item as DiagramRoot;
            return root != null ? root.diagramCore : null;
        }
        sealed class DefaultDiagramItemController : DiagramItemController { public DefaultDiagramItemController(IDiagramItem item) : base(item) { } }
        sealed class ItemsView : Collection<IDiagramItem> {
            readonly IList<DiagramItem> items;
            public ItemsView(IList<DiagramItem> items) : base(items.Cast<IDiagramItem>().ToList()) { this.items = items; }
            protected override void InsertItem(int index, IDiagramItem item) { base.InsertItem(index, item); items.Insert(index, (DiagramItem)item); }
            protected override void RemoveItem(int index) { base.RemoveItem(index); items.RemoveAt(index); }
            protected override void SetItem(int index, IDiagramItem item) { base.SetItem(index, item); items[index] = (DiagramItem)item; }
            protected override void ClearItems() { base.ClearItems(); items.Clear(); }
        }
    }
    public static class DiagramItemPropertyRegistratorExtensions {
        public static DevExpress.Mvvm.UI.Native.DependencyPropertyRegistrator<T> RegisterAttached<T, TProp>(this DevExpress.Mvvm.UI.Native.DependencyPropertyRegistrator<T> registrator, System.Linq.Expressions.Expression<Func<DiagramItem, TProp>> getMethod, out DependencyProperty propertyField, TProp defaultValue, Action<DiagramItem, DependencyPropertyChangedEventArgs> changedCallback = null) where T : class {
            return registrator.RegisterAttached<DiagramItem, TProp>(getMethod, out propertyField, defaultValue, changedCallback);
        }
    }
    public static class DiagramItemCollectionExtensions {
        public static void Subscribe<T>(this T item, Func<T, IEnumerable> getItems, Action<NotifyCollectionChangedEventArgs> onChanged) where T : DiagramItem {
            var items = getItems(item) as INotifyCollectionChanged;
            if(items != null) items.CollectionChanged += (s, e) => onChanged(e);
        }
    }
    public class DiagramMenu : DevExpress.Xpf.Bars.PopupMenu {
        public DiagramMenu(Func<IEnumerable<DevExpress.Xpf.Bars.IBarManagerControllerAction>> getActions) { foreach(var action in getActions()) Items.Add(action); }
    }
    public interface ISelectionLayer { }
    public static class DiagramInput {
        public static readonly DependencyProperty InputElementFactoryProperty = DependencyProperty.RegisterAttached("InputElementFactory", typeof(Func<DevExpress.Diagram.Core.Native.IInputElement>), typeof(DiagramInput), new PropertyMetadata(null));
        public static Func<DevExpress.Diagram.Core.Native.IInputElement> GetInputElementFactory(DependencyObject d) { return (Func<DevExpress.Diagram.Core.Native.IInputElement>)d.GetValue(InputElementFactoryProperty); }
        public static void SetInputElementFactory(DependencyObject d, Func<DevExpress.Diagram.Core.Native.IInputElement> value) { d.SetValue(InputElementFactoryProperty, value); }
    }
    public class EmptySelectionLayer : ISelectionLayer { public static readonly EmptySelectionLayer Instance = new EmptySelectionLayer(); }
    public class DiagramItemCollection : ObservableCollection<DiagramItem> {
        readonly DiagramItem owner;
        Panel host;
        public DiagramItemCollection(DiagramItem owner) { this.owner = owner; }
        public DiagramItem OwnerItem { get { return owner; } }
        public void SetHost(Panel host) {
            if(this.host != null) this.host.Children.Clear();
            this.host = host;
            if(host != null) foreach(var item in this) host.Children.Add(item);
        }
        protected override void InsertItem(int index, DiagramItem item) {
            if(host != null) host.Children.Add(item);
            item.Owner = owner;
            base.InsertItem(index, item);
        }
        protected override void RemoveItem(int index) {
            var item = this[index];
            base.RemoveItem(index);
            Detach(item);
        }
        protected override void SetItem(int index, DiagramItem item) {
            var old = this[index];
            item.Owner = owner;
            base.SetItem(index, item);
            Detach(old);
            if(host != null) host.Children.Add(item);
        }
        protected override void ClearItems() {
            var old = this.ToArray();
            base.ClearItems();
            foreach(var item in old) Detach(item);
        }
        void Detach(DiagramItem item) {
            if(host != null) host.Children.Remove(item);
            if(item.Owner == owner) item.Owner = null;
        }
    }
    public class DiagramContainerBase : DiagramItem, IDiagramContainerBase {
        readonly DiagramItemCollection items;
        public DiagramContainerBase() { items = CreateDiagramItemCollection(); }
        public DiagramItemCollection Items { get { return items; } }
        protected internal override IList<DiagramItem> NestedItems { get { return items; } }
        public AdjustBoundaryBehavior AdjustBoundsBehavior { get; set; }
        public bool IsSnapScope { get; set; }
    }
    public class DiagramRoot : DiagramContainerBase, IDiagramRoot {
        protected internal readonly DiagramControl diagramCore;
        public DiagramRoot(DiagramControl diagram) { diagramCore = diagram; }
        protected sealed override DiagramItemController CreateController() { return CreateRootController(); }
        protected virtual DiagramRootController CreateRootController() { return new DiagramRootController(this); }
    }
    public class DiagramSelectionChangedEventArgs : EventArgs { }
    public class DiagramControlWithRenderLayer : Control {
        public static readonly DependencyProperty LeftPaddingProperty = DependencyProperty.Register("LeftPadding", typeof(double), typeof(DiagramControlWithRenderLayer), new PropertyMetadata(0d));
        public static readonly DependencyProperty RightPaddingProperty = DependencyProperty.Register("RightPadding", typeof(double), typeof(DiagramControlWithRenderLayer), new PropertyMetadata(0d));
        readonly List<FrameworkElement> renderLayerElements = new List<FrameworkElement>();
        public double LeftPadding { get { return (double)GetValue(LeftPaddingProperty); } set { SetValue(LeftPaddingProperty, value); } }
        public double RightPadding { get { return (double)GetValue(RightPaddingProperty); } set { SetValue(RightPaddingProperty, value); } }
        public void BindRenderLayerRootAdornerElement(FrameworkElement element) { if(!renderLayerElements.Contains(element)) renderLayerElements.Add(element); }
        public void InvalidateRenderLayer() { InvalidateVisual(); foreach(var element in renderLayerElements) element.InvalidateVisual(); }
    }
    public class DiagramControl : DiagramControlWithRenderLayer, IDiagramControl {
        public static readonly DependencyProperty ZoomFactorProperty = DependencyProperty.Register("ZoomFactor", typeof(double), typeof(DiagramControl), new PropertyMetadata(1d));
        public static readonly DependencyProperty PageSizeProperty = DependencyProperty.Register("PageSize", typeof(Size), typeof(DiagramControl), new PropertyMetadata(new Size(800, 600)));
        public static readonly DependencyProperty MeasureUnitProperty = DependencyProperty.Register("MeasureUnit", typeof(MeasureUnit), typeof(DiagramControl), new PropertyMetadata(MeasureUnits.Pixels));
        public static readonly DependencyProperty ScrollMarginProperty = DependencyProperty.Register("ScrollMargin", typeof(ThicknessInfo), typeof(DiagramControl), new PropertyMetadata(default(ThicknessInfo)));
        public static readonly DependencyProperty SnapToGridProperty = DependencyProperty.Register("SnapToGrid", typeof(bool), typeof(DiagramControl), new PropertyMetadata(true));
        public static readonly DependencyProperty ActiveToolProperty = DependencyProperty.Register("ActiveTool", typeof(DiagramTool), typeof(DiagramControl), new PropertyMetadata(null, null, (d, value) => value ?? ((DiagramControl)d).DefaultTool));
        readonly UndoManager undoManager = new UndoManager();
        readonly List<IAdorner> adorners = new List<IAdorner>();
        DiagramRoot rootItem;
        DiagramCommands commands;
        readonly List<IDiagramItem> selectedItems = new List<IDiagramItem>();
        DiagramController controller;
        public double ZoomFactor { get { return (double)GetValue(ZoomFactorProperty); } set { SetValue(ZoomFactorProperty, value); } }
        // The tool a press on the surface uses; no tool set is the default one, a pointer tool that selects, moves and resizes.
        public DiagramTool ActiveTool { get { return (DiagramTool)GetValue(ActiveToolProperty); } set { SetValue(ActiveToolProperty, value); } }
        DiagramTool defaultTool;
        DiagramTool DefaultTool { get { return defaultTool ?? (defaultTool = CreateDefaultTool()); } }
        protected virtual DiagramTool CreateDefaultTool() { return new PointerTool(); }
        public Size PageSize { get { return (Size)GetValue(PageSizeProperty); } set { SetValue(PageSizeProperty, value); } }
        public MeasureUnit MeasureUnit { get { return (MeasureUnit)GetValue(MeasureUnitProperty); } set { SetValue(MeasureUnitProperty, value); } }
        public UndoManager UndoManager { get { return undoManager; } }
        public bool CanUndo { get { return undoManager.CanUndo; } }
        public bool CanRedo { get { return undoManager.CanRedo; } }
        public bool Immediate { get; set; }
        public DiagramController Controller { get { return controller ?? (controller = CreateController()); } }
        IDiagramController IDiagramControl.Controller { get { return Controller; } }
        public static readonly DependencyProperty GridSizeProperty = DependencyProperty.Register("GridSize", typeof(Size?), typeof(DiagramControl), new PropertyMetadata(null));
        public Size? GridSize { get { return (Size?)GetValue(GridSizeProperty); } set { SetValue(GridSizeProperty, value); } }
        public static readonly DependencyProperty SnapToItemsProperty = DependencyProperty.Register("SnapToItems", typeof(bool), typeof(DiagramControl), new PropertyMetadata(true));
        public bool SnapToItems { get { return (bool)GetValue(SnapToItemsProperty); } set { SetValue(SnapToItemsProperty, value); } }
        public void ExecuteWithSelectionRestore(Action<ITransaction> action, RestoreSelectionInfo restoreSelection = null, bool allowMerge = false, object description = null) { SelectionActions.ExecuteWithSelectionRestore(this, action, restoreSelection, allowMerge); }
        public void ExecuteWithDisabledLiveLayoutAndSelectionRestore(Action<ITransaction> action, RestoreSelectionInfo restoreSelection = null, bool allowMerge = false) { SelectionActions.ExecuteWithDisabledLiveLayoutAndSelectionRestore(this, action, restoreSelection, allowMerge); }
        public void ExecuteWithDisabledLiveLayoutAndBeginEndUpdateAndSelectionRestore(Action<ITransaction> action, RestoreSelectionInfo restoreSelection = null, bool allowMerge = false) { SelectionActions.ExecuteWithDisabledLiveLayoutAndBeginEndUpdateAndSelectionRestore(this, action, restoreSelection, allowMerge); }
        protected virtual DiagramController CreateController() { return new DiagramController(this); }
        public ThicknessInfo ScrollMargin { get { return (ThicknessInfo)GetValue(ScrollMarginProperty); } set { SetValue(ScrollMarginProperty, value); } }
        public bool SnapToGrid { get { return (bool)GetValue(SnapToGridProperty); } set { SetValue(SnapToGridProperty, value); } }
        public double MinDragDistance { get { return SystemParameters.MinimumHorizontalDragDistance; } }
        public DiagramRoot RootItem { get { return rootItem ?? (rootItem = CreateRootItem()); } }
        protected virtual DiagramRoot CreateRootItem() { return new DiagramRoot(this); }
        internal virtual IAdornerFactory CreateAdornerFactory() { return new AdornerFactory(this); }
        public DiagramCommands Commands { get { return commands ?? (commands = new DiagramCommands(this)); } }
        /// <summary>
        /// Returns null here, so a right click only selects and no menu opens unless a subclass
        /// gives actions; the library's control shows its own context menu with the usual item
        /// commands.
        /// </summary>
        protected internal virtual IEnumerable<DevExpress.Xpf.Bars.IBarManagerControllerAction> CreateContextMenu() { return null; }
        public IEnumerable<IAdorner> Adorners { get { return adorners; } }
        public IAdorner<T> CreateAdorner<T>(T element) where T : FrameworkElement { return AddAdorner(new ElementAdorner<T>(element, x => RemoveAdorner(x, element)), element); }
        public IAdorner<TModel> CreateAdornerEx<TElement, TModel>(TElement element) where TElement : FrameworkElement, TModel { return AddAdorner(new ElementAdorner<TElement, TModel>(element, x => RemoveAdorner(x, element)), element); }
        T AddAdorner<T>(T adorner, FrameworkElement element) where T : IAdorner {
            adorners.Add(adorner);
            if(adornerLayer != null) adornerLayer.Children.Add(element);
            return adorner;
        }
        bool RemoveAdorner(IAdorner adorner, FrameworkElement element) {
            if(adornerLayer != null) adornerLayer.Children.Remove(element);
            return adorners.Remove(adorner);
        }
        // The rulers above and left of the page: an adorner put on one is shown where the ruler places it.
        HorizontalRuler horizontalRuler;
        VerticalRuler verticalRuler;
        internal virtual HorizontalRuler CreateHorizontalRuler() { return new HorizontalRuler(this); }
        // How a property is set on several items at once (the property grid over a selection); none gives the default way.
        internal virtual IMultipleItemsActions CreateMultipleItemsActions(bool allowMerge) { return null; }
        internal virtual VerticalRuler CreateVerticalRuler() { return new VerticalRuler(this); }
        public IAdorner<T> CreateHRulerAdorner<T>(T element) where T : FrameworkElement { return CreateRulerAdorner(element, horizontalRuler ?? (horizontalRuler = CreateHorizontalRuler())); }
        public IAdorner<T> CreateVRulerAdorner<T>(T element) where T : FrameworkElement { return CreateRulerAdorner(element, verticalRuler ?? (verticalRuler = CreateVerticalRuler())); }
        IAdorner<T> CreateRulerAdorner<T>(T element, RulerBase ruler) where T : FrameworkElement {
            return AddAdorner(new ElementAdorner<T>(element, x => RemoveAdorner(x, element), bounds => ruler.GetBounds(new AdornerLayer.Adorner(element) { Bounds = bounds })), element);
        }
        IDiagramRoot IDiagramControl.RootItem { get { return RootItem; } }
        public ReadOnlyCollection<DiagramItem> SelectedItems { get { return selectedItems.OfType<DiagramItem>().ToList().AsReadOnly(); } }
        IEnumerable<IDiagramItem> IDiagramControl.SelectedItems { get { return selectedItems; } }
        public DiagramItem PrimarySelection { get { return selectedItems.OfType<DiagramItem>().FirstOrDefault(); } }
        IDiagramItem IDiagramControl.PrimarySelection { get { return selectedItems.FirstOrDefault(); } }
        SelectionModel<IDiagramItem> selectionModel;
        public SelectionModel<IDiagramItem> SelectionModel { get { return selectionModel ?? (selectionModel = CreateSelectionModel()); } }
        SelectionModel<IDiagramItem> CreateSelectionModel() {
            var items = selectedItems.ToArray();
            return new SelectionModel<IDiagramItem>(new PropertiesProvider<IDiagramItem, IDiagramItem>(items.FirstOrDefault(), items, new ComponentContext<IDiagramItem, IDiagramItem>(x => x)));
        }
        // The selection's tool properties: a new model each time the selection changes, which tells its bindings
        // when a transaction (a change, an undo, a redo) may have changed the values.
        static readonly DependencyPropertyKey SelectionToolsModelPropertyKey = DependencyProperty.RegisterReadOnly("SelectionToolsModel", typeof(SelectionToolsModel<IDiagramItem>), typeof(DiagramControl), new PropertyMetadata(null));
        public static readonly DependencyProperty SelectionToolsModelProperty = SelectionToolsModelPropertyKey.DependencyProperty;
        public SelectionToolsModel<IDiagramItem> SelectionToolsModel { get { return (SelectionToolsModel<IDiagramItem>)GetValue(SelectionToolsModelProperty); } }
        public event EventHandler<DiagramSelectionChangedEventArgs> SelectionChanged;
        public void SelectItems(IEnumerable<IDiagramItem> items, ModifySelectionMode mode = ModifySelectionMode.ReplaceSelection) {
            var list = items.ToList();
            switch(mode) {
                case ModifySelectionMode.ReplaceSelection: selectedItems.Clear(); selectedItems.AddRange(list); break;
                case ModifySelectionMode.AddToSelection: selectedItems.AddRange(list.Except(selectedItems).ToList()); break;
                case ModifySelectionMode.ExcludeFromSelection: selectedItems.RemoveAll(list.Contains); break;
                case ModifySelectionMode.InvertSelection: foreach(var x in list) { if(!selectedItems.Remove(x)) selectedItems.Add(x); } break;
            }
            selectionModel = null;
            SetValue(SelectionToolsModelPropertyKey, selectedItems.Count == 0 ? null : new SelectionToolsModel<IDiagramItem>(selectedItems, x => x.Controller.ToolProperties));
            foreach(var item in RootItemAndNested(RootItem)) item.IsSelected = selectedItems.Contains(item);
            UpdateAdorners();
            OnSelectionChanged(new DiagramSelectionChangedEventArgs());
        }
        static IEnumerable<DiagramItem> RootItemAndNested(DiagramItem item) { yield return item; foreach(var nested in item.NestedItems) foreach(var x in RootItemAndNested(nested)) yield return x; }
        protected virtual void OnSelectionChanged(DiagramSelectionChangedEventArgs e) { if(SelectionChanged != null) SelectionChanged(this, e); }
        /// <summary>
        /// Always returns Notcancelable and raises nothing in this stub, so no handler can stop a
        /// deletion; the library's control lets handlers of its ItemsDeleting event cancel it.
        /// </summary>
        public CancelEventResult RaiseDeletingItems(IEnumerable<IDiagramItem> items) { return CancelEventResult.Notcancelable; }
        // The clipboard: the copied items as the controller's serializer writes them; each read gives new items.
        static string clipboard;
        internal static bool HasClipboardData { get { return clipboard != null; } }
        /// <summary>
        /// The text stays in a static field of this process in this stub, shared by every diagram
        /// and lost when the process ends; the library's control puts copied items on the system
        /// clipboard.
        /// </summary>
        internal void CopyToClipboard(IList<IDiagramItem> items) { clipboard = Controller.CloneSerializer.Serialize(items); }
        public Either<Exception, IEnumerable<IDiagramItem>> GetObjects() {
            if(clipboard == null) return Either<Exception, IEnumerable<IDiagramItem>>.Right(new IDiagramItem[0]);
            try {
                return Either<Exception, IEnumerable<IDiagramItem>>.Right(DevExpress.Diagram.Core.Native.Serialization.EitherExtensions.UnwrapException(Controller.CloneSerializer.Deserialize(clipboard, new DevExpress.Diagram.Core.Native.Serialization.RootDeserializationContext())));
            } catch(Exception e) {
                return Either<Exception, IEnumerable<IDiagramItem>>.Left(e);
            }
        }
        public void SelectItem(IDiagramItem item, ModifySelectionMode mode = ModifySelectionMode.ReplaceSelection) { SelectItems(item == null ? new IDiagramItem[0] : new[] { item }, mode); }
        public void ClearSelection() { SelectItems(new IDiagramItem[0]); }

        // The template's adorner layer (a Canvas named PART_AdornerLayer over the page) shows each adorner at its
        // bounds: the items' own adorners (their controllers' CreateAdorners) over their items, the selection
        // adorner over the selected items.
        Canvas adornerLayer;
        readonly Dictionary<IDiagramItem, IAdorner[]> itemAdorners = new Dictionary<IDiagramItem, IAdorner[]>();
        IAdorner<ISelectionAdorner> selectionAdorner;
        Vector previewOffset;
        Sides previewSides;
        public override void OnApplyTemplate() {
            base.OnApplyTemplate();
            if(adornerLayer != null) adornerLayer.Children.Clear();
            adornerLayer = GetTemplateChild("PART_AdornerLayer") as Canvas;
            if(adornerLayer == null) return;
            foreach(var adorner in adorners.OfType<IElementAdorner>()) adornerLayer.Children.Add(adorner.Element);
            UpdateAdorners();
        }
        public DiagramControl() {
            CoerceValue(ActiveToolProperty);
            undoManager.StateChanged += (s, x) => { UpdateAdorners(); if(SelectionToolsModel != null) SelectionToolsModel.RaisePropertyChanged(System.Windows.Data.Binding.IndexerName); };
            LayoutUpdated += (s, x) => UpdateAdorners();
        }
        void UpdateAdorners() {
            if(adornerLayer == null) return;
            var items = RootItemAndNested(RootItem).ToList();
            foreach(var item in itemAdorners.Keys.Except(items).ToList()) {
                foreach(var adorner in itemAdorners[item]) adorner.Destroy();
                itemAdorners.Remove(item);
            }
            foreach(var item in items) {
                IAdorner[] list;
                if(!itemAdorners.TryGetValue(item, out list)) itemAdorners.Add(item, list = (item.Controller.CreateAdorners() ?? Enumerable.Empty<IAdorner>()).ToArray());
                var bounds = item.ActualDiagramBounds();
                foreach(var adorner in list) if(adorner.Bounds != bounds) adorner.Bounds = bounds;
            }
            var selected = selectedItems.OfType<DiagramItem>().Where(x => !(x.SelectionLayer is EmptySelectionLayer) && items.Contains(x)).ToList();
            if(selected.Count == 0) {
                if(selectionAdorner != null) selectionAdorner.Destroy();
                selectionAdorner = null;
                return;
            }
            if(selectionAdorner == null && (selectionAdorner = CreateAdornerFactory().CreateSelectionAdorner(new DefaultSelectionLayerHandler(), null)) == null) return;
            var rect = SelectionDragState.ResizeRect(MathHelper.GetContainingRect(selected.Select(x => x.ActualDiagramBounds())), previewSides, previewOffset);
            if(selectionAdorner.Bounds != rect) selectionAdorner.Bounds = rect;
            selectionAdorner.IsTopmost = true;
        }
        internal void PreviewSelectionChange(Vector offset, Sides sides) {
            previewOffset = offset;
            previewSides = sides;
            UpdateAdorners();
        }

        // Mouse input: a press goes to the input element of what is under the mouse (an element with an input
        // element factory, a handle of the selection adorner, an item or an item's adorner), or to the active
        // item tool; the state it gives handles the moves and the release. Ctrl+wheel zooms.
        InputState inputState;
        protected override void OnMouseDown(MouseButtonEventArgs e) {
            base.OnMouseDown(e);
            if(e.Handled || inputState != null) return;
            var args = new MouseArgs(this, e, e.ChangedButton);
            SetInputState(CreatePressedState(e.OriginalSource as DependencyObject, args));
            if(inputState == null) return;
            Focus();
            CaptureMouse();
            e.Handled = true;
        }
        protected override void OnMouseMove(MouseEventArgs e) {
            base.OnMouseMove(e);
            if(inputState == null) return;
            var result = inputState.OnMouseMove(new MouseArgs(this, e, null));
            SetInputState(result.State);
            if(result.AfterAction != null) result.AfterAction();
        }
        protected override void OnMouseUp(MouseButtonEventArgs e) {
            base.OnMouseUp(e);
            if(inputState == null) return;
            SetInputState(inputState.OnMouseUp(new MouseArgs(this, e, e.ChangedButton)));
            e.Handled = true;
        }
        // A right click selects the item under the mouse unless it is selected, then shows the selection's context menu.
        protected override void OnMouseRightButtonUp(MouseButtonEventArgs e) {
            base.OnMouseRightButtonUp(e);
            if(e.Handled || inputState != null) return;
            for(var element = e.OriginalSource as DependencyObject; element != null && !(element is SelectionAdorner); element = GetParent(element)) {
                var item = ItemOf(element);
                if(item == null || !item.CanSelect || item.GetDiagramControl() != this) continue;
                if(!item.IsSelected) SelectItem(item);
                break;
            }
            var actions = CreateContextMenu();
            if(actions == null) return;
            new DiagramMenu(() => actions) { Placement = System.Windows.Controls.Primitives.PlacementMode.MousePoint }.ShowPopup(this);
            e.Handled = true;
        }
        /// <summary>
        /// A wheel turn without Ctrl does nothing in this stub, while the library's control scrolls
        /// the diagram with it.
        /// </summary>
        protected override void OnMouseWheel(MouseWheelEventArgs e) {
            base.OnMouseWheel(e);
            if(e.Handled || (Keyboard.Modifiers & ModifierKeys.Control) == 0) return;
            ZoomFactor *= Controller.ModifyZoomFactor(e.Delta);
            e.Handled = true;
        }
        protected override void OnLostMouseCapture(MouseEventArgs e) {
            base.OnLostMouseCapture(e);
            if(inputState == null) return;
            inputState = null;
            PreviewSelectionChange(new Vector(), Sides.None);
        }
        void SetInputState(InputState state) {
            inputState = state is DefaultInputState ? null : state;
            if(inputState == null && IsMouseCaptured) ReleaseMouseCapture();
        }
        InputState CreatePressedState(DependencyObject source, MouseArgs args) {
            var tool = ActiveTool as ItemTool;
            Sides? handle = null;
            for(var element = source; element != null; element = GetParent(element)) {
                var factory = DiagramInput.GetInputElementFactory(element);
                var item = ItemOf(element);
                if(tool != null) {
                    if(item != null && item.GetDiagramControl() == this) return new ItemToolState(this, tool, args, item);
                    continue;
                }
                Sides sides;
                var tag = element is FrameworkElement ? ((FrameworkElement)element).Tag as string : null;
                if(handle == null && tag != null && Enum.TryParse(tag, out sides)) handle = sides;
                if(element is SelectionAdorner) {
                    var items = selectedItems.OfType<DiagramItem>().Where(x => x.Owner != null && x.CanResize && x.Controller.ActualCanResize).ToArray();
                    return handle == null ? PressItem(PrimarySelection, args) : items.Length == 0 ? null : new SelectionDragState(this, args.ChangedButton, args.Position, items, handle.Value);
                }
                if(factory != null) return Press(factory(), args);
                if(item != null && item.CanSelect && item.GetDiagramControl() == this) return PressItem(item, args);
            }
            return null;
        }
        InputState PressItem(DiagramItem item, MouseArgs args) {
            return item == null ? null : Press(item.Controller.CreateInputElement(ItemInputElementKind.Default) ?? new DiagramItemInputElement(() => item, ItemInputElementKind.Default), args);
        }
        InputState Press(DevExpress.Diagram.Core.Native.IInputElement element, MouseArgs args) {
            var itemElement = element as DiagramItemInputElement;
            return itemElement != null && element.IsPrimaryButton(args.ChangedButton) ? itemElement.CreatePressedState(this, args) : null;
        }
        // The item an element shows, or the item of the adorner the element is.
        DiagramItem ItemOf(DependencyObject element) {
            return element as DiagramItem ?? itemAdorners.Where(x => x.Value.OfType<IElementAdorner>().Any(a => a.Element == element)).Select(x => (DiagramItem)x.Key).FirstOrDefault();
        }
        static DependencyObject GetParent(DependencyObject element) {
            return element is Visual || element is System.Windows.Media.Media3D.Visual3D ? VisualTreeHelper.GetParent(element) : LogicalTreeHelper.GetParent(element);
        }
        // The innermost container at the diagram point that is none of the given items nor inside one of them.
        internal IDiagramItem FindItemAt(Point point, IEnumerable<IDiagramItem> except) {
            var excluded = new HashSet<IDiagramItem>(except.SelectMany(x => x.GetSelfAndChildren()));
            return RootItemAndNested(RootItem).Where(x => x is IDiagramContainerBase && !excluded.Contains(x) && x.ActualDiagramBounds().Contains(point)).LastOrDefault();
        }
        sealed class MouseArgs : IMouseButtonArgs {
            public MouseArgs(DiagramControl diagram, MouseEventArgs e, MouseButton? button) {
                var root = diagram.RootItem;
                Position = e.GetPosition(root) + (Vector)root.Position;
                Modifiers = Keyboard.Modifiers;
                ChangedButton = button == MouseButton.Right ? MouseButtonKind.Right : button == MouseButton.Middle ? MouseButtonKind.Middle : MouseButtonKind.Left;
            }
            public Point Position { get; private set; }
            public ModifierKeys Modifiers { get; private set; }
            public MouseButtonKind ChangedButton { get; private set; }
        }
        public class AdornerFactory : IAdornerFactory {
            readonly DiagramControl diagram;
            public AdornerFactory(DiagramControl diagram) { this.diagram = diagram; }
            protected DiagramControl Diagram { get { return diagram; } }
            internal virtual IAdorner<ISelectionAdorner> CreateSelectionAdorner(DefaultSelectionLayerHandler handler, double? multipleSelectionMargin) { return diagram.CreateAdornerEx<SelectionAdorner, ISelectionAdorner>(new SelectionAdorner(handler, multipleSelectionMargin)); }
            IAdorner<ISelectionAdorner> IAdornerFactory.CreateSelectionAdorner(DefaultSelectionLayerHandler handler, double? multipleSelectionMargin) { return CreateSelectionAdorner(handler, multipleSelectionMargin); }
        }
    }
    public class DiagramController : IDiagramController {
        public DiagramController(DiagramControl diagram) { Diagram = diagram; }
        public DiagramControl Diagram { get; private set; }
        public virtual void UpdateItemCustomStyle(IDiagramItem item) { }
        // The innermost container holding the target (the target itself when it is one), none of the items.
        public virtual IDiagramItem CoerceInsertTarget(IDiagramItem target, IEnumerable<IDiagramItem> items) {
            for(var item = target ?? Diagram.RootItem; item != null; item = item.Owner)
                if(item is IDiagramContainerBase && !items.Contains(item)) return item;
            return null;
        }
        public void DoCoercedInsertTargetAction(IDiagramItem target, IEnumerable<IDiagramItem> items, Action<IDiagramItem> action) { var owner = CoerceInsertTarget(target, items); if(owner != null) action(owner); }
        public IMultiModel CreateMultiModel(Type modelType, Type collectionModelType, bool allowMerge, IEnumerable<IDiagramItem> items, Func<DiagramItemController, IEnumerable<PropertyDescriptor>> getProperties) {
            return new SelectionToolsModel<IDiagramItem>(items, x => getProperties(x.Controller));
        }
        internal virtual double ModifyZoomFactor(int delta) { return delta > 0 ? 1.1 : delta < 0 ? 1 / 1.1 : 1; }
        /// <summary>
        /// This stub writes the items with XamlWriter and reads them back with XamlReader, and its
        /// reader never gives a Left value: text it cannot parse throws from XamlReader.Parse
        /// instead. The library's serializer uses its own diagram format.
        /// </summary>
        public virtual DevExpress.Diagram.Core.Native.Serialization.StringSerializer CloneSerializer {
            get {
                return new DevExpress.Diagram.Core.Native.Serialization.StringSerializer(
                    items => System.Windows.Markup.XamlWriter.Save(items.Cast<object>().ToArray()),
                    (text, context) => Either<DevExpress.Diagram.Core.Native.Serialization.UnknownItemKindException, IList<IDiagramItem>>.Right(((System.Collections.IEnumerable)System.Windows.Markup.XamlReader.Parse(text)).Cast<IDiagramItem>().ToList()));
            }
        }
    }
    interface IElementAdorner { FrameworkElement Element { get; } }
    // An adorner's element sits in the adorner layer (a Canvas) at the adorner's bounds, or where its ruler places them.
    public class ElementAdorner<TElement, TModel> : IAdorner<TModel>, IElementAdorner where TElement : FrameworkElement, TModel {
        readonly Func<IAdorner, bool> remove;
        readonly Func<Rect, Rect> place;
        Rect bounds = Rect.Empty;
        public ElementAdorner(TElement element, Func<IAdorner, bool> remove, Func<Rect, Rect> place = null) { Element = element; this.remove = remove; this.place = place; }
        public TElement Element { get; private set; }
        FrameworkElement IElementAdorner.Element { get { return Element; } }
        public TModel Model { get { return Element; } }
        public Rect Bounds {
            get { return bounds; }
            set {
                bounds = value;
                if(value.IsEmpty) return;
                if(place != null) value = place(value);
                Canvas.SetLeft(Element, value.X);
                Canvas.SetTop(Element, value.Y);
                Element.Width = value.Width;
                Element.Height = value.Height;
            }
        }
        public bool IsTopmost { get { return Panel.GetZIndex(Element) > 0; } set { Panel.SetZIndex(Element, value ? 1 : 0); } }
        public void Destroy() { remove(this); }
    }
    public sealed class ElementAdorner<T> : ElementAdorner<T, T> where T : FrameworkElement {
        public ElementAdorner(T element, Func<IAdorner, bool> remove, Func<Rect, Rect> place = null) : base(element, remove, place) { }
    }
    public static class AdornerExtensions {
        public static IAdorner MakeTopmostEx(this IAdorner adorner) { adorner.IsTopmost = true; return adorner; }
    }
    // The diagram's commands: each does its plain work on the selection, through the items' controllers and
    // undoable transactions, and can run only when that work applies.
    public class DiagramCommands {
        readonly DiagramControl diagram;
        readonly Dictionary<DiagramCommandBase, Action<object>> handlers = new Dictionary<DiagramCommandBase, Action<object>>();
        readonly Dictionary<DiagramCommandBase, Func<object, bool>> canExecute = new Dictionary<DiagramCommandBase, Func<object, bool>>();
        public DiagramCommands(DiagramControl diagram) {
            this.diagram = diagram;
            Register(DiagramCommandsBase.UndoCommand, _ => diagram.UndoManager.Undo(), _ => diagram.UndoManager.CanUndo);
            Register(DiagramCommandsBase.RedoCommand, _ => diagram.UndoManager.Redo(), _ => diagram.UndoManager.CanRedo);
            Register(DiagramCommandsBase.CancelCommand, _ => { if(diagram.ActiveTool != null) diagram.ActiveTool = null; else diagram.ClearSelection(); }, _ => true);
            Register(DiagramCommandsBase.DeleteCommand, _ => Delete(), _ => CanDelete());
            Register(DiagramCommandsBase.CopyCommand, _ => Copy(), _ => CanCopy());
            Register(DiagramCommandsBase.CutCommand, _ => { Copy(); Delete(); }, _ => CanCopy() && CanDelete());
            Register(DiagramCommandsBase.PasteCommand, _ => Paste(), _ => DiagramControl.HasClipboardData);
            Register(DiagramCommandsBase.SelectAllCommand, _ => diagram.SelectItems(Siblings()), _ => Siblings().Any());
            Register(DiagramCommandsBase.SelectNextItemCommand, _ => SelectSibling(1), _ => Siblings().Any());
            Register(DiagramCommandsBase.SelectPrevItemCommand, _ => SelectSibling(-1), _ => Siblings().Any());
            Register(DiagramCommandsBase.MoveSelectionCommand, x => MoveItems((Direction)x, true), _ => Movable().Any());
            Register(DiagramCommandsBase.MoveSelectionNoSnapCommand, x => MoveItems((Direction)x, false), _ => Movable().Any());
            Register(DiagramCommandsBase.FitToPageCommand, _ => FitToPage(), _ => diagram.PageSize.Width > 0 && diagram.PageSize.Height > 0);
            Register(DiagramCommandsBase.IncreaseFontSizeCommand, _ => ChangeFontSize(1), _ => FontSizeItems().Any());
            Register(DiagramCommandsBase.DecreaseFontSizeCommand, _ => ChangeFontSize(-1), _ => FontSizeItems().Any());
            RegisterToggle(DiagramCommandsBase.ToggleFontBoldCommand, "IsFontBold");
            RegisterToggle(DiagramCommandsBase.ToggleFontItalicCommand, "IsFontItalic");
            RegisterToggle(DiagramCommandsBase.ToggleFontUnderlineCommand, "IsFontUnderline");
            RegisterToggle(DiagramCommandsBase.ToggleFontStrikethroughCommand, "IsFontStrikethrough");
            RegisterAlignment(DiagramCommandsBase.SetHorizontalAlignmentCommand, p => p.PropertyType == typeof(TextAlignment));
            RegisterAlignment(DiagramCommandsBase.SetVerticalAlignmentCommand, p => p.PropertyType == typeof(VerticalAlignment) && p.Name == "VerticalContentAlignment");
            Register(DiagramCommandsBase.EditCommand, _ => EditText(), _ => TextItem() != null);
            Register(DiagramCommandsBase.BringToFrontCommand, _ => Reorder((index, count) => count - 1), _ => Reorderable().Any());
            Register(DiagramCommandsBase.BringForwardCommand, _ => Reorder((index, count) => Math.Min(index + 1, count - 1)), _ => Reorderable().Any());
            Register(DiagramCommandsBase.SendToBackCommand, _ => Reorder((index, count) => 0), _ => Reorderable().Any());
            Register(DiagramCommandsBase.SendBackwardCommand, _ => Reorder((index, count) => Math.Max(index - 1, 0)), _ => Reorderable().Any());
            Cancel = new Command(this, DiagramCommandsBase.CancelCommand);
            Undo = new Command(this, DiagramCommandsBase.UndoCommand);
            Redo = new Command(this, DiagramCommandsBase.RedoCommand);
            MoveSelection = new Command(this, DiagramCommandsBase.MoveSelectionCommand);
            MoveSelectionNoSnap = new Command(this, DiagramCommandsBase.MoveSelectionNoSnapCommand);
            diagram.UndoManager.StateChanged += (s, e) => RaiseCanExecuteChanged();
            diagram.SelectionChanged += (s, e) => RaiseCanExecuteChanged();
        }
        public System.Windows.Input.ICommand Cancel { get; private set; }
        public System.Windows.Input.ICommand Undo { get; private set; }
        public System.Windows.Input.ICommand Redo { get; private set; }
        public System.Windows.Input.ICommand MoveSelection { get; private set; }
        public System.Windows.Input.ICommand MoveSelectionNoSnap { get; private set; }
        public void Register(DiagramCommandBase command, Action<object> handler) { Register(command, handler, _ => true); }
        void Register(DiagramCommandBase command, Action<object> handler, Func<object, bool> canExecuteHandler) { handlers[command] = handler; canExecute[command] = canExecuteHandler; }
        readonly Dictionary<DiagramCommandBase, Command> found = new Dictionary<DiagramCommandBase, Command>();
        public DevExpress.Mvvm.IDelegateCommand FindCommand(DiagramCommandBase command) {
            Command result;
            if(!handlers.ContainsKey(command)) return null;
            if(!found.TryGetValue(command, out result)) found.Add(command, result = new Command(this, command));
            return result;
        }
        void RaiseCanExecuteChanged() {
            foreach(var command in found.Values.ToArray()) command.RaiseCanExecuteChanged();
            foreach(var command in new[] { Cancel, Undo, Redo, MoveSelection, MoveSelectionNoSnap }.OfType<Command>()) command.RaiseCanExecuteChanged();
        }
        public bool CanExecute(DiagramCommandBase command, object parameter = null) { Func<object, bool> can; return canExecute.TryGetValue(command, out can) && can(parameter); }
        public void Execute(DiagramCommandBase command, object parameter) { Action<object> handler; if(CanExecute(command, parameter) && handlers.TryGetValue(command, out handler)) handler(parameter); }

        IList<IDiagramItem> Selected(Func<DiagramItem, bool> condition) {
            return diagram.SelectedItems.Cast<IDiagramItem>().GetParentsOnly().Cast<DiagramItem>().Where(x => x.Owner != null && x != diagram.RootItem && condition(x)).Cast<IDiagramItem>().ToList();
        }
        bool CanDelete() { return diagram.SelectedItems.Count > 0 && Selected(x => x.CanDelete && x.Controller.CanDeleteCore()).Count == diagram.SelectedItems.Cast<IDiagramItem>().GetParentsOnly().Count(); }
        bool CanCopy() { return diagram.SelectedItems.Count > 0 && Selected(x => x.CanCopy && x.Controller.CanCopyCore()).Count == diagram.SelectedItems.Cast<IDiagramItem>().GetParentsOnly().Count(); }
        void Delete() {
            var items = Selected(x => true);
            diagram.ExecuteWithSelectionRestore(transaction => MoveHelper.DoMoveItems(diagram, transaction, items.Select(x => ItemMoveInfo.Delete(x)).ToArray()), RestoreSelectionInfo.RestoreSpecificItems());
        }
        void Copy() {
            diagram.CopyToClipboard(Selected(x => true));
            RaiseCanExecuteChanged();
        }
        void Paste() {
            diagram.GetObjects().IgnoreLeft(items => {
                var list = items.ToArray();
                if(list.Length == 0) return;
                diagram.Controller.DoCoercedInsertTargetAction(((IDiagramControl)diagram).GetInsertTargetByPrimarySelection(), list, owner =>
                    diagram.ExecuteWithSelectionRestore(transaction => MoveHelper.DoMoveItems(diagram, transaction, list.Select(x => ItemMoveInfo.Move(x, owner, new Rect_Angle(owner.GetDiagramRect(x.ActualBounds()), x.Angle))).ToArray()), RestoreSelectionInfo.RestoreSpecificItems(list)));
            });
        }
        // The selectable items beside the primary selection (the root's items when the root or nothing is selected).
        IList<IDiagramItem> Siblings() {
            var primary = diagram.PrimarySelection;
            var owner = primary == null || primary.Owner == null ? diagram.RootItem : primary.Owner;
            return owner.NestedItems.Where(x => x.CanSelect).Cast<IDiagramItem>().ToList();
        }
        void SelectSibling(int step) {
            var items = Siblings();
            int index = items.IndexOf(diagram.PrimarySelection);
            diagram.SelectItem(items[index < 0 ? 0 : (index + step + items.Count) % items.Count]);
        }
        IList<IDiagramItem> Movable() { return Selected(DiagramItemInputElement.CanMoveFreely); }
        void MoveItems(Direction direction, bool snap) {
            var grid = diagram.GridSize;
            double step = snap && diagram.SnapToGrid && grid.HasValue ? (direction == Direction.Left || direction == Direction.Right ? grid.Value.Width : grid.Value.Height) : 1;
            var offset = direction == Direction.Left ? new Vector(-step, 0) : direction == Direction.Right ? new Vector(step, 0) : direction == Direction.Up ? new Vector(0, -step) : new Vector(0, step);
            var items = Movable();
            diagram.ExecuteWithSelectionRestore(transaction => MoveHelper.DoMoveItems(diagram, transaction, items.Select(x => ItemMoveInfo.Move(x, x.Owner, new Rect_Angle(Rect.Offset(x.ActualDiagramBounds(), offset), x.Angle))).ToArray()));
        }
        void FitToPage() {
            if(diagram.ActualWidth > 0 && diagram.ActualHeight > 0)
                diagram.ZoomFactor = Math.Min(diagram.ActualWidth / diagram.PageSize.Width, diagram.ActualHeight / diagram.PageSize.Height);
        }
        IList<Tuple<IDiagramItem, PropertyDescriptor>> FontSizeItems() {
            return diagram.SelectedItems.Select(x => Tuple.Create((IDiagramItem)x, x.Controller.GetEditablePropertiesCore().FirstOrDefault(p => p.Name == "FontSize" && p.PropertyType == typeof(double)))).Where(x => x.Item2 != null).ToList();
        }
        void ChangeFontSize(double step) {
            var items = FontSizeItems();
            diagram.ExecuteWithSelectionRestore(transaction => { foreach(var x in items) transaction.SetItemProperty(x.Item1, Math.Max(1, (double)x.Item2.GetValue(x.Item1) + step), x.Item2); });
        }
        // A toggle flips the font trait of the selected items that have font traits.
        void RegisterToggle(DiagramCommandBase command, string traitName) {
            var property = ProxyPropertyDescriptor.Create<IDiagramItem>(TypeDescriptor.GetProperties(typeof(FontTraits))[traitName], x => x.Controller.GetFontTraits());
            Func<IList<IDiagramItem>> items = () => diagram.SelectedItems.Where(x => x.Controller.GetFontTraits() != null).Cast<IDiagramItem>().ToList();
            Register(command, _ => { var list = items(); diagram.ExecuteWithSelectionRestore(transaction => { foreach(var x in list) transaction.SetItemProperty(x, !(bool)property.GetValue(x), property); }); }, _ => items().Any());
        }
        // An alignment command sets the given alignment on the selected items that have that alignment property.
        void RegisterAlignment(DiagramCommandBase command, Func<PropertyDescriptor, bool> isAlignment) {
            Func<IList<Tuple<IDiagramItem, PropertyDescriptor>>> items = () => diagram.SelectedItems.Select(x => Tuple.Create((IDiagramItem)x, x.Controller.GetEditablePropertiesCore().FirstOrDefault(isAlignment))).Where(x => x.Item2 != null).ToList();
            Register(command, value => { var list = items(); diagram.ExecuteWithSelectionRestore(transaction => { foreach(var x in list) transaction.SetItemProperty(x.Item1, value is string ? Enum.Parse(x.Item2.PropertyType, (string)value) : value, x.Item2); }); }, value => value != null && items().Any());
        }
        // The item whose text F2 edits: the only selected item, when its controller gives a text property.
        DiagramItem TextItem() {
            var item = diagram.PrimarySelection;
            return diagram.SelectedItems.Count == 1 && item != null && item.Controller.GetTextProperty() != null ? item : null;
        }
        // In-place editing: a text box over the item; Enter or leaving the box sets the text in one undoable step,
        // Escape drops the change, Shift+Enter starts a new line; the keys typed there go to the box alone.
        void EditText() {
            var item = TextItem();
            var property = item.Controller.GetTextProperty();
            var box = new TextBox { Text = (string)property.GetValue(item) ?? string.Empty, AcceptsReturn = true, FontFamily = item.FontFamily, FontSize = item.FontSize };
            var adorner = diagram.CreateAdorner(box);
            adorner.Bounds = item.ActualDiagramBounds();
            adorner.IsTopmost = true;
            bool closed = false;
            Action<bool> close = commit => {
                if(closed) return;
                closed = true;
                adorner.Destroy();
                if(commit && box.Text != ((string)property.GetValue(item) ?? string.Empty))
                    diagram.ExecuteWithSelectionRestore(transaction => transaction.SetItemProperty(item, box.Text, property));
            };
            box.PreviewKeyDown += (s, e) => {
                if(e.Key != Key.Escape && (e.Key != Key.Enter || (Keyboard.Modifiers & ModifierKeys.Shift) != 0)) return;
                e.Handled = true;
                close(e.Key == Key.Enter);
                diagram.Focus();
            };
            box.KeyDown += (s, e) => e.Handled = true;
            box.LostKeyboardFocus += (s, e) => close(true);
            box.Loaded += (s, e) => { box.Focus(); box.SelectAll(); };
        }
        IList<IDiagramItem> Reorderable() { return Selected(x => true); }
        void Reorder(Func<int, int, int> getIndex) {
            var items = Reorderable();
            diagram.ExecuteWithSelectionRestore(transaction => {
                foreach(var item in items) {
                    var owner = item.Owner;
                    int index = getIndex(owner.NestedItems.IndexOf(item), owner.NestedItems.Count);
                    if(index == owner.NestedItems.IndexOf(item)) continue;
                    AddRemoveDiagramItemActions.RemoveItem(transaction, item);
                    AddRemoveDiagramItemActions.AddItem(transaction, item, owner, index);
                }
            });
        }
        sealed class Command : DevExpress.Mvvm.IDelegateCommand {
            readonly DiagramCommands owner; readonly DiagramCommandBase command;
            public Command(DiagramCommands owner, DiagramCommandBase command) { this.owner = owner; this.command = command; }
            public event EventHandler CanExecuteChanged;
            public void RaiseCanExecuteChanged() { if(CanExecuteChanged != null) CanExecuteChanged(this, EventArgs.Empty); }
            public bool CanExecute(object parameter) { return owner.CanExecute(command, parameter); }
            public void Execute(object parameter) { owner.Execute(command, parameter); }
        }
    }
    public class AdornerLayer {
        public static readonly DependencyProperty ForceBoundsRoundingProperty = DependencyProperty.RegisterAttached("ForceBoundsRounding", typeof(bool), typeof(AdornerLayer), new PropertyMetadata(false));
        public static readonly DependencyProperty AdornerMarginProperty = DependencyProperty.RegisterAttached("AdornerMargin", typeof(Thickness), typeof(AdornerLayer), new PropertyMetadata(default(Thickness)));
        public static bool GetForceBoundsRounding(DependencyObject d) { return (bool)d.GetValue(ForceBoundsRoundingProperty); }
        public static void SetForceBoundsRounding(DependencyObject d, bool value) { d.SetValue(ForceBoundsRoundingProperty, value); }
        public static Thickness GetAdornerMargin(DependencyObject d) { return (Thickness)d.GetValue(AdornerMarginProperty); }
        public static void SetAdornerMargin(DependencyObject d, Thickness value) { d.SetValue(AdornerMarginProperty, value); }
        public class Adorner {
            public Adorner(FrameworkElement adornerElement) { AdornerElement = adornerElement; }
            public FrameworkElement AdornerElement { get; private set; }
            public Rect Bounds { get; set; }
        }
    }
    public class SelectionAdorner : Control, ISelectionAdorner {
        public SelectionAdorner(DefaultSelectionLayerHandler selectionHandler, double? multipleSelectionMargin) { SelectionHandler = selectionHandler; MultipleSelectionMargin = multipleSelectionMargin; }
        public DefaultSelectionLayerHandler SelectionHandler { get; private set; }
        public double? MultipleSelectionMargin { get; private set; }
    }
    public abstract class RulerScaleBase : Control {
        protected RulerScaleBase(Orientation orientation, DiagramControl diagram) { Orientation = orientation; Diagram = diagram; }
        public Orientation Orientation { get; private set; }
        protected DiagramControl Diagram { get; private set; }
        internal virtual double GetNearPadding() { return 0; }
        protected void UpdatePadding() { InvalidateVisual(); }
    }
    public abstract class RulerBase {
        protected readonly DiagramControl diagram;
        protected RulerBase(DiagramControl diagram) { this.diagram = diagram; }
        protected Rect GetBoundsDefault(AdornerLayer.Adorner adorner) { return adorner.Bounds; }
        internal virtual Rect GetBounds(AdornerLayer.Adorner adorner) { return GetBoundsDefault(adorner); }
    }
    public class HorizontalRuler : RulerBase { public HorizontalRuler(DiagramControl diagram) : base(diagram) { } }
    public class VerticalRuler : RulerBase { public VerticalRuler(DiagramControl diagram) : base(diagram) { } }
    public class Control<T> : Control where T : Control<T> {
        static Control() { DefaultStyleKeyProperty.OverrideMetadata(typeof(T), new FrameworkPropertyMetadata(typeof(T))); }
    }
}
namespace DevExpress.Xpf.Diagram.Native {
    public static class PlatformConversions {
        public static FontWeight ToCoreFontWeight(this FontWeight value) { return value; }
        public static FontWeight ToPlatformFontWeight(this FontWeight value) { return value; }
        public static FontStyle ToCoreFontStyle(this FontStyle value) { return value; }
        public static FontStyle ToPlatformFontStyle(this FontStyle value) { return value; }
        public static TextDecorationCollection ToCoreTextDecoration(this TextDecorationCollection value) { return value; }
        public static TextDecorationCollection ToPlatformTextDecoration(this TextDecorationCollection value) { return value; }
    }
    public class LayersHost : Control, ILayersHost {
        public IDiagramControl Diagram { get; set; }
        LayersHostController controller;
        public LayersHostController Controller { get { return controller ?? (controller = CreateController()); } }
        protected virtual LayersHostController CreateController() { return new LayersHostController(this); }
    }
    public class LayersHostController {
        public LayersHostController(ILayersHost layersHost) { LayersHost = layersHost; }
        public ILayersHost LayersHost { get; private set; }
        protected DiagramControl Diagram { get { return (DiagramControl)LayersHost.Diagram; } }
        protected virtual double ViewportScale { get { return 1d; } }
        protected virtual ThicknessInfo GetScrollMargin() { return default(ThicknessInfo); }
        protected virtual Point GetDisplayOffset() { return default(Point); }
    }
}
namespace DevExpress.Xpf.Diagram.Localization { class _Ns { } }
namespace DevExpress.Xpf.Diagram.DataAccess.Native.Base { class _Ns { } }
