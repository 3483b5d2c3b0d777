/*
 * Declares the classic designer view, which adds no members and only overrides its default style
 * key for theme lookup.
 */
using DevExpress.Xpf.Reports.UserDesigner.Native;
using DevExpress.Mvvm.UI.Native;
namespace DevExpress.Xpf.Reports.UserDesigner {
    public class ReportDesignerClassicView : ReportDesignerDocumentsViewBase {
        static ReportDesignerClassicView() {
            DependencyPropertyRegistrator<ReportDesignerClassicView>.New()
                .OverrideDefaultStyleKey();
        }
    }
}
