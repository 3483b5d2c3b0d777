/*
 * Returns, as a XAML markup extension, a cached style for ribbon designer windows that adds no
 * setters of its own. It is BasedOn the common designer window style, so ribbon windows get the
 * same size, rounding, behaviors and flow direction.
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
using DevExpress.Xpf.Ribbon;

namespace DevExpress.Xpf.Reports.UserDesigner {
    public class ReportDesignerRibbonWindowStyleExtension : MarkupExtension {
        static Style style;
        public static Style Style {
            get {
                // Created once on first read and then reused for every caller.
                if (style == null) {
                    style = new Style(typeof(DXRibbonWindow), ReportDesignerWindowStyleExtension.Style);
                }
                return style;
            }
        }
        public override object ProvideValue(IServiceProvider serviceProvider) { return Style; }
    }
}
