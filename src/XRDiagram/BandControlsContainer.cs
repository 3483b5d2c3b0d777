/*
 * A SubBand whose height passes through to an owner band; without an owner it reports 0.
 */
using System.Drawing.Imaging;
using System.Drawing.Printing;
using DevExpress.XtraReports.UI;

namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram {
	public class BandControlsContainer : SubBand {
		internal Band Owner { get; set; }
		public XRControlCollection OwnerControls { get { return Owner.Controls; } }
		public void Initialize(Band ownerBand) {
			Owner = ownerBand;
		}

		public override float HeightF {
			get { return Owner == null ? 0 : Owner.HeightF; }
			// Without an owner, the set is ignored.
			set { if(Owner != null) Owner.HeightF = value; }
		}
	}
}
