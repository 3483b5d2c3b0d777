/*
 * Defines the scale and background elements of the report designer's rulers. Each one registers
 * its own default style key so a theme can give it a template. Each constructor hooks the element
 * to the diagram's render layer root through BindRenderLayerRootAdornerElement and asks the
 * adorner layer to round its bounds. The horizontal scale also takes its near padding from the
 * left adorner margin and refreshes it whenever that margin changes.
 */
using System.Windows;
using System.Windows.Controls;
using DevExpress.Mvvm.UI.Native;
using DevExpress.Xpf.Diagram;

namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram {
    public abstract class XRRulerScaleBase : RulerScaleBase {
        /// <summary>
        /// This only passes the orientation and diagram to RulerScaleBase; both scales derive from
        /// it.
        /// </summary>
        public XRRulerScaleBase(Orientation orientation, DiagramControl diagram) : base(orientation, diagram) { }
    }
    public class XRVerticalRulerScale : XRRulerScaleBase {
        static XRVerticalRulerScale() {
            var typeRegistrator = DependencyPropertyRegistrator<XRVerticalRulerScale>.New();
            typeRegistrator.OverrideDefaultStyleKey();
        }
        public XRVerticalRulerScale(XRDiagramControl diagram) : base(Orientation.Vertical, diagram) {
            diagram.BindRenderLayerRootAdornerElement(this);
            AdornerLayer.SetForceBoundsRounding(this, true);
        }
    }
    /// <summary>
    /// The vertical ruler's GetBounds detects this type to size the background column and to read
    /// its right border thickness.
    /// </summary>
    public class XRVerticalRulerScaleBackground : Border {
        static XRVerticalRulerScaleBackground() {
            var typeRegistrator = DependencyPropertyRegistrator<XRVerticalRulerScaleBackground>.New();
            typeRegistrator.OverrideDefaultStyleKey();
        }
        public XRVerticalRulerScaleBackground(XRDiagramControl diagram) {
            diagram.BindRenderLayerRootAdornerElement(this);
            AdornerLayer.SetForceBoundsRounding(this, true);
        }
    }
    /// <summary>
    /// The horizontal ruler's GetBounds has no special case for this type, so it gets the same row
    /// as the other horizontal adorners.
    /// </summary>
    public class XRHorizontalRulerScaleBackground : Border {
        static XRHorizontalRulerScaleBackground() {
            var typeRegistrator = DependencyPropertyRegistrator<XRHorizontalRulerScaleBackground>.New();
            typeRegistrator.OverrideDefaultStyleKey();
        }
        public XRHorizontalRulerScaleBackground(XRDiagramControl diagram) {
            diagram.BindRenderLayerRootAdornerElement(this);
            AdornerLayer.SetForceBoundsRounding(this, true);
        }
    }
    public class XRHorizontalRulerScale : XRRulerScaleBase {
        static XRHorizontalRulerScale() {
            var typeRegistrator = DependencyPropertyRegistrator<XRHorizontalRulerScale>.New();
            typeRegistrator.OverrideDefaultStyleKey();
        }
        internal override double GetNearPadding() {
            // Example: a left adorner margin of 12 gives a near padding of 12.
            return AdornerLayer.GetAdornerMargin(this).Left;
        }
        protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e) {
            base.OnPropertyChanged(e);
            // Padding is recomputed only when the adorner margin itself changes, which keeps the
            // drawn padding in step with GetNearPadding.
            if(e.Property == AdornerLayer.AdornerMarginProperty) {
                UpdatePadding();
            }
        }
        public XRHorizontalRulerScale(XRDiagramControl diagram) : base(Orientation.Horizontal, diagram) {
            diagram.BindRenderLayerRootAdornerElement(this);
            AdornerLayer.SetForceBoundsRounding(this, true);
        }
    }
}
