/*
 * Delegate type for handlers taking a sender and FocusedRowHandleChangingEventArgs.
 */
namespace DevExpress.Xpf.Reports.UserDesigner.ChartDesigner.Native {
	public delegate void FocusedRowHandleChangingEventHandler(object sender, FocusedRowHandleChangingEventArgs e);
}
