/*
 * Converts between a table cell's CellWidthF and its Weight, which is its share of the row, using
 * the table's width. Editing CellWidthF recomputes Weight and then either resizes the table or
 * adjusts the next cell. Each controller layout pass recomputes CellWidthF from Weight. A shared
 * Locker keeps these two directions from triggering each other. Weight reaches the underlying
 * XRTableCell only through a one-way binding set up during initialization.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using DevExpress.Diagram.Core;
using DevExpress.Diagram.Core.InteractiveLayout;
using DevExpress.Diagram.Core.Native;
using DevExpress.Mvvm;
using DevExpress.Mvvm.Native;
using DevExpress.Mvvm.UI.Native;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Diagram;
using DevExpress.Xpf.Reports.UserDesigner.Native;
using DevExpress.XtraReports.UI;

namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram {
    public class XRTableCellDiagramItem : XRControlDiagramContainer {
        public static readonly DependencyProperty CellWidthFProperty;
        public float CellWidthF { get { return (float)GetValue(CellWidthFProperty); } set { SetValue(CellWidthFProperty, value); } }
        /// <summary>
        /// Held while either conversion runs, so that UpdateCellWidthF setting CellWidthF does not
        /// re-enter OnCellWidthFChanged.
        /// </summary>
        readonly Locker updateCellWidthFLocker = new Locker();
        public XRTableCellDiagramItem()
            : base(true) {
        }
        static XRTableCellDiagramItem() {
            var dependencyPropertyRegistrator = DependencyPropertyRegistrator<XRTableCellDiagramItem>.New();
            // Registers CellWidthF with a default of 0 and a change callback.
            dependencyPropertyRegistrator.Register(d => d.CellWidthF, out CellWidthFProperty, 0f, (XRTableCellDiagramItem d, float o, float e) => { d.OnCellWidthFChanged(o, e); }).OverrideMetadata(DiagramItem.CanMoveProperty, false).OverrideMetadata(DiagramItem.CanCopyProperty, false).OverrideDefaultStyleKey();
        }
        protected override IEnumerable<PropertyDescriptor> GetEditableProperties() {
            return DiagramItemPropertyHelper.InjectProperty(base.GetEditableProperties(), XRDiagramItemProperties.CellWidthFProperty, "WidthF");
        }
        protected internal override bool CanAddItem(DiagramItem item) {
            return !(item is XRTableOfContentsDiagramItem);
        }
        protected override XRDiagramItemControllerBase CreateXRItemController() { return new XRTableCellDiagramItemController(this); }

        public override System.Windows.Media.ImageSource Icon { get { return ReportDesignerImageLoader.GetImageSource("ReportExplorer16x16/XRTableCell"); } }
        void OnCellWidthFChanged(float oldValue, float newValue) {
            updateCellWidthFLocker.DoLockedActionIfNotLocked(() => {
                var rowItem = (XRTableRowDiagramItem)this.ParentItem();
                if(rowItem == null) return;
                double totalWeight = rowItem.Items.Cast<XRTableCellDiagramItem>().Select(x => x.Weight).Sum();
                float tableWidth = XRObject.Row.Table.WidthF;
                // A zero table width is treated as 1 so that the division below cannot divide by
                // zero.
                if(tableWidth == 0) tableWidth = 1;
                double oldWeight = Weight;
                // Width maps to weight through the row's total weight over the table width. With a
                // total weight of 3 and a table width of 300, a CellWidthF of 150 gives a Weight
                // of 1.5. Widths below the minimum resizing size are raised to that minimum first.
                Weight = Math.Max(GetMinSize(), CellWidthF) * totalWeight / tableWidth;
                int thisIndex = XRObject.Row.Cells.IndexOf(XRObject);
                // The last cell has no neighbour to take width from, so the table's width changes
                // by the same amount as the cell's.
                if(thisIndex == XRObject.Row.Cells.Count - 1) {
                    var tableItem = (XRTableDiagramItem)rowItem.ParentItem();
                    var oldSize = tableItem.LayoutProperties.ControlSizeF;
                    float deltaWidth = newValue - oldValue;
                    tableItem.LayoutProperties.ControlSizeF = new System.Drawing.SizeF(oldSize.Width + deltaWidth, oldSize.Height);
                } else {
                    // The cell at the next index gives up exactly the weight this cell gained,
                    // floored at 0, so the row's total weight stays the same unless the floor
                    // applies.
                    var previoisItem = (XRTableCellDiagramItem)rowItem.Items[thisIndex + 1];
                    double deltaWeight = Weight - oldWeight;
                    double oldPreviousWeight = previoisItem.Weight;
                    double newPreviousWeight = oldPreviousWeight - deltaWeight;
                    previoisItem.Weight = Math.Max(0, newPreviousWeight);
                }
            });
        }
        void UpdateCellWidthF() {
            updateCellWidthFLocker.DoLockedActionIfNotLocked(() => {
                var rowItem = (XRTableRowDiagramItem)this.ParentItem();
                // Returns without changes until the cell sits in a row and its XRTableCell belongs
                // to a table.
                if(rowItem == null || XRObject == null || XRObject.Row.With(x => x.Table) == null) return;
                double totalWeight = rowItem.Items.Cast<XRTableCellDiagramItem>().Select(x => x.Weight).Sum();
                if(totalWeight == 0) totalWeight = 1;
                float tableWidth = XRObject.Row.Table.WidthF;
                // This reverses the mapping in OnCellWidthFChanged: a Weight of 1.5 with a table
                // width of 300 and a total weight of 3 gives 150.
                float oldCellWidth = (float)(Weight * tableWidth / totalWeight);
                CellWidthF = Math.Max(GetMinSize(), oldCellWidth);
            });
        }
        float GetMinSize() {
            var diagram = GetDiagram();
            // Without a diagram the minimum is 0. Otherwise the layout's minimum resizing size is
            // converted to a float using the element's DPI.
            var maxWidth = diagram == null ? 0 : Controller.Layout.GetMinResizingSize(Sides.All, new DesiredDiagram(diagram)).Value.Width;
            float result = BoundsConverter.ToFloat(maxWidth, GetDpi(this));
            return result;
        }
        public XRTableCell XRObject { get { return (XRTableCell)base.XRObject; } }
        protected override void InitializeCore() {
            base.InitializeCore();
            // The OneWayToSource binding pushes the item's current Weight into XRObject.Weight as
            // soon as it is set. The cell's own weight is therefore saved first and assigned again
            // afterwards to write it back.
            var oldWeight = XRObject.Weight; 
            this.SetBinding(WeightProperty, new System.Windows.Data.Binding(DevExpress.Mvvm.BindableBase.GetPropertyName(() => XRObject.Weight)) { Source = XRObject, Mode = System.Windows.Data.BindingMode.OneWayToSource });
            Weight = oldWeight; 
        }
        protected override bool ReverseItemsOrder { get { return true; } }
        protected class XRTableCellDiagramItemController : XRControlDiagramContainerController {
            public XRTableCellDiagramItemController(XRTableCellDiagramItem item) : base(item) { }
            public new XRTableCellDiagramItem Item { get { return (XRTableCellDiagramItem)base.Item; } }
            protected internal override IEnumerable<IAdorner> CreateAdorners() {
                return base.CreateAdorners().Concat(new[] { Diagram.CreateAdorner(new XRAdorner(Item) { IsHitTestVisible = false }) });
            }
            protected override void UpdateLayout() {
                base.UpdateLayout();
                // Runs after every base layout update, so CellWidthF follows changes to Weight or
                // to the table width.
                Item.UpdateCellWidthF();
            }
        }
    }
}
