/*
 * Extension methods that connect a selected designer element or group field to nodes of the
 * field-list tree. GetOwners and GetSelectedReport work out which report an element belongs to.
 * GetEffectiveDataSource and GetBindingData then look up data-member nodes through
 * FindDataMemberNode, which searches the tree by BindingData value.
 */
using System.Collections.Generic;
using System.Linq;
using DevExpress.Diagram.Core;
using DevExpress.Diagram.Core.Native;
using DevExpress.Mvvm.Native;
using DevExpress.Xpf.Reports.UserDesigner.Editors;
using DevExpress.Xpf.Reports.UserDesigner.FieldList;
using DevExpress.Xpf.Reports.UserDesigner.Native.ReportExtensions;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram.Native;
using DevExpress.XtraReports.UI;

namespace DevExpress.Xpf.Reports.UserDesigner.GroupSort.Native {
    public static class GroupSortUtils {
        public static FieldListNodeBase GetEffectiveDataSource(this XtraReportDiagramItem reportModel, XtraReportBase selectedReport) {
            if(selectedReport == null)
                return null;

            string dataMember = selectedReport.DataMember ?? string.Empty;
            object dataSource = selectedReport.GetEffectiveDataSource();
            return FindDataMemberNode(reportModel, dataSource, dataMember);
        }
        /// <summary>
        /// The locator walks each node's Children and compares each node's BindingData with the
        /// requested one. It returns null when nothing matches or the match is not a
        /// FieldListNodeBase. Pivot-aware lookups rebuild the source list from FieldListDataSource
        /// instead of using reportModel.DataSources.
        /// </summary>
        public static FieldListNodeBase FindDataMemberNode(this XtraReportDiagramItem reportModel, object dataSource, string dataMember, bool considerPivotGridAsDataSource = false) {
            var bindingData = new BindingData(dataSource, dataMember);
            var pathProvider = new BindingDataHierarchicalPathProvider();
            var collectionSource = considerPivotGridAsDataSource
                ? FieldListDataSource.GetDataSources(reportModel.XRObject, reportModel.Diagram, considerPivotGridAsDataSource)
                : reportModel.DataSources;
            var locator = new HierarchicalDataLocator(collectionSource, "BindingData", "Children", null, pathProvider);
            return locator.FindItemByValue(bindingData) as FieldListNodeBase;
        }

        /// <summary>
        /// Starts at the direct parent and keeps following ParentItem until it returns null, so the
        /// nearest owner comes first. Report items are filtered out.
        /// </summary>
        public static IEnumerable<IXRDiagramItem> GetOwners(this IXRDiagramItem selectedXRModel) {
            var ownerItems = (selectedXRModel as IDiagramItem)
                .With(m => m.ParentItem().Yield().Flatten(c => c.ParentItem().Return(o => o.Yield(), Enumerable.Empty<IDiagramItem>)).Where(x => { return !(x is XtraReportDiagramItem); }).Cast<IXRDiagramItem>().ToList());
            return ownerItems;
        }

        public static XtraReportBase GetSelectedReport(this IXRDiagramItem selectedModel) {
            if (selectedModel == null)
                return null;
            if (selectedModel.XRObject is XtraReportBase)
                return (XtraReportBase)selectedModel.XRObject;
            // This check must come before the general XRControl check, which would also match a
            // cross-band control and return Report instead of RootReport.
            if(selectedModel is XRCrossBandControlDiagramItem)
                return ((XRControl)selectedModel.XRObject).RootReport;
            if(selectedModel.XRObject is XRControl)
                return (((XRControl)selectedModel.XRObject)).Report;
            // Falls back to the nearest owner that is an XRControl, and returns null if there is
            // none.
            XRControl result = selectedModel.GetOwners()
                .Select(x => x.XRObject).OfType<XRControl>().FirstOrDefault();
            return result.With(x => x.Report);
        }
        public static BindingData GetBindingData(this XtraReportDiagramItem reportModel, GroupField field, FieldListNodeBase effectiveDataSource) {
            // Without a data-source node, the binding carries only the field name.
            if(effectiveDataSource == null)
                return new BindingData(null, field.FieldName);

            // For example, DataMember "Orders" with field "Amount" gives "Orders.Amount", and an
            // empty DataMember gives "Amount".
            string dataMember = string.IsNullOrEmpty(effectiveDataSource.DataMember) ? field.FieldName : effectiveDataSource.DataMember + "." + field.FieldName;

            var groupFieldNode = reportModel.FindDataMemberNode(effectiveDataSource.DataSource, dataMember);
            // Null when no node matches the built path.
            return groupFieldNode.With(x => x.BindingData);
        }
    }
}
