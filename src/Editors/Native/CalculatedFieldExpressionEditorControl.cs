/*
 * Supplies the expression editor used for a calculated field, taking the data source and data
 * member from the field being edited. That field's own full path is removed both from the
 * autocomplete columns and, through the child node selector, from the field tree, so the editor
 * never lists the field it is editing. Both exclusions rely on GetFullPath producing the same
 * string that field list nodes carry as their binding member.
 */
using System.Collections.Generic;
using System.Linq;
using DevExpress.DataAccess.Native.ExpressionEditor;
using DevExpress.Mvvm.Native;
using DevExpress.Xpf.Mvvm.Native;
using DevExpress.Xpf.DataAccess.Native.Editors;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;
using DevExpress.XtraReports.UI;
using DevExpress.Data.Controls.ExpressionEditor;
using Data = DevExpress.Data;
using OperatorBase = DevExpress.Data.Controls.ExpressionEditor.OperatorBase;
using DevExpress.Xpf.Reports.UserDesigner.FieldList;
using DevExpress.Xpf.Reports.UserDesigner.Native.ReportExtensions;
using DevExpress.Xpf.Reports.UserDesigner.Localization;
using DevExpress.Xpf.Reports.UserDesigner.FieldList.Native;
using DevExpress.Xpf.Reports.UserDesigner.GroupSort.Native;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram.Native;
using DevExpress.Xpf.Reports.UserDesigner.FieldList.NativeMvvm;
using DevExpress.Xpf.Grid;

namespace DevExpress.Xpf.Reports.UserDesigner.Editors.Native {
    public class CalculatedFieldExpressionEditorControl : ReportDesignerExpressionEditorControlBase {
        protected internal override object GetDataSource() {
            return ContextInstance.GetEffectiveDataSource();
        }
        protected internal override string GetDataMember() {
            return ContextInstance.With(x => x.DataMember);
        }
        protected override IEnumerable<FieldListNodeBase> FilterAutoCompleteItems(IEnumerable<FieldListNodeBase> autoCompleteItems) {
            // The base filter removes data source nodes first, and then any node whose
            // BindingData.Member equals this path is dropped. For example, with DataMember
            // "Orders" and Name "Total", the node bound to "Orders.Total" is excluded.
            string calculatedFieldFullPath = GetFullPath();
            return base.FilterAutoCompleteItems(autoCompleteItems).Where(x => calculatedFieldFullPath != x.BindingData.Member);
        }
        protected override IChildNodesSelector GetChildNodeSelector() {
            // The field is paired with the effective data source as ExcludeValue, so the field
            // tree hides the same field that the autocomplete filter removes.
            return new FieldListChildNodesSelector {
                ExcludeValue = new BindingData(ContextInstance.GetEffectiveDataSource(), GetFullPath()),
            };
        }
        /// <summary>
        /// Casts ContextInstance to CalculatedField, so any other component type throws here. An
        /// empty or null DataMember yields just the name, e.g. "Total".
        /// </summary>
        string GetFullPath() {
            return string.IsNullOrEmpty(ContextInstance.DataMember) ?
                ((CalculatedField)ContextInstance).Name :
                ContextInstance.DataMember + "." + ((CalculatedField)ContextInstance).Name;
        }
    }
}
