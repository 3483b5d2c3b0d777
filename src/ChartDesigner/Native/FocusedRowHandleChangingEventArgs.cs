/*
 * Routed event data raised before the chart structure tree changes its focused row, carrying the
 * proposed row handle and a Cancel flag.
 */
using DevExpress.Xpf.Grid;

namespace DevExpress.Xpf.Reports.UserDesigner.ChartDesigner.Native
{
    public class FocusedRowHandleChangingEventArgs : System.Windows.RoutedEventArgs
    {
        public bool Cancel { get; set; }
        public int Handle { get; private set; }
        public FocusedRowHandleChangingEventArgs(int newHandle)
        {
            this.RoutedEvent = ChartDesignerTreeListView.FocusedRowHandleChangingEvent;
            this.Cancel = false;
            this.Handle = newHandle;
        }
    }
}
