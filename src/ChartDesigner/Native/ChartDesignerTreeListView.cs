/*
 * Tree list view for the chart structure that mirrors mouse hover onto chart elements and refuses
 * focus to some rows. Moving the pointer over a row cell sets HotTrackNode. Its change callback
 * clears the old node's highlight, highlights the new node, scrolls its row into view, and asks
 * the owning chart to hot-track the matching element before the diagram is redrawn. Every focus
 * change goes through a coercion that first commits any open edit and then raises the bubbling
 * FocusedRowHandleChanging event; a cancelled and handled event keeps the current row focused.
 */
using System.ComponentModel;
using System.Windows;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Grid.TreeList;
using System.Windows.Input;
using DevExpress.Mvvm.Native;
using DevExpress.XtraCharts;
using DevExpress.XtraCharts.Native;
using DevExpress.Xpf.Diagram;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;
using DevExpress.Diagram.Core;
using DevExpress.Data;
using DevExpress.Mvvm.UI.Native;
using System.Linq.Expressions;

namespace DevExpress.Xpf.Reports.UserDesigner.ChartDesigner.Native
{
    public class ChartDesignerTreeListView : TreeListView
    {
        public static readonly RoutedEvent FocusedRowHandleChangingEvent;

        static ChartDesignerTreeListView()
        {
            // Bubbling, so elements above the view can also see the proposed focus change before
            // it is applied.
            FocusedRowHandleChangingEvent = EventManager.RegisterRoutedEvent("FocusedRowHandleChanging", RoutingStrategy.Bubble, typeof(FocusedRowHandleChangingEventHandler), typeof(ChartDesignerTreeListView));
            // HotTrackNode binds two-way by default, so a bound source sees hover changes.
            // FocusedRowHandle keeps its default value, but every assignment passes through
            // CoerceFocusedRowHandleInternal.
            DependencyPropertyRegistrator<ChartDesignerTreeListView>.New()
                .Register(d => d.HotTrackNode, out HotTrackNodeProperty, null, (d, e) => d.OnHotTrackNodeChanged(e), FrameworkPropertyMetadataOptions.BindsTwoWayByDefault)
                .OverrideMetadata(DataViewBase.FocusedRowHandleProperty, null, (d, v) => d.CoerceFocusedRowHandleInternal(v));
        }

        public ChartDesignerTreeListView()
        {
            // The view handles its own routed event first. Because that handler marks the event
            // handled whenever it resolves a row, ancestors then see the event only if they
            // subscribe to handled events.
            this.FocusedRowHandleChanging += OnFocusedRowHandleChanging;
        }

        public event FocusedRowHandleChangingEventHandler FocusedRowHandleChanging
        {
            add { AddHandler(ChartDesignerTreeListView.FocusedRowHandleChangingEvent, value); }
            remove { RemoveHandler(ChartDesignerTreeListView.FocusedRowHandleChangingEvent, value); }
        }

        public static readonly DependencyProperty HotTrackNodeProperty;
        public ChartElementNodeBase HotTrackNode
        {
            get { return (ChartElementNodeBase)GetValue(HotTrackNodeProperty); }
            set { SetValue(HotTrackNodeProperty, value); }
        }
        private void OnHotTrackNodeChanged(DependencyPropertyChangedEventArgs e)
        {
            // The old value may be null; SetIsHighlightedNode ignores a null node.
            SetIsHighlightedNode((ChartElementNodeBase)e.OldValue, false);

            var newNode = (ChartElementNodeBase)e.NewValue;
            if (newNode == null)
                return;

            SetIsHighlightedNode(newNode, true);
            var rowHandle = DataControl.FindRow(newNode);
            GetNodeByRowHandle(rowHandle);
            // Scrolls the hovered node's row into view in the tree.
            DataProviderBase.MakeRowVisible(rowHandle);

            // With and Do skip the block when the component is not a ChartElement or no owning
            // chart is found, so such nodes change only the tree highlight.
            var element = newNode.Component as ChartElement;
            element.With(x => CommonUtils.FindOwnerChart(x))
                .Do(x =>
                {
                    x.HotHitElement(newNode.Component as IHitTest);
                    var chartModel = XtraReportDiagramItem.GetReportModel(this);
                    // Invalidating the render layer makes the diagram redraw the chart with its
                    // new hot-tracked element.
                    chartModel.Diagram.InvalidateRenderLayer();
                });
        }

        protected override void OnPreviewMouseMove(MouseEventArgs e)
        {
            base.OnPreviewMouseMove(e);
            var hitInfo = CalcHitInfo(e.GetPosition(this));
            if (hitInfo.InRowCell)
            {
                var rowData = GetRowData(hitInfo.RowHandle);
                ChartElementNodeBase newNode = (ChartElementNodeBase)rowData.Row;
                // The old highlight is cleared here, before the setter runs the change callback.
                // When the same node is set again, the property does not change and its highlight
                // stays on.
                if (!Equals(HotTrackNode, newNode))
                    SetIsHighlightedNode(HotTrackNode, false);
                HotTrackNode = newNode;
            }
            else
                ResetHotTrackNode();
        }

        protected override void OnMouseLeave(MouseEventArgs e)
        {
            base.OnMouseLeave(e);
            ResetHotTrackNode();
        }

        private static void SetIsHighlightedNode(ChartElementNodeBase node, bool isHighlighted)
        {
            node.Do(x => x.IsHighlighted = isHighlighted);
        }

        private void ResetHotTrackNode()
        {
            SetIsHighlightedNode(HotTrackNode, false);
            HotTrackNode = null;
        }

        void OnFocusedRowHandleChanging(object sender, FocusedRowHandleChangingEventArgs e)
        {
            // InvalidRowHandle means focus is being cleared, which this handler never blocks.
            if (e.Handle == DataControlBase.InvalidRowHandle)
                return;
            var view = (ChartDesignerTreeListView)sender;
            var rowData = view.GetRowData(e.Handle);
            if (rowData == null)
                return;
            var node = (ChartElementNodeBase)rowData.Row;
            // Rows whose node implements IChartCollectionNode cannot take focus. Handled is set as
            // well, because the coercion honours Cancel only when Handled is also true.
            e.Cancel = node is IChartCollectionNode;
            e.Handled = true;
        }

        int CoerceFocusedRowHandleInternal(int newValue)
        {
            // If an open editor fails to commit, focus stays on the current row and the selection
            // strategy is told that navigation was cancelled.
            if (!FocusedView.CommitEditing())
            {
                SelectionStrategy.OnNavigationCanceled();
                newValue = FocusedRowHandle;
            }
            else
            {
                var args = new FocusedRowHandleChangingEventArgs(newValue);
                RaiseEvent(args);
                // Both flags are required: a handler that sets Cancel without Handled does not
                // stop the change, and the value then goes through the grid's own coercion.
                bool doNotSetValue = args.Cancel && args.Handled;
                newValue = doNotSetValue ? FocusedRowHandle : CoerceFocusedRowHandle(newValue);
            }
            return newValue;
        }
    }
}
