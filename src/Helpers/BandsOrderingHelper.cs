/*
 * Finds a band's position in a report's band order, either for a band already in the report or for
 * one about to be added. For a new band it first sets the band's group or detail-report level,
 * which changes the band itself, then sorts the existing bands plus the new one by weighting
 * factor and returns its index.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DevExpress.Mvvm.Native;
using DevExpress.XtraReports.Native;
using DevExpress.XtraReports.UI;

namespace DevExpress.Xpf.Reports.UserDesigner.Helpers {
	public static class BandsOrderingHelper {
		public static int GetOrderedBandIndex(this XtraReportBase report, Band band) {
			return
				report.Bands.Contains(band) ?
				report.OrderedBands.Select((o, i) => new { i, o }).First(x => x.o == band).i :
				GetNewBandIndex(report, band);
		}
		static int GetNewBandIndex(XtraReportBase report, Band band) {
			// Copies the current bands into a new list and appends the new band, so the report's
			// own collection is not changed.
			var result = new List<Band>(report.Bands.Concat(band.Yield()));
			if(band is GroupHeaderBand)
				CalcNewGroupHeaderLevel(report, (GroupHeaderBand)band);
			else if(band is GroupFooterBand)
				CalcNewGroupFooterLevel(report, (GroupFooterBand)band);
			else if(band is DetailReportBand)
				CalcNewDetailReportLevel(report, (DetailReportBand)band);
			// The level has already been set at this point, so the sort sees the band in its final
			// state.
			result.Sort((b1, b2) => b1.GetWeightingFactor().CompareTo(b2.GetWeightingFactor()));
			return result.IndexOf(band);
		}
		static void CalcNewGroupHeaderLevel(XtraReportBase report, GroupHeaderBand band) {
			// A level of -1 is kept. Otherwise the header takes the index of the first headerless
			// group, or Groups.Count if there is none; for example, two groups where the second
			// has no header give level 1.
			if(band.Level == -1) return;
			var groupWithHeaderNull = report.Groups.FirstOrDefault(x => x.Header == null);
			band.Level = groupWithHeaderNull == null ? report.Groups.Count : report.Groups.IndexOf(groupWithHeaderNull);
		}
		static void CalcNewGroupFooterLevel(XtraReportBase report, GroupFooterBand band) {
			// A level-0 footer goes to the first group missing a header or a footer. Any other
			// level looks for the group whose header has that level, and SingleOrDefault throws if
			// more than one matches.
			var group = band.Level == 0
			   ? report.Groups.FirstOrDefault(x => x.Header == null || x.Footer == null)
			   : report.Groups.SingleOrDefault(x => x.Header != null && x.Header.Level == band.Level);
			// With no matching group, the footer gets Groups.Count, just past the existing groups.
			band.Level = group.Return(x => report.Groups.IndexOf(group), () => report.Groups.Count);
		}
		static void CalcNewDetailReportLevel(XtraReportBase report, DetailReportBand band) {
			band.Level = report.DetailReportBands.Count;
		}
	}
}
