/*
 * A panel that lays all its children over one another at full size. It switches between caption
 * mode and icon mode depending on the height it is offered. Below 38 units it centers itself,
 * collapses CaptionVisibility and makes IconVisibility visible. Otherwise it stretches and
 * reverses the two. The switch happens during every measure pass, so resizing a band flips the
 * mode automatically.
 */
using System;
using System.Linq;
using DevExpress.Mvvm.UI.Native;
using System.Windows;
using DevExpress.Xpf.Editors.Helpers;
using DevExpress.Mvvm.Native;
using System.Windows.Controls;
using DevExpress.Xpf.Printing.Native;

namespace DevExpress.Xpf.Reports.UserDesigner.Native {
    public class BandCaptionPanel : Panel {
        const double MinTextLength = 38;
        #region static
        public static readonly DependencyProperty CaptionVisibilityProperty;
        public static readonly DependencyProperty IconVisibilityProperty;
        static BandCaptionPanel() {
            // The defaults match caption mode. The panel ignores hit testing, so pointer input
            // goes to the elements behind it, and it aligns left unless told otherwise.
            var dProp = DependencyPropertyRegistrator<BandCaptionPanel>.New()
                .Register(d => d.CaptionVisibility, out CaptionVisibilityProperty, Visibility.Visible)
                .Register(d => d.IconVisibility, out IconVisibilityProperty, Visibility.Collapsed)
                .OverrideMetadata(IsHitTestVisibleProperty, false)
                .OverrideMetadata(HorizontalAlignmentProperty, HorizontalAlignment.Left);
        }

        #endregion
        public BandCaptionPanel() {
        }
        public Visibility CaptionVisibility {
            get { return (Visibility)GetValue(CaptionVisibilityProperty); }
            set { SetValue(CaptionVisibilityProperty, value); }
        }
        public Visibility IconVisibility {
            get { return (Visibility)GetValue(IconVisibilityProperty); }
            set { SetValue(IconVisibilityProperty, value); }
        }
        protected override Size MeasureOverride(Size constraint) {
            // A height of 30 takes the icon branch. A height of 38 or more, including an unbounded
            // height, keeps the caption.
            if(constraint.Height < MinTextLength) {
                VerticalAlignment = VerticalAlignment.Center;
                CaptionVisibility = Visibility.Collapsed;
                IconVisibility = Visibility.Visible;
            }
            else {
                VerticalAlignment = VerticalAlignment.Stretch;
                CaptionVisibility = Visibility.Visible;
                IconVisibility = Visibility.Collapsed;
            }
            double maxWidth = 0d;
            double maxHeight = 0d;
            // Collapsed children are skipped, and each of the rest is measured against the full
            // constraint. The desired size is the largest width and the largest height among them.
            foreach(var element in Children.Cast<UIElement>().Where(x => x.Visibility != Visibility.Collapsed)) {
                element.Measure(constraint);
                maxWidth = Math.Max(maxWidth, element.DesiredSize.Width);
                maxHeight = Math.Max(maxHeight, element.DesiredSize.Height);
            }
            return new Size(maxWidth, maxHeight);
        }
        protected override Size ArrangeOverride(Size finalSize) {
            // Every child, collapsed or not, gets the whole final rectangle at the origin, so the
            // children overlap instead of stacking.
            foreach(UIElement element in Children) {
                element.Arrange(new Rect(new Point(), finalSize));
            }
            return finalSize;
        }
    }
}
