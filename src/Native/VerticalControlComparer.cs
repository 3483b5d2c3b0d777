/*
 * Orders report controls from top to bottom by their TopF coordinate. Callers use the shared
 * Instance, because the constructor is private.
 */
using System.Collections;
using System.Collections.Generic;
using DevExpress.XtraReports.UI;

namespace DevExpress.Xpf.Reports.UserDesigner.Native {
    class VerticalControlComparer : IComparer<XRControl> {
        public static readonly IComparer<XRControl> Instance = new VerticalControlComparer();

        VerticalControlComparer() { }

        int IComparer<XRControl>.Compare(XRControl x, XRControl y) {
            return Comparer.Default.Compare(x.TopF, y.TopF);
        }
    }
}
