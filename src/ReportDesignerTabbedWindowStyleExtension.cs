/*
 * Returns, as a XAML markup extension, one shared style for tabbed designer windows that builds on
 * the common designer window style and hides the window title and icon.
 */
using System;
using System.Windows;
using System.Windows.Markup;
using System.Drawing.Design;

using DevExpress.XtraPrinting;
using DevExpress.Xpf.Printing;
using DevExpress.Xpf.Reports.Design;

using DevExpress.XtraReports.Design;
using DevExpress.XtraReports.UI;
using DevExpress.XtraReports.UserDesigner;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Reports.UserDesigner.Native;
using DevExpress.Xpf.Reports.UserDesigner;

namespace DevExpress.Xpf.Reports.UserDesigner {
    public class ReportDesignerTabbedWindowStyleExtension : MarkupExtension {
        static Style style;
        public static Style Style {
            get {
                // Built on first read and then cached in the static field, so every caller shares
                // one Style instance.
                if (style == null) {
                    // BasedOn the common window style, so its size, layout rounding, behaviors and
                    // flow-direction binding carry over; reading it may build that style first.
                    style = new Style(typeof(DXTabbedWindow), ReportDesignerWindowStyleExtension.Style);
                    style.Setters.Add(new Setter(DXWindow.ShowTitleProperty, false));
                    style.Setters.Add(new Setter(DXWindow.ShowIconProperty, false));
                }
                return style;
            }
        }
        /// <summary>
        /// Ignores the service provider, so every XAML use gets the cached style.
        /// </summary>
        public override object ProvideValue(IServiceProvider serviceProvider) { return Style; }
    }
}
