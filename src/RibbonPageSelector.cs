/*
 * A control whose only own state is a Ribbon dependency property holding a RibbonControl, null by
 * default. It overrides the default style key, so its appearance comes from the style registered
 * for this type.
 */
using DevExpress.Mvvm.UI.Native;
using DevExpress.Xpf.Ribbon;
using System.Windows;
using System.Windows.Controls;

namespace DevExpress.Xpf.Reports.UserDesigner {
    public class RibbonPageSelector : Control {
        public static readonly DependencyProperty RibbonProperty;
        static RibbonPageSelector() {
            // Registration runs once in the static constructor and assigns RibbonProperty through
            // the out parameter before any instance exists.
            DependencyPropertyRegistrator<RibbonPageSelector>.New()
                .Register(d => d.Ribbon, out RibbonProperty, default(RibbonControl))
                .OverrideDefaultStyleKey();
        }
        public RibbonControl Ribbon {
            get { return (RibbonControl)GetValue(RibbonProperty); }
            set { SetValue(RibbonProperty, value); }
        }
    }
}
