/*
 * Contract for targets that run an action on report binding data dropped onto them.
 */
namespace DevExpress.Xpf.Reports.UserDesigner.ChartDesigner.Native {
	public interface IBindingDataDroppable {
		void DoDropAction(DevExpress.Xpf.Reports.UserDesigner.Native.ReportExtensions.BindingData bindingData);
	}
}
