/*
 * The scripts view of a report: its template (Themes/DocumentViews.xaml) edits the script of the
 * report that ReportModel shows through the scripting model of the document that owns it; when the
 * model places the cursor (on a new or chosen event handler), the editor PART_Editor gets it.
 */
using System.Windows;
using System.Windows.Controls;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;
using DevExpress.Xpf.Reports.UserDesigner.Native;

namespace DevExpress.Xpf.Reports.UserDesigner {
    public class ScriptingControl : System.Windows.Controls.Control {
        public static readonly DependencyProperty ReportModelProperty;
        static ScriptingControl() {
            DevExpress.Mvvm.UI.Native.DependencyPropertyRegistrator<ScriptingControl>.New().Register(x => x.ReportModel, out ReportModelProperty, null, (x, e) => x.OnReportModelChanged(e)).OverrideDefaultStyleKey();
        }
        public XtraReportDiagramItem ReportModel {
            get { return (XtraReportDiagramItem)GetValue(ReportModelProperty); }
            set { SetValue(ReportModelProperty, value); }
        }
        TextBox editor;
        public override void OnApplyTemplate() {
            base.OnApplyTemplate();
            editor = GetTemplateChild("PART_Editor") as TextBox;
        }
        static ScriptingModel GetScriptingModel(object reportModel) {
            var document = reportModel == null ? null : ((XtraReportDiagramItem)reportModel).ReportModelOwner as ReportDesignerDocument;
            return document == null ? null : document.ScriptingModel;
        }
        void OnReportModelChanged(DependencyPropertyChangedEventArgs e) {
            var oldModel = GetScriptingModel(e.OldValue);
            if(oldModel != null)
                oldModel.ChangeCursorPosition -= MoveCursor;
            var newModel = GetScriptingModel(e.NewValue);
            if(newModel != null)
                newModel.ChangeCursorPosition += MoveCursor;
        }
        void MoveCursor(int position) {
            if(editor == null)
                return;
            editor.Focus();
            editor.CaretIndex = position;
        }
    }
}
