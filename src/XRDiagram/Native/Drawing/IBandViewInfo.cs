/*
 * Holds the per-band drawing state that the design surface reads when rendering a band. That state
 * covers bounds, watermark part, grid pattern, margins, expansion, zoom and viewport, and callers
 * assign it through public setters. The control list and the warning dictionaries are not stored
 * here; they are forwarded from the IBandControlsProvider given at construction.
 * ColumnBandViewInfo adds multi-column measurements, computed on every call from the band's
 * current width and DPI.
 */
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using DevExpress.XtraReports.UI;
using DevExpress.XtraReports.Design.Drawing;

namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram.Native.Drawing {
    public class BandViewInfo: IBandViewInfoEx, IBandViewInfo {
        readonly IBandControlsProvider bandControlsProvider;
        /// <summary>
        /// Each access goes back to the provider, so it always returns whatever list the provider
        /// currently exposes.
        /// </summary>
        public IList BandControls { get { return bandControlsProvider.BandControls; } }
        public Band Band { get; private set; }
        public RectangleF BandBoundsF { get; set; }
        public float WatermarkPartHeight { get; set; }
        public float WatermarkPartOffset { get; set; }
        public Image GridPattern { get; set; }
        public float GridPatternCellWidth { get; set; }
        public int LeftMargin { get; set; }
        public int RightMargin { get; set; }
        public bool Expanded { get; set; }
        public float ZoomFactor { get; set; }
        public double ViewportLeft { get; set; }

        public BandViewInfo(Band band, IBandControlsProvider bandControlsProvider) {
            Band = band;
            this.bandControlsProvider = bandControlsProvider;
        }

        public RectangleF ReportClientRectangle {
            get {
                // Comes from the band's root report, so all bands of one report return the same
                // rectangle.
                return Band.RootReport.ClientRectangleF;
            }
        }

        public Dictionary<XRControl, XRControlWarning> ControlsInfo { get { return bandControlsProvider.ControlsInfo; } }
        public Dictionary<XRControl, XRControlWarning> XBandControlsInfo { get { return bandControlsProvider.XBandControlsInfo; } }
    }

    class ColumnBandViewInfo : BandViewInfo, IColumnBandViewInfo {
        MultiColumn multiColumn;
        public string MultiColumnText { get; set; }

        public ColumnBandViewInfo(Band band, MultiColumn multiColumn, IBandControlsProvider bandControlsProvider)
            : base(band, bandControlsProvider) {
            this.multiColumn = multiColumn;
        }

        public float GetUsefulColumnWidth() {
            // Uses the band's current client width and DPI on every call, so the result follows
            // band resizes without being stored.
            return multiColumn.GetUsefulColumnWidth(Band.ClientRectangleF.Width, Band.Dpi);
        }

        public float GetColumnSpacing() {
            return multiColumn.GetColumnSpacingInDpi(Band.Dpi);
        }
    }
}
