/*
 * Accepts a band as a cross-band control's start band when pairing it with the control's current
 * end band passes AreValidBandIndexes.
 */
using DevExpress.XtraReports.UI;

namespace DevExpress.Xpf.Reports.UserDesigner.Native {
	public class AvailableStartBandConverter : AvailableBandsConverter {
		#region AvailableBandsConverter
		protected override bool IsValidIndex(Band band, XRCrossBandControl crossBandControl) {
			return crossBandControl.AreValidBandIndexes(band, crossBandControl.EndBand);
		}
		#endregion
	}
}
