/*
 * The scripts view of a report: its template (Themes/DocumentViews.xaml) edits, in a code view, the
 * script of the report that ReportModel shows through the scripting model of the document that owns
 * it; the view's behaviors move its cursor where the model places it (on a new or chosen event
 * handler) and to an error double-clicked in the list of errors.
 */
using System.Windows;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;
using DevExpress.Xpf.Reports.UserDesigner.Native;

namespace DevExpress.Xpf.Reports.UserDesigner {
    public class ScriptingControl : System.Windows.Controls.Control {
        public static readonly DependencyProperty ReportModelProperty;
        static ScriptingControl() {
            DevExpress.Mvvm.UI.Native.DependencyPropertyRegistrator<ScriptingControl>.New().Register(x => x.ReportModel, out ReportModelProperty, null).OverrideDefaultStyleKey();
        }
        public XtraReportDiagramItem ReportModel {
            get { return (XtraReportDiagramItem)GetValue(ReportModelProperty); }
            set { SetValue(ReportModelProperty, value); }
        }
    }
}
