/*
 * Finds where a new band belongs among the existing bands by rebuilding them in a scratch report.
 * The report's own band collection decides the position, and the index that Add returns is passed
 * on.
 */
using System.Collections.Generic;
using DevExpress.XtraReports.UI;

namespace DevExpress.Xpf.Reports.UserDesigner.Native.ReportExtensions {
    public static class BandsSorter {
        public static int GetBandInsertIndex(IList<Band> bands, Band newBand) {
            var report = new XtraReport();
            foreach (var band in bands) {
                report.Bands.Add(CreateBandFetch(band));
            }
            var newBandFetch = CreateBandFetch(newBand);
            return report.Bands.Add(newBandFetch);
        }

        /// <summary>
        /// Copies only the band kind and level into a fresh band, so the scratch report never takes
        /// ownership of the real bands.
        /// </summary>
        static Band CreateBandFetch(Band band) {
            Band newBand = XtraReport.CreateBand(band.BandKind);
            newBand.LevelInternal = band.LevelInternal;
            return newBand;
        }
    }
}
