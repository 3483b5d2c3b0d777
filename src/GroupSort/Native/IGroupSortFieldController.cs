/*
 * Contract for editing one GroupField: rebinding it to a field described by BindingData, setting
 * its sort order, and showing or hiding its group header or footer. Each change is a separate call
 * that takes the field.
 */
using ReportExtensions = DevExpress.Xpf.Reports.UserDesigner.Native.ReportExtensions;
namespace DevExpress.Xpf.Reports.UserDesigner.GroupSort.Native {
    using DevExpress.Xpf.Reports.UserDesigner.Native;
    using DevExpress.XtraReports.UI;

    public interface IGroupSortFieldController {
        void ChangeField(GroupField field, ReportExtensions.BindingData bindingData);
        void ChangeSortOrder(GroupField field, XRColumnSortOrder sortOrder);
        void ShowGroupHeader(GroupField field, bool visibility);
        void ShowGroupFooter(GroupField field, bool visibility);
    }
}
