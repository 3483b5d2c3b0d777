/*
 * Builds, on first use, the shared base style for designer windows that the tabbed and ribbon
 * styles inherit from. It turns on layout rounding, sets the size, attaches a behaviors template,
 * and binds flow direction to the designer's. The style is cached in a static field and returned
 * unchanged by the markup extension.
 */
using System;
using System.Windows;
using System.Windows.Markup;
using System.Windows.Data;
using System.Windows.Controls;

using DevExpress.Xpf.Reports.UserDesigner.Native;

using DevExpress.XtraReports.UserDesigner;
using DevExpress.Xpf.Core;
using DevExpress.Mvvm.Native;
using DevExpress.Mvvm.UI;
using DevExpress.Mvvm.UI.Interactivity;

namespace DevExpress.Xpf.Reports.UserDesigner {
    public class ReportDesignerWindowStyleExtension : MarkupExtension {
        static Style style;
        public static Style Style {
            get {
                if (style == null) {
                    style = new Style(typeof(DXWindow));
                    style.Setters.Add(new Setter(FrameworkElement.UseLayoutRoundingProperty, true));
                    // Width 1280 and height 860 are plain style values, so a window's local values
                    // override them.
                    style.Setters.Add(new Setter(FrameworkElement.WidthProperty, 1280d));
                    style.Setters.Add(new Setter(FrameworkElement.HeightProperty, 860d));
                    // The behaviors come from a DataTemplate built from a type, so each styled
                    // window gets its own behavior instances.
                    style.Setters.Add(new Setter(Interaction.BehaviorsTemplateProperty, XamlTemplateHelper.CreateDataTemplate(typeof(ReportDesignerWindowBehaviorsTemplate))));
                    // The path is built from property names as "Designer.FlowDirection" and has no
                    // Source, so it resolves against the window's DataContext and only works when
                    // that is a ReportDesignerWindowDataContext; OneWay means the designer's
                    // direction flows to the window, never back.
                    style.Setters.Add(new Setter(FrameworkElement.FlowDirectionProperty, new Binding(ExpressionHelper.GetPropertyName<ReportDesignerWindowDataContext, ReportDesigner>(x => x.Designer) + "." + FrameworkElement.FlowDirectionProperty.Name) { Mode = BindingMode.OneWay }));
                }
                return style;
            }
        }
        public override object ProvideValue(IServiceProvider serviceProvider) { return Style; }
    }
}
