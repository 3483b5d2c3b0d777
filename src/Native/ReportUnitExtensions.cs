/*
 * Maps a report's measurement unit to a diagram ruler unit. Inches and pixels use copies of the
 * stock units whose step data stops at zoom level 1. Millimeters use the stock unit unchanged, and
 * any other unit falls back to pixels.
 */
using System.Linq;
using DevExpress.Diagram.Core;
using DevExpress.XtraReports.UI;

namespace DevExpress.Xpf.Reports.UserDesigner.Native {
    public static class ReportUnitExtensions {
        /// <summary>
        /// TakeWhile stops at the first step whose zoom is above 1, so any later entries at or
        /// below 1 are dropped as well; the steps are assumed to be sorted by zoom.
        /// </summary>
        static readonly MeasureUnit inches = new MeasureUnit(MeasureUnits.Inches.Dpi, MeasureUnits.Inches.Multiplier, MeasureUnits.Inches.Name,
                                                             MeasureUnits.Inches.StepsData.TakeWhile(x => x.ZoomLevel <= 1).ToArray());

        static readonly MeasureUnit pixels = new MeasureUnit(MeasureUnits.Pixels.Dpi, MeasureUnits.Pixels.Multiplier, MeasureUnits.Pixels.Name,
                                                             MeasureUnits.Pixels.StepsData.TakeWhile(x => x.ZoomLevel <= 1).ToArray());

        public static MeasureUnit ToMeasureUnit(this ReportUnit unit) {
            switch (unit) {
                case ReportUnit.HundredthsOfAnInch: return inches;
                case ReportUnit.TenthsOfAMillimeter: return MeasureUnits.Millimeters;
                default: return pixels;
            }
        }
    }
}
