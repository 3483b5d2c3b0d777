/*
 * Connects the shared expression editor control to a CalculatedField held in ContextInstance. The
 * data source and data member come from that field, and the editor logic is the calculated-field
 * variant. The field-list selector gets the field's own binding path as its ExcludeValue.
 */
namespace DevExpress.Xpf.Reports.UserDesigner.Editors {
    using System;
    using System.Collections.Generic;
    using System.Windows;
    using System.Windows.Controls;
    using DevExpress.Data;
    using DevExpress.Data.ExpressionEditor;
    using DevExpress.Mvvm.UI;
    using DevExpress.Xpf.Editors;
    using DevExpress.Xpf.Grid;
    using DevExpress.Xpf.Reports.UserDesigner.FieldList;
    using DevExpress.Xpf.Reports.UserDesigner.Native.ReportExtensions;
    using DevExpress.XtraReports.UI;
    public class CalculatedFieldExpressionUITypeEditor : ReportDesignerExpressionEditorBase {
        protected override object GetDataSource() {
            return ((CalculatedField)ContextInstance).GetEffectiveDataSource();
        }
        protected override string GetDataMember() {
            return ((CalculatedField)ContextInstance).DataMember;
        }
        protected override ReportDesignerExpressionEditorLogicBase CreateExpressionEditorLogic(IExpressionEditor editor, object contextInstance, IEnumerable<IParameter> parameters, Func<UIElementCollection> getExpressionEditorCoreControlsFunc, Func<TextEdit> getDescriptionEditFunc) {
            // Passes the ContextInstance property, not the contextInstance argument, so the field
            // read is the one current when the logic is created.
            return new CalculatedFieldExpressionEditorLogic(editor, ContextInstance, parameters, getExpressionEditorCoreControlsFunc, getDescriptionEditFunc);
        }
        protected override IChildNodesSelector CreateFieldListChildNodesSelector() {
            var calculatedField = (CalculatedField)ContextInstance;
            // The path is the field name, prefixed by the data member when one is set: DataMember
            // "Orders" with Name "calcTotal" gives "Orders.calcTotal", and an empty DataMember
            // gives "calcTotal".
            var childNodesSelector = new FieldListChildNodesSelector() {
                ExcludeValue = new BindingData(calculatedField.GetEffectiveDataSource(), 
                    string.IsNullOrEmpty(calculatedField.DataMember) ? 
                        calculatedField.Name : calculatedField.DataMember + "." + calculatedField.Name)
            };
            return childNodesSelector;
        }
    }
}
