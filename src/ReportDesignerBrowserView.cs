/*
 * Declares a documents view for the browser-style designer that adds three dependency properties:
 * a style for newly opened windows, whether the window closes when its last tab closes, and a
 * hidden tab drag-and-drop mode. The static constructor registers all three properties and
 * overrides the default style key, so a theme style keyed to this type applies. The CLR properties
 * read and write through GetValue and SetValue, so XAML bindings and styles can set them.
 */
using System.Windows;
using System.ComponentModel;
using System.Windows.Controls;
using DevExpress.Utils;
using DevExpress.Mvvm.UI;
using System.Windows.Markup;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Ribbon;
using DevExpress.Xpf.Reports.UserDesigner.Native;
using DevExpress.Mvvm.UI.Native;
using DevExpress.Xpf.Layout.Core;
namespace DevExpress.Xpf.Reports.UserDesigner {
    public class ReportDesignerBrowserView : ReportDesignerDocumentsViewBase {
        public static readonly DependencyProperty NewWindowStyleProperty;
        public static readonly DependencyProperty CloseWindowWhenLastTabIsClosedProperty;
        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
        public static readonly DependencyProperty TabDragDropModeProperty;
        /// <summary>
        /// Each Register call assigns its static field through out before any instance exists; the
        /// defaults are a null style, closing enabled, and Document drag mode.
        /// </summary>
        static ReportDesignerBrowserView() {
            DevExpress.Mvvm.UI.Native.DependencyPropertyRegistrator<ReportDesignerBrowserView>.New()
                .Register(d => d.NewWindowStyle, out NewWindowStyleProperty, (Style)null)
                .Register(d => d.CloseWindowWhenLastTabIsClosed, out CloseWindowWhenLastTabIsClosedProperty, true)
                .Register(d => d.TabDragDropMode, out TabDragDropModeProperty, TabControlDragDropMode.Document)
                .OverrideDefaultStyleKey();
        }
        public bool CloseWindowWhenLastTabIsClosed {
            get { return (bool)GetValue(CloseWindowWhenLastTabIsClosedProperty); }
            set { SetValue(CloseWindowWhenLastTabIsClosedProperty, value); }
        }
        public Style NewWindowStyle {
            get { return (Style)GetValue(NewWindowStyleProperty); }
            set { SetValue(NewWindowStyleProperty, value); }
        }
        /// <summary>
        /// Hidden from the designer and IntelliSense by the attributes, but still settable from
        /// code or XAML.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
        public TabControlDragDropMode TabDragDropMode {
            get { return (TabControlDragDropMode)GetValue(TabDragDropModeProperty); }
            set { SetValue(TabDragDropModeProperty, value); }
        }
    }
}
