/*
 * Places the report designer's rulers outside the content. The vertical ruler fills a column
 * RulerWidth wide to the left of the scale's left edge, and the horizontal ruler fills a row
 * RulerWidth high above the scale's top. Each ruler remembers an edge from its scale adorner and
 * an optional border width from its background, then reuses them for the other adorners it lays
 * out. Positions are therefore correct only after those elements have been measured.
 */
using System.Windows;
using DevExpress.Diagram.Core;
using DevExpress.Xpf.Diagram;
using DevExpress.Diagram.Core.Native;

namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram {
    public class XRVerticalRuler : VerticalRuler {
        double baseLeft;
        double borderThickness;
        public XRVerticalRuler(XRDiagramControl diagram) : base(diagram) { }
        internal override Rect GetBounds(AdornerLayer.Adorner adorner) {
            var result = base.GetBoundsDefault(adorner);
            var rulerWidth = ((XRDiagramControl)diagram).RulerWidth;
            var layerWidth = (adorner.AdornerElement as XRVerticalRulerScaleBackground);
            if(layerWidth!=null) {
                borderThickness = layerWidth.BorderThickness.Right;
                // The background spans from RulerWidth left of the default bounds up to their
                // original left edge; for example, Left 100 and RulerWidth 20 give 80 to 100. Its
                // right border width is kept for the adorners that follow.
                return result.SetLeft(result.Left - rulerWidth).SetRight(result.Left);
            }
            if(adorner.AdornerElement is BandHeaderAdorner) {
                // Band headers keep their default bounds.
                return result;
            }
            if(adorner.AdornerElement is XRVerticalRulerScale) {
                baseLeft = result.Left;
            }
            var thickness = borderThickness;
            // Example: with RulerWidth 20, a border of 1 and baseLeft 100, the width is 19 and the
            // left edge is 80, so the adorner ends one unit short of the content edge.
            result = OrientationKind.Horizontal.SetSize(result, rulerWidth - thickness);
            result = OrientationKind.Horizontal.SetLocation(result, baseLeft - rulerWidth);
            return result;
        }
    }
    public class XRHorizontalRuler : HorizontalRuler {
        double baseTop;
        public XRHorizontalRuler(XRDiagramControl diagram) : base(diagram) { }
        internal override Rect GetBounds(AdornerLayer.Adorner adorner) {
            var rulerWidth = ((XRDiagramControl)diagram).RulerWidth;
            var result = base.GetBoundsDefault(adorner);
            if(adorner.AdornerElement is XRHorizontalRulerScale) {
                baseTop = result.Top;
            }
            result = OrientationKind.Vertical.SetSize(result, rulerWidth);
            // Example: with RulerWidth 20 and baseTop 50, the height is 20 and the top is 30,
            // ending at the scale's top; no border width is subtracted here.
            result = OrientationKind.Vertical.SetLocation(result, baseTop - rulerWidth);
            return result;
        }
    }
}
