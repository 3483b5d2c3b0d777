/*
 * Accepts a band as a cross-band control's end band when pairing it with the control's current
 * start band passes AreValidBandIndexes.
 */
using DevExpress.XtraReports.UI;

namespace DevExpress.Xpf.Reports.UserDesigner.Native {
	public class AvailableEndBandConverter : AvailableBandsConverter {
		#region AvailableBandsConverter
		protected override bool IsValidIndex(Band band, XRCrossBandControl crossBandControl) {
			return crossBandControl.AreValidBandIndexes(crossBandControl.StartBand, band);
		}
		#endregion
	}
}
