/*
 * Mirrors the horizontal scroll bar of a scroll viewer when the bar's flow direction is not left
 * to right. After the template is applied, the bar's render transform is bound one way to its own
 * FlowDirection. A converter turns that direction into a horizontal flip or no transform.
 */
namespace DevExpress.Xpf.Reports.UserDesigner.Native {
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using System.Windows.Data;
    using System.Windows.Media;

    public class XRScrollViewer : ScrollViewer {
        public override void OnApplyTemplate() {
            base.OnApplyTemplate();
            ScrollBar horizontalScrollBar = GetTemplateChild("PART_HorizontalScrollBar") as ScrollBar;
            // A template without a PART_HorizontalScrollBar part is left unchanged.
            if(horizontalScrollBar == null) return;
            // Centering the origin makes the flip mirror the bar in place rather than around its
            // left edge.
            horizontalScrollBar.RenderTransformOrigin = new Point(0.5, 0.5);
            horizontalScrollBar.SetBinding(UIElement.RenderTransformProperty, new Binding() {
                Path = new PropertyPath(FlowDirectionProperty),
                Source = horizontalScrollBar,
                Mode = BindingMode.OneWay,
                Converter = new FlowDirectionToRenderTransformConverter()
            });
        }
        class FlowDirectionToRenderTransformConverter : IValueConverter {
            object IValueConverter.Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
                FlowDirection? flowDirection = value as FlowDirection?;
                if(flowDirection != null && flowDirection != FlowDirection.LeftToRight) {
                    // A scale of (-1, 1) flips the bar horizontally. LeftToRight, or a value that
                    // is not a FlowDirection, gives null, meaning no transform.
                    return new ScaleTransform(-1, 1);
                }
                return null;
            }
            object IValueConverter.ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
                throw new NotSupportedException();
            }
        }
    }
}
