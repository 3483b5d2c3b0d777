/*
 * Geometry helpers for layout commands on report controls. They average values, check whether a
 * bottom edge fits in a band, and compute the offset that centres a selection inside the primary
 * control's parent.
 */
using System.Collections.Generic;
using System.Drawing;
using DevExpress.XtraPrinting.Native;
using DevExpress.XtraReports.UI;

namespace DevExpress.Xpf.Reports.UserDesigner.Native {
    static class XRControlLayoutHelper {
        internal static float CalculateAverageValue(float[] values) {
            // An empty array gives 0 instead of dividing by zero; for example, {2, 4, 9} gives 15
            // / 3 = 5.
            if(values.Length == 0)
                return 0f;
            float average = 0f;
            for(int i = 0; i < values.Length; i++)
                average += values[i];
            return average / values.Length;
        }

        internal static bool CanChangeBandHeight(Band band, float bottom) {
            // No band means no limit. Otherwise the result is true only when bottom is within the
            // band height; for example, bottom 40 fits a band of height 50.
            return band == null || bottom <= band.HeightF;
        }

        internal static PointF GetCenterOffset(XRControl primaryControl, IEnumerable<XRControl> selectedControls) {
            RectangleF unionRectangle = GetUnionRectangle(selectedControls);
            RectangleF parentRectangle = GetComponentRectangle(primaryControl.Parent);
            // The parent rectangle is moved to the origin, so only its size affects the centring.
            parentRectangle.Location = PointF.Empty;
            RectangleF alignedRectangle = RectHelper.AlignRectangleF(unionRectangle, parentRectangle, ContentAlignment.MiddleCenter);
            // Cross-band controls move only horizontally, so their vertical offset is 0.
            if(primaryControl is XRCrossBandControl)
                return new PointF(alignedRectangle.Left - unionRectangle.Left, 0f);
            // Example: a union at (10,20) sized 40x10 in a 100x50 parent is centred at (30,20),
            // which gives an offset of (20,0).
            return new PointF(alignedRectangle.Left - unionRectangle.Left, alignedRectangle.Top - unionRectangle.Top);
        }

        static RectangleF GetComponentRectangle(XRControl control) {
            Band band = control as Band;
            if(band != null)
                return band.GetClientRectangle();
            // A null parent gives an empty rectangle.
            if(control == null)
                return RectangleF.Empty;
            return control.BoundsF;
        }

        static RectangleF GetUnionRectangle(IEnumerable<XRControl> controls) {
            RectangleF result = RectangleF.Empty;
            foreach(XRControl control in controls) {
                // A result that is still empty, for example after a zero-size first control, is
                // replaced rather than unioned, so it never stretches the union toward the origin.
                if(result.IsEmpty)
                    result = control.BoundsF;
                else
                    result = RectangleF.Union(result, control.BoundsF);
            }
            return result;
        }
    }
}
