/*
 * Orders report controls from left to right by their left edge, for the horizontal spacing
 * commands (VerticalControlComparer orders them from top to bottom).
 */
using System.Collections;
using System.Collections.Generic;
using DevExpress.XtraReports.UI;

namespace DevExpress.Xpf.Reports.UserDesigner.Native {
    class HorizontalControlComparer : IComparer<XRControl> {
        public static readonly IComparer<XRControl> Instance = new HorizontalControlComparer();

        HorizontalControlComparer() { }

        int IComparer<XRControl>.Compare(XRControl x, XRControl y) {
            return Comparer.Default.Compare(x.LeftF, y.LeftF);
        }
    }
}
