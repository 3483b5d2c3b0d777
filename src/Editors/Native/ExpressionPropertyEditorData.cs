/*
 * Property editor data extended with the ExpressionEditorContext that
 * ExpressionPropertyDataConverter builds for the selected component.
 */
namespace DevExpress.Xpf.Reports.UserDesigner.Editors.Native {
    using DevExpress.Data.Controls.ExpressionEditor;
    using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;
    public class ExpressionPropertyEditorData : PropertyEditorData {
        public ExpressionEditorContext ExpressionEditorContext {
            get;
            set;
        }
    }
}
