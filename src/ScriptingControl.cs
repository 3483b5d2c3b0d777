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
