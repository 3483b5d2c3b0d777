/*
 * Puts a report table of contents control on the WPF report designer diagram, where its title, its
 * levels and its default level appear as nested items stacked one above another. InitializeCore
 * joins the report object's title, level collection and default level into one list. A factory
 * mirrors that list as diagram items, which are bound into the item's own collection and hosted on
 * a canvas taken from the template. A nested controller supplies layout, adorners, cloning and
 * undo support for deletion. A layout behavior sizes the item to the control's report width and
 * the sum of its levels' heights, and the property grid shows the title and default level as
 * read-only entries.
 */
using DevExpress.Diagram.Core;
using DevExpress.Diagram.Core.Native;
using DevExpress.Diagram.Core.Native.Serialization;
using DevExpress.Mvvm.Native;
using DevExpress.Mvvm.UI.Native;
using DevExpress.Xpf.Diagram;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram.Native;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using DevExpress.Diagram.Core.InteractiveLayout;
using DevExpress.Utils;
using DevExpress.Xpf.Reports.UserDesigner.Native;
using DevExpress.XtraReports.UI;
using DevExpress.XtraPrinting.Native;
using DevExpress.XtraReports.Design;
using System.Collections.ObjectModel;

namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram {

	public class XRTableOfContentsDiagramItem : SimpleXRControlDiagramItemBase, DevExpress.Diagram.Core.Native.IDiagramStack, DevExpress.Diagram.Core.IDiagramItem, DevExpress.Xpf.Reports.UserDesigner.Native.IMappedContainer {
        /// <summary>
        /// Narrows the base report object to XRTableOfContents; the explicit cast throws if the
        /// base object is of another type.
        /// </summary>
        public new DevExpress.XtraReports.UI.XRTableOfContents XRObject { get { return (DevExpress.XtraReports.UI.XRTableOfContents)base.XRObject; } }
        /// <summary>
        /// Assigned in InitializeCore; it marks the given level as new in Factory before returning
        /// that level's diagram model.
        /// </summary>
        public System.Func<DevExpress.XtraReports.UI.XRTableOfContentsLevelBase, DevExpress.Xpf.Reports.UserDesigner.XRDiagram.XRTableOfContentsLevelDiagramItemBase> ItemFactory { get; set; }
        /// <summary>
        /// Created lazily on first access and bound to this item, so InitializeCore can use it
        /// before any other member touches it.
        /// </summary>
        public XRTableOfContentsDiagramItemFactory Factory { get { return factory ?? (factory = new XRTableOfContentsDiagramItemFactory(this)); } }
        /// <summary>
        /// Filled in InitializeCore in a fixed order: title first, then the collection's levels,
        /// then the default level last, which is what the First and Last casts there rely on.
        /// </summary>
        public ObservableCollection<XRTableOfContentsLevelDiagramItemBase> Levels { get; private set; }
        public DiagramItemCollection Items { get { return items; } }
        /// <summary>
        /// Returns the same collection as Items, so the base class walks exactly the level items
        /// bound in InitializeCore.
        /// </summary>
        protected internal override System.Collections.Generic.IList<DevExpress.Xpf.Diagram.DiagramItem> NestedItems { get { return items; } }
        public XRTableOfContentsTitleDiagramItem LevelTitle { get { return (XRTableOfContentsTitleDiagramItem)GetValue(LevelTitleProperty); } private set { SetValue(LevelTitlePropertyKey, value); } }
        public XRTableOfContentsLevelDiagramItem LevelDefault { get { return (XRTableOfContentsLevelDiagramItem)GetValue(LevelDefaultProperty); } private set { SetValue(LevelDefaultPropertyKey, value); } }
        protected const string ItemsPanelName = "ItemsPanel";
        public static readonly DependencyPropertyKey LevelTitlePropertyKey;
        public static readonly DependencyProperty LevelTitleProperty;
        public static readonly DependencyPropertyKey LevelDefaultPropertyKey;
        public static readonly DependencyProperty LevelDefaultProperty;
        XRTableOfContentsDiagramItemFactory factory;
        readonly DiagramItemCollection items;
        Canvas panel;
        internal IList<DevExpress.XtraReports.UI.XRTableOfContentsLevelBase> InnerElements;
        /// <summary>
        /// Registers the two read-only level properties, turns off rotation and copying for this
        /// item type, and points it at its own default style.
        /// </summary>
        static XRTableOfContentsDiagramItem() {
            DependencyPropertyRegistrator<DevExpress.Xpf.Reports.UserDesigner.XRDiagram.XRTableOfContentsDiagramItem>.New()
                .RegisterReadOnly(d => d.LevelTitle, out LevelTitlePropertyKey, out LevelTitleProperty, null, null)
                .RegisterReadOnly(d => d.LevelDefault, out LevelDefaultPropertyKey, out LevelDefaultProperty, null, null)
                .OverrideMetadata(DevExpress.Xpf.Diagram.DiagramItem.CanRotateProperty, false)
                .OverrideMetadata(DevExpress.Xpf.Diagram.DiagramItem.CanCopyProperty, false)
                .OverrideDefaultStyleKey();
        }
        /// <summary>
        /// Converts the report control's width from report units to diagram units with the item's
        /// DPI; the controller and the layout behavior both call it, so the width always follows
        /// the report control.
        /// </summary>
        internal static double GetActualTableOfContentsWidth(DevExpress.Xpf.Reports.UserDesigner.XRDiagram.XRTableOfContentsDiagramItem item) { 
            return item.XRObject.WidthF.ToDouble(GetDpi(item));
        }
        /// <summary>
        /// The item collection exists before any template is applied; OnApplyTemplate only attaches
        /// it to a host.
        /// </summary>
        public XRTableOfContentsDiagramItem() : base(false) { items = CreateDiagramItemCollection(); }
        public override void OnApplyTemplate() {
            base.OnApplyTemplate();
            // Nested level items are hosted on the template part named ItemsPanel; a part of
            // another type makes the Canvas cast throw.
            Items.SetHost(panel = (Canvas)GetTemplateChild(ItemsPanelName));
        }

        protected override XRDiagramItemControllerBase CreateXRItemController() {
            return new XRTableOfContentsDiagramItemController(this);
        }
        /// <summary>
        /// Adds two property grid entries named after XRTableOfContents.LevelTitle and
        /// LevelDefault; each wraps the matching read-only dependency property and uses
        /// LevelPropertyDescriptor, so it shows a type name and can't be set.
        /// </summary>
        protected override IEnumerable<PropertyDescriptor> GetEditableProperties() {
            return base.GetEditableProperties()
                .InjectProperty(LevelPropertyDescriptor.Create(DependencyPropertyDescriptor.FromProperty(LevelTitleProperty, typeof(XtraReportDiagramItem)), (XRTableOfContents x) => x.LevelTitle), null)
                .InjectProperty(LevelPropertyDescriptor.Create(DependencyPropertyDescriptor.FromProperty(LevelDefaultProperty, typeof(XtraReportDiagramItem)), (XRTableOfContents x) => x.LevelDefault), null);
        }
        protected override void InitializeCore() {
            base.InitializeCore();
            // Joins the report's level collection with a one-element list holding LevelDefault;
            // that element's setter throws, so the default level can't be replaced through the
            // adapter.
            IList<XRTableOfContentsLevel> levels = ListAdapter<XRTableOfContentsLevel>
                .FromTwoLists<XRTableOfContentsLevel, XRTableOfContentsLevel>(
                    new Native.XRTableOfContentsLevelCollection(this.XRObject.Levels),
                    ListAdapter<XRTableOfContentsLevel>.FromObject(() => this.XRObject.LevelDefault, x => { throw new InvalidOperationException(); }), null);
            // Puts LevelTitle in front, so a control with 3 levels yields 5 inner elements: title,
            // the 3 levels, default.
            this.InnerElements = ListAdapter<XRTableOfContentsLevelBase>
                .FromTwoLists<XRTableOfContentsTitle, XRTableOfContentsLevel>(
                    ListAdapter<XRTableOfContentsTitle>.FromObject(() => this.XRObject.LevelTitle, x => { throw new InvalidOperationException(); }), levels, (x) => false);
            // Mirrors InnerElements as diagram items made by Factory, keeping the same order.
            this.Levels = XRObjectModelCollection<XRTableOfContentsLevelDiagramItemBase>.Create<XRTableOfContentsLevelBase, XRTableOfContentsLevelBase, XRTableOfContentsLevelDiagramItemBase>(InnerElements, Factory);
            // The cast holds only while the title stays first in InnerElements.
            this.LevelTitle = (XRTableOfContentsTitleDiagramItem)Levels.First();
            this.ItemFactory = x => {
                Factory.MarkAsNew(x);
                return Factory.GetModel(x);
            };
            // The cast holds only while the default level stays last in InnerElements.
            this.LevelDefault = (XRTableOfContentsLevelDiagramItem)Levels.Last();
            // Binds the level items into Items, which is the collection NestedItems and the
            // template panel use.
            XRObjectDiagramItem.BindDiagramItems(Levels, Items, false, false);
        }
        public override ImageSource Icon { get { return DevExpress.Xpf.Reports.UserDesigner.Native.ReportDesignerImageLoader.GetImageSource("ReportExplorer16x16/XRTableOfContents"); } }
        /// <summary>
        /// IMappedContainer hands out the level collection and the adapter list; both casts depend
        /// on what the collection and adapter helpers return.
        /// </summary>
        ICollectionWithStorage IMappedContainer.Collection { get { return (ICollectionWithStorage)Levels; } }
        IMappedList IMappedContainer.MappedList { get { return (IMappedList)InnerElements; } }
        /// <summary>
        /// Controls this item's layout, adorners, cloning and deletion on the diagram.
        /// </summary>
        protected class XRTableOfContentsDiagramItemController : XRControlDiagramItemController {
            protected new XRTableOfContentsDiagramItem Item { get { return (XRTableOfContentsDiagramItem)base.Item; } }
            public XRTableOfContentsDiagramItemController(XRTableOfContentsDiagramItem item) : base(item) { }
            internal override LayoutTraits GetLayoutTraits() {
                return LayoutTraits.Create(Item, new XRTableOfContentsDiagramItem.XRTableOfContentsLayoutBehavior());
            }
            /// <summary>
            /// Appends an XRAdorner and a selection adorner to the base adorners; the selection
            /// adorner is made topmost so it draws above the others.
            /// </summary>
            protected internal override IEnumerable<IAdorner> CreateAdorners() {
                return base.CreateAdorners().Concat(new[] {
                    Diagram.CreateAdorner(new XRAdorner(Item)),
                })
                .Concat(Diagram.CreateAdorner(new TableOfContentsSelectionAdorner(Item))
                    .MakeTopmostEx()
                    .Yield());
            }
            /// <summary>
            /// Serializes the item and records its nested item indices at call time. The returned
            /// function deserializes a fresh copy on each call, expects exactly one item (Single
            /// throws otherwise), and restores the recorded indices onto that copy.
            /// </summary>
            internal override Func<IDiagramItem> StoreAsSerializable() {
                XRDiagramControl diagram = this.Diagram;
                var indexMap = DiagramItemIndicesHelper.Store(Item);
                var serializer = diagram.Controller.CloneSerializer;
                var str = serializer.Serialize(Item.YieldToArray());
                return () => {
                    var item = serializer.Deserialize(str, default(RootDeserializationContext))
                        .UnwrapException<UnknownItemKindException, IList<IDiagramItem>>()
                            .Single();
                    DiagramItemIndicesHelper.Restore(item, indexMap);
                    return item;
                };
            }
            /// <summary>
            /// Registers a step in the transaction that records the nested item indices of the item
            /// its finder locates, and an undo step that locates the item again and restores those
            /// indices.
            /// </summary>
            internal override void BeforeDelete(ITransaction transaction) {
                base.BeforeDelete(transaction);
                transaction.Execute(Item.GetFinder(), (DiagramItemFinder x) => {
                    var map = DiagramItemIndicesHelper.Store(x.FindItem());
                    return new { ItemFinder = x, Map = map };
                },
                x => {
                    DiagramItemIndicesHelper.Restore(x.ItemFinder.FindItem(), x.Map);
                    return x.ItemFinder;
                });
            }
            /// <summary>
            /// Always allows deleting the table of contents.
            /// </summary>
            internal override bool CanDeleteCore() {
                return true;
            }

            /// <summary>
            /// Inside a parent, bounds are set directly: x is 0, y keeps the current control
            /// location, width comes from the report, and height is the sum of the levels' report
            /// heights converted once. For example, levels of 20, 30 and 25 report units give a
            /// height of 75 converted units.
            /// </summary>
            protected override void UpdateLayout() {
                if(ParentItem != null) {
                    var height = Item.Levels.Select(x => x.XRObject.Height).Sum().ToDouble(GetDpi(Item));
                    var actualBounds = new Rect(new Point(0, Item.LayoutProperties.ControlLocation.Y), new Size(GetActualTableOfContentsWidth(Item), height));
                    Item.SetBounds(actualBounds);
                    Layout.UpdateLayout();
                }
                else
                    base.UpdateLayout();
            }
        }
        /// <summary>
        /// Property descriptor for a level entry: it takes its name from the report property,
        /// formats its value through the converter below, and rejects writes.
        /// </summary>
        class LevelPropertyDescriptor : PropertyDescriptorWrapper {
            /// <summary>
            /// Reads the property name from the expression, so x =&gt; x.LevelTitle yields the name
            /// LevelTitle.
            /// </summary>
            public static LevelPropertyDescriptor Create<T, TProperty>(PropertyDescriptor baseDescriptor, Expression<Func<T, TProperty>> getProperty) {
                return new LevelPropertyDescriptor(baseDescriptor, ExpressionHelper.GetPropertyName(getProperty));
            }
            readonly string name;
            public override TypeConverter Converter {
                get {
                    return new XRTableOfContentsLevelBaseConverterExt();
                }
            }
            private LevelPropertyDescriptor(PropertyDescriptor baseDescriptor, string name) : base(baseDescriptor, false) { this.name = name; }
            public override string Name { get { return name; } }
            public override void SetValue(object component, object value) { throw new NotSupportedException(); }
        }
        class XRTableOfContentsLevelBaseConverterExt : XRTableOfContentsLevelBaseConverter {
            /// <summary>
            /// For a diagram level item converted to string, shows the display name of its report
            /// object's type in parentheses; any other value or target type goes to the base
            /// converter.
            /// </summary>
            public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType) {
                XRTableOfContentsLevelDiagramItemBase xrLevel = value as Xpf.Reports.UserDesigner.XRDiagram.XRTableOfContentsLevelDiagramItemBase;
                if(destinationType == typeof(string) && xrLevel != null) {
                    Type valueType = xrLevel.XRObject.GetType();
                    return String.Format("({0})", DisplayTypeNameHelper.GetDisplayTypeName(valueType));
                } else {
                    return base.ConvertTo(context, culture, value, destinationType);
                }
            }
        }
        /// <summary>
        /// Delegates most layout calls to a stack behavior, but measures and arranges itself so the
        /// width always comes from the report control.
        /// </summary>
        class XRTableOfContentsLayoutBehavior : ILayoutBehavior<XRTableOfContentsDiagramItem> {
            private ILayoutBehavior<DevExpress.Diagram.Core.Native.IDiagramStack> stackBehavior = new DevExpress.Diagram.Core.InteractiveLayout.Native.StackLayoutBehavior(x => false);
            RectArea ILayoutBehavior<XRTableOfContentsDiagramItem>.GetMaxChildBounds(XRTableOfContentsDiagramItem item, IDiagramItem child, Side side, IMeasuredDiagram measuredDiagram) {
                return stackBehavior.GetMaxChildBounds(item, child, side, measuredDiagram);
            }
            Size? ILayoutBehavior<XRTableOfContentsDiagramItem>.GetMinResizingSize(XRTableOfContentsDiagramItem item, Sides sides, IMeasuredDiagram measuredDiagram) {
                return stackBehavior.GetMinResizingSize(item, sides, measuredDiagram);
            }
            ItemBoundsInfo ILayoutBehavior<XRTableOfContentsDiagramItem>.MeasureBounds(XRTableOfContentsDiagramItem item, IDesiredDiagram desiredDiagram) {
                // Sums the nested levels' desired heights; a level with no desired bounds falls
                // back to its report height converted with its DPI.
                var height = item.DesiredNestedItems(desiredDiagram)
                        .OfType<XRTableOfContentsLevelDiagramItemBase>()
                        .Select(nestedItem => {
                            return nestedItem.DesiredBounds(x => x.Rect.Height, () => nestedItem.XRObject.Height.ToDouble(GetDpi(nestedItem)), desiredDiagram);
                        })
                        .Sum();
                // Keeps the current diagram position, takes the width from the report control and
                // uses a zero angle.
                var rect = new Rect_Angle(
                    new Rect(item.ActualDiagramBounds().X, item.ActualDiagramBounds().Y, GetActualTableOfContentsWidth(item), height), 0d);
                return new ItemBoundsInfo(Orientations.None, item, rect);
            }
            IMeasureInfo ILayoutBehavior<XRTableOfContentsDiagramItem>.MeasureInfo(XRTableOfContentsDiagramItem item, ItemBoundsInfo info, IDesiredDiagram desiredDiagram) {
                return stackBehavior.MeasureInfo(item, info, desiredDiagram);
            }
            void ILayoutBehavior<XRTableOfContentsDiagramItem>.UpdateLayout(XRTableOfContentsDiagramItem item) {
                stackBehavior.UpdateLayout(item);
            }
            ItemsAdjustment ILayoutBehavior<XRTableOfContentsDiagramItem>.ArrangeNestedItems(XRTableOfContentsDiagramItem item, ItemAdjustmentInfo info, IMeasuredDiagram measuredDiagram) {
                // The frame is the measured bounds shrunk by the item's padding; nested levels are
                // stacked starting from its top-left point.
                var frame = info.BoundsInfo.DiagramBounds.Rect.InflateRect(item.DesiredActualPadding(measuredDiagram).Invert());
                // A level with desired bounds keeps its desired height and no sticky orientation;
                // otherwise it uses its converted report height and sticks both ways.
                // ConvertToBounds stacks the levels at the table of contents' width, null results
                // are dropped, and the remaining levels become unrotated adjustments.
                var adjustment = StackLayoutBehaviorHelper.ConvertToBounds(item
                    .DesiredNestedItems(measuredDiagram)
                    .OfType<XRTableOfContentsLevelDiagramItemBase>()
                    .Select<XRTableOfContentsLevelDiagramItemBase, Item_Height>(nestedItem => nestedItem.DesiredBoundsInfo(measuredDiagram)
                            .Return(x => new Item_Height(Orientations.None, x.Item, x.DiagramBounds.Rect.Height),
                                       () => new Item_Height(Orientations.Horizontal | Orientations.Vertical, nestedItem, nestedItem.XRObject.Height.ToDouble(GetDpi(nestedItem)))
                                        )), item, GetActualTableOfContentsWidth(item), frame.Location, measuredDiagram
                )
                .Where(x => x != null)
                .Select<Item_Bounds, ItemAdjustmentInfo>(x => new ItemAdjustmentInfo(new ItemBoundsInfo(x.StickyOrientations, x.Item, new Rect_Angle(x.Bounds, 0)), null, false))
                .ToAdjustment(measuredDiagram);
                return adjustment;
            }
        }
        /// <summary>
        /// Input element for this item; it keeps its own reference to the item as well as passing
        /// it to the base as a lambda.
        /// </summary>
        protected internal class XRTableOfContentsDiagramItemInputElement : DiagramItemInputElement {
            readonly XRTableOfContentsDiagramItem item;
            public XRTableOfContentsDiagramItemInputElement(XRTableOfContentsDiagramItem item, ItemInputElementKind kind) : base(() => item, kind) { this.item = item; }
        }
    }
}
