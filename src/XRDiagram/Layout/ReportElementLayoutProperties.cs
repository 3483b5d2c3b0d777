/*
 * Holds the location, size and anchoring of a report control's diagram item as WPF dependency
 * properties, with display-unit values and float values side by side. Display changes ask the item
 * to redo its layout. A new float size is clamped to the layout's minimum resizing size, or reset
 * to the control's own size when the item cannot be resized. Anchor styles are turned into the
 * item's Sides flags. On a DPI change the display properties are re-bound to the float ones, and
 * the float values are reloaded from the report control.
 */
using System;
using System.Windows;
using DevExpress.Diagram.Core;
using DevExpress.Diagram.Core.InteractiveLayout;
using DevExpress.Diagram.Core.Native;
using DevExpress.Mvvm.Native;
using DevExpress.Mvvm.UI.Native;
using DevExpress.Utils;
using DevExpress.Xpf.Diagram;
using DevExpress.Xpf.Reports.UserDesigner.Native;
using DevExpress.XtraReports.UI;
using SizeF = System.Drawing.SizeF;

namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram.Layout {
    public sealed class ReportElementLayoutProperties : LayoutProperties<XRControlDiagramItem> {
        public static readonly DependencyProperty ControlLocationProperty;
        public static readonly DependencyProperty ControlLocationFProperty;
        public static readonly DependencyProperty ControlSizeProperty;
        public static readonly DependencyProperty ControlSizeFProperty;
        public static readonly DependencyProperty AnchorVerticalProperty;
        public static readonly DependencyProperty AnchorHorizontalProperty;

        /// <summary>
        /// ControlLocationF has no change callback. ControlSizeF goes through
        /// OnControlSizeFChanged, and both anchor properties share OnAnchorsChanged.
        /// </summary>
        static ReportElementLayoutProperties() {
            var dpRegistrator = DependencyPropertyRegistrator<ReportElementLayoutProperties>.New();
            dpRegistrator.Register(d => d.ControlLocation, out ControlLocationProperty, new Point(), d => d.Item.NotifyLayoutChanged(), null)
                .Register(d => d.ControlLocationF, out ControlLocationFProperty, new PointFloat(), null)
                .Register(d => d.ControlSize, out ControlSizeProperty, new Size(), d => d.Item.NotifyLayoutChanged(), null)
                .Register(d => d.ControlSizeF, out ControlSizeFProperty, new SizeF(), d => d.OnControlSizeFChanged(), null)
                .Register(d => d.AnchorVertical, out AnchorVerticalProperty, VerticalAnchorStyles.None, d => d.OnAnchorsChanged(), null)
                .Register(d => d.AnchorHorizontal, out AnchorHorizontalProperty, HorizontalAnchorStyles.None, d => d.OnAnchorsChanged(), null);
        }
        /// <summary>
        /// The item must really be an XRControlDiagramItem. Any other IReportElementDiagramItem
        /// makes the cast throw InvalidCastException.
        /// </summary>
        public ReportElementLayoutProperties(IReportElementDiagramItem item)
            : base((XRControlDiagramItem)item) {
        }
        /// <summary>
        /// Display bindings come first, then the float location and size are copied from the report
        /// control. Assigning ControlSizeF here still passes through the clamping in
        /// OnControlSizeFChanged.
        /// </summary>
        protected override void UpdateDpi(float oldDpi, float newDpi) {
            DpiBinder.BindPoint(this, ControlLocationProperty, ControlLocationFProperty, newDpi);
            DpiBinder.BindSize(this, ControlSizeProperty, ControlSizeFProperty, newDpi);
            Item.XRObject.Do(x => ControlLocationF = x.LocationFloat);
            Item.XRObject.Do(x => ControlSizeF = x.SizeF);
        }
        /// <summary>
        /// The minimum comes from the layout only when the item is attached to a diagram, and is
        /// zero otherwise. It is converted to float units at the item's DPI. A NaN dimension takes
        /// the minimum, and any other dimension takes the larger of itself and the minimum. For
        /// example, a minimum of 20×10 turns a requested size of (NaN, 5) into (20, 10).
        /// </summary>
        void OnControlSizeFChanged() {
            if(Item.Controller.ActualCanResize) {
                DiagramControl diagram = Item.GetDiagram();
                var minResizingSize = diagram != null
                    ?Item.Controller.Layout.GetMinResizingSize(Sides.All, new DesiredDiagram(diagram)).Value
                    :new Size();
                var minRequiredWidth = BoundsConverter.ToFloat(minResizingSize.Width, XRDiagramItemBase.GetDpi(Item));
                var minRequiredHeight = BoundsConverter.ToFloat(minResizingSize.Height, XRDiagramItemBase.GetDpi(Item));
                var requiredWidth = float.IsNaN(ControlSizeF.Width) ? minRequiredWidth : Math.Max(ControlSizeF.Width, minRequiredWidth);
                var requiredHeight = float.IsNaN(ControlSizeF.Height) ? minRequiredHeight : Math.Max(ControlSizeF.Height, minRequiredHeight);
                // SetCurrentValue runs this callback again, but with a value that is already
                // clamped, so the second pass computes the same size and stops. Unlike SetValue,
                // it does not replace a binding on the property.
                SetCurrentValue(ControlSizeFProperty, new SizeF(requiredWidth, requiredHeight));
            } else
                SetCurrentValue(ControlSizeFProperty, Item.XRObject.SizeF);
        }
        /// <summary>
        /// Each axis maps on its own. Left, Right and Top, Bottom each set one side, Both sets the
        /// two sides of that axis, and any other value sets none. For example, Right with vertical
        /// Both gives Right|Top|Bottom. The result replaces Item.Anchors completely rather than
        /// being merged into it.
        /// </summary>
        void OnAnchorsChanged() {
            Sides sides = Sides.None;
            switch(AnchorHorizontal) {
                case HorizontalAnchorStyles.Left:
                    sides |= Sides.Left;
                    break;
                case HorizontalAnchorStyles.Right:
                    sides |= Sides.Right;
                    break;
                case HorizontalAnchorStyles.Both:
                    sides |= Sides.Left | Sides.Right;
                    break;
            }
            switch(AnchorVertical) {
                case VerticalAnchorStyles.Top:
                    sides |= Sides.Top;
                    break;
                case VerticalAnchorStyles.Bottom:
                    sides |= Sides.Bottom;
                    break;
                case VerticalAnchorStyles.Both:
                    sides |= Sides.Top | Sides.Bottom;
                    break;
            }
            Item.Anchors = sides;
        }

        public Point ControlLocation {
            get { return (Point)GetValue(ControlLocationProperty); }
            set { SetValue(ControlLocationProperty, value); }
        }
        public PointFloat ControlLocationF {
            get { return (PointFloat)GetValue(ControlLocationFProperty); }
            set { SetValue(ControlLocationFProperty, value); }
        }
        public Size ControlSize {
            get { return (Size)GetValue(ControlSizeProperty); }
            set { SetValue(ControlSizeProperty, value); }
        }
        public SizeF ControlSizeF {
            get { return (SizeF)GetValue(ControlSizeFProperty); }
            set { SetValue(ControlSizeFProperty, value); }
        }
        public VerticalAnchorStyles AnchorVertical {
            get { return (VerticalAnchorStyles)GetValue(AnchorVerticalProperty); }
            set { SetValue(AnchorVerticalProperty, value); }
        }
        public HorizontalAnchorStyles AnchorHorizontal {
            get { return (HorizontalAnchorStyles)GetValue(AnchorHorizontalProperty); }
            set { SetValue(AnchorHorizontalProperty, value); }
        }
    }
}
