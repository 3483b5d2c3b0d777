/*
 * Shows a pivot grid whose fields can be hovered and clicked one by one. Each time the grid's
 * panel brick is created, the position of every field brick is copied into that field's item.
 * Hover and click callbacks then test mouse points against those positions, set the hot or
 * selected flags, and redraw the render layer. The next brick build reads the flags and marks the
 * matching bricks. A second class applies property set and reset across many selected items,
 * through a custom attribute action or a diagram transaction.
 */
using DevExpress.Mvvm.Native;
using DevExpress.Mvvm.UI.Native;
using DevExpress.XtraPivotGrid;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.Design;
using DevExpress.XtraReports.UI;
using DevExpress.XtraReports.UI.PivotGrid;
using DevExpress.Xpf.Diagram;
using DevExpress.Xpf.Reports.UserDesigner.Native;
using DevExpress.Xpf.Reports.UserDesigner.Localization;
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using DevExpress.Diagram.Core.Native;
using System.Linq;

namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram {
    public class XRPivotGridDiagramItem : XRDiagramLogicRootItem {
        public override ImageSource Icon { get { return ReportDesignerImageLoader.GetImageSource("ReportExplorer16x16/XRPivotGrid"); } }
        /// <summary>
        /// The brick handler keeps each field's Rect current, so the hit-test callbacks below
        /// always test the last rendered layout.
        /// </summary>
        protected override void InitializeCore() {
            base.InitializeCore();
            XRObject.BrickCreated += (s, e) => UpdateDrawInfos(e.Brick as PanelBrick);
            // One item is made for each field in XRObject.Fields through the report factory, and
            // the items are then bound to Items so they show as children.
            Components = XRObjectModelCollection<XRPivotGridFieldDiagramItem>.Create(
                ListAdapter<XRPivotGridField>.FromObjectList(XRObject.Fields),
                Report.Factory);
            XRObjectDiagramItem.BindDiagramItems(Components, Items, true);
            HighlightItemAtCallback = HighlightObjectAt;
            SelectItemAtCallback = SelectObjectAt;
            // Clears the hot flag on every field when the pointer leaves, so no field stays
            // highlighted.
            this.MouseLeave += (s, e) => DoWithPivotGridFieldsAndInvalidate(x => x.IsFieldHot = false);
        }
        public ObservableCollection<XRPivotGridFieldDiagramItem> Components { get; private set; }
        ICommand runDesignerCommand;
        /// <summary>
        /// The context menu's Run Designer: opens the pivot grid designer for this grid in a window of its own.
        /// The grid is selected first, since the designer edits the report's selected item; closing the window
        /// writes the edits back.
        /// </summary>
        public ICommand RunDesignerCommand { get { return runDesignerCommand ?? (runDesignerCommand = new DevExpress.Mvvm.DelegateCommand(RunDesigner)); } }
        void RunDesigner() {
            GetDiagram().SelectItem(this);
            new Window {
                Title = ReportDesignerLocalizer.GetString(ReportDesignerStringId.PivotGrid_Designer_Title),
                Content = new PivotGridDesigner.PivotGridDesigner { ReportModel = Report },
                Owner = Window.GetWindow(this),
                WindowStartupLocation = WindowStartupLocation.CenterOwner,
                Width = 800,
                Height = 600
            }.ShowDialog();
        }
        public DevExpress.XtraPivotGrid.PivotArea Area { get; set; }
        public new XRPivotGrid XRObject { get { return (XRPivotGrid)base.XRObject; } }
        /// <summary>
        /// Only a field equal to the diagram's primary selection is flagged. If the primary
        /// selection is not a field, such as the grid itself, every flag is cleared.
        /// </summary>
        public void UpdateSelection() {
            var selectedPivotGridField = XRDiagramItemBase.GetDiagram(this).PrimarySelection as XRPivotGridFieldDiagramItem;
            DoWithPivotGridFieldsAndInvalidate(x => x.IsFieldSelected = selectedPivotGridField != null && x == selectedPivotGridField);
        }
        /// <summary>
        /// A null brick, which includes one that is not a PanelBrick, returns at once. Nested
        /// bricks that are not DesignPivotBrick, or whose Value is not a Component, are skipped.
        /// </summary>
        private void UpdateDrawInfos(PanelBrick brick) {
            if (brick == null) return;
            foreach (Brick nestedBrick in brick.Bricks) {
                DesignPivotBrick designBrick = nestedBrick as DesignPivotBrick;
                if (designBrick != null && designBrick.Value is Component) {
                    System.Drawing.RectangleF rect = nestedBrick.Rect;
                    XRPivotGridFieldDiagramItem model = (XRPivotGridFieldDiagramItem)Report.Factory.GetModel((PivotGridFieldBase)designBrick.Value);
                    model.Rect = rect;
                    // The flags are applied as brick marks here, so a change only shows after the
                    // brick is built again.
                    if (model.IsFieldSelected)
                        designBrick.MarkAsSelected();
                    if (model.IsFieldHot)
                        designBrick.MarkAsHot();
                }
            }
        }
        static XRPivotGridDiagramItem() {
            DependencyPropertyRegistrator<XRPivotGridDiagramItem>.New()
                .OverrideDefaultStyleKey();
        }
        /// <summary>
        /// Each field's Rect is in document units and is converted to pixels first. For example, a
        /// pixel rect at (10,10) sized 50×20 makes a point at (30,15) hot. Returning an empty
        /// option leaves the cursor unchanged.
        /// </summary>
        private Option<Cursor> HighlightObjectAt(Point point) {
            DoWithPivotGridFieldsAndInvalidate(x => x.IsFieldHot = DevExpress.XtraPrinting.GraphicsUnitConverter.DocToPixel(x.Rect).Contains((float)point.X, (float)point.Y));
            return Option<Cursor>.Empty;
        }
        /// <summary>
        /// Every field is tested, so overlapping fields are all flagged as selected, but the last
        /// match in Components is the one returned. When nothing matches, the grid's own model is
        /// returned, so the click selects the whole grid.
        /// </summary>
        private DiagramItem SelectObjectAt(Point point) {
            XRPivotGridFieldDiagramItem foundItem = null;
            foreach (var item in Components) {
                if (DevExpress.XtraPrinting.GraphicsUnitConverter.DocToPixel(item.Rect).Contains((float)point.X, (float)point.Y)) {
                    item.IsFieldSelected = true;
                    foundItem = item;
                }
                else
                    item.IsFieldSelected = false;
            }
            return foundItem ?? Report.Factory.GetModel(XRObject);
        }
        /// <summary>
        /// Redraws through the diagram of the first field. With no fields, FirstOrDefault gives
        /// null and the chain skips the redraw.
        /// </summary>
        void DoWithPivotGridFieldsAndInvalidate(Action<XRPivotGridFieldDiagramItem> action) {
            foreach (var item in Components)
                action(item);
            Components.FirstOrDefault()
                .With(x => XRDiagramItemBase.GetDiagram(x))
                .Do(x => x.InvalidateRenderLayer());
        }
        /// <summary>
        /// Adds Area to the grid's editable properties, so it can be shown and edited alongside the
        /// base ones.
        /// </summary>
        protected override System.Collections.Generic.IEnumerable<PropertyDescriptor> GetEditableProperties() {
            return base.GetEditableProperties().InjectProperty(this, (XRPivotGridDiagramItem x) => x.Area);
        }
    }
    /// <summary>
    /// Every operation uses the stored diagram and allowMerge flag. A property that carries a
    /// CustomActionAttribute hands the whole operation to that attribute instead.
    /// </summary>
    internal sealed class XRDiagramMultipleItemsActions : IMultipleItemsActions {
        readonly XRDiagramControl diagram;
        readonly bool allowMerge;
        public XRDiagramMultipleItemsActions(XRDiagramControl diagram, bool allowMerge) {
            this.diagram = diagram;
            this.allowMerge = allowMerge;
        }
        void IMultipleItemsActions.ExecuteTransactionAction(DevExpress.Utils.ITransaction rootTransaction, Action<DevExpress.Utils.ITransaction> transactionAction) {
            SelectionActions.ExecuteInTransaction(diagram, rootTransaction, allowMerge, transactionAction);
        }
        /// <summary>
        /// Only the first CustomActionAttribute is used. Without one, the values are applied to the
        /// items inside a single transaction, so the change is made as one step.
        /// </summary>
        void IMultipleItemsActions.SetPropertyValues<TRoot, T>(DevExpress.Utils.ITransaction rootTransaction, System.Collections.Generic.IEnumerable<TRoot> items, PropertyDescriptor property, System.Collections.Generic.IEnumerable<object> values, Func<TRoot, IItemFinder<TRoot>> getRootFinder, Func<TRoot, T> getComponent) {
            var customAction = property.Attributes.OfType<CustomActionAttribute>().FirstOrDefault();
            if (customAction != null) customAction.SetPropertyValues<TRoot, T>(diagram, rootTransaction, allowMerge, items, property, values, getRootFinder, getComponent);
            else SelectionActions.ExecuteInTransaction(diagram, rootTransaction, allowMerge, (transaction) => PropertyActions.SetMultipleItemsPropertyValues(transaction, items, property, values, getRootFinder, getComponent, null));
        }
        /// <summary>
        /// Works the same way as SetPropertyValues, but resets the property on every component
        /// instead of assigning values.
        /// </summary>
        void IMultipleItemsActions.ResetPropertyValues<TRoot, T>(DevExpress.Utils.ITransaction rootTransaction, System.Collections.Generic.IEnumerable<TRoot> components, PropertyDescriptor property, Func<TRoot, IItemFinder<TRoot>> getFinder, Func<TRoot, T> getComponent) {
            var customAction = property.Attributes.OfType<CustomActionAttribute>().FirstOrDefault();
            if (customAction != null) customAction.ResetPropertyValues<TRoot, T>(diagram, rootTransaction, allowMerge, components, property, getFinder, getComponent); 
            else SelectionActions.ExecuteInTransaction(diagram, rootTransaction, allowMerge, (transaction) => PropertyActions.ResetMultipleItemsPropertyValues(transaction, components, property, getFinder, getComponent));
        }
    }
}
