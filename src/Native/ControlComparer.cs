/*
 * Orders report controls so that sub-bands sort after all other controls, with tab order deciding
 * within each group.
 */
using System.Collections.Generic;
using DevExpress.XtraReports.UI;

namespace DevExpress.Xpf.Reports.UserDesigner.Native
{
	public class ControlComparer : IComparer<XRControl>
	{
		public int Compare(XRControl x, XRControl y)
		{
			if(!(x is SubBand) && y is SubBand)
				return -1;
			if(x is SubBand && !(y is SubBand))
				return 1;
			return x.CompareTabOrder(y);
		}
	}
}
