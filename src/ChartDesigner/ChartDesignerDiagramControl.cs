/*
 * Swaps the base diagram control's factory hooks so it builds chart-specific adorners, a
 * controller and a root item. The selection hook runs before the base handler: once the selection
 * becomes empty, it looks for a chart item in the detail band's controls container and makes that
 * the only selected item. A nested controller keeps the zoom factor constant.
 */
namespace DevExpress.Xpf.Reports.UserDesigner.ChartDesigner
{
    using DevExpress.Diagram.Core;
    using DevExpress.Internal;
    using DevExpress.Mvvm.UI.Native;
    using DevExpress.Xpf.Bars;
    using DevExpress.Xpf.Diagram;
    using DevExpress.Xpf.Reports.UserDesigner;
    using DevExpress.Xpf.Reports.UserDesigner.ChartDesigner.Native;
    using static DevExpress.Xpf.Reports.UserDesigner.Native.DiagramControlEx;
    using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;
    using System;
    using System.Collections.Generic;
    using System.Linq;

    public class ChartDesignerDiagramControl : XRDiagramControl
    {
        /// <summary>
        /// Points the default style key at this type, so WPF looks up a style for this control
        /// rather than the inherited one.
        /// </summary>
        static ChartDesignerDiagramControl()
        {
            DependencyPropertyRegistrator<ChartDesignerDiagramControl>.New().OverrideDefaultStyleKey();
        }

        internal override IAdornerFactory CreateAdornerFactory()
        {
            return new ChartDesignerAdornerFactory(this);
        }

        protected override DiagramControllerEx CreateControllerEx()
        {
            return new ChartDesignerDiagramController(this);
        }

        protected override DiagramRoot CreateRootItem()
        {
            return new ChartDesignerRootDiagramItem(this);
        }

        protected override void OnSelectionChanged(DiagramSelectionChangedEventArgs e)
        {
            // Do runs the selector only when a chart item was found, so a detail band without a
            // chart leaves the selection empty.
            if (this.PrimarySelection == null)
            {
                Action<DesignerXRChartDiagramItem> evaluator = x => this.RootItem.Diagram.SelectItem(x, ModifySelectionMode.ReplaceSelection);
                this.GetChartDiagramItem().Do<DesignerXRChartDiagramItem>(evaluator);
            }
            base.OnSelectionChanged(e);
        }

        protected internal override IEnumerable<IBarManagerControllerAction> CreateContextMenu()
        {
            return null;
        }

        private DesignerXRChartDiagramItem GetChartDiagramItem()
        {
            Func<BandDiagramItem, bool> predicate = x => x.BandKind == DevExpress.XtraReports.UI.BandKind.Detail;
            // First requires a Detail band among the root's direct items. The lookup then scans
            // only that band's controls container and yields null when it holds no chart item.
            BandDiagramItem item = ((DiagramContainerBase) base.RootItem).Items.OfType<BandDiagramItem>().First<BandDiagramItem>(predicate);
            Func<BandDiagramItem, DesignerXRChartDiagramItem> func2 = delegate (BandDiagramItem x) {
                Func<DiagramItem, bool> func = y => y is DesignerXRChartDiagramItem;
                return (DesignerXRChartDiagramItem) x.BandControlsContainer.NestedItems.FirstOrDefault<DiagramItem>(func);
            };
            return item.With<BandDiagramItem, DesignerXRChartDiagramItem>(func2);
        }

        private class ChartDesignerDiagramController : XRDiagramControl.XRDiagramController
        {
            public ChartDesignerDiagramController(XRDiagramControl diagram) : base(diagram)
            {
            }

            /// <summary>
            /// Every wheel delta, whether 120 or -120, gives the same factor of 1.0, ignoring the
            /// delta.
            /// </summary>
            internal override double ModifyZoomFactor(int delta)
            {
                return 1.0;
            }
        }
    }
}
