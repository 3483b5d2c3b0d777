/*
 * Keeps an invalidator for each report control, obtained through a static WrappersManager that
 * uses the given factory to create one when needed; InvalidateDataBindings raises
 * DataBindingsInvalidated with empty arguments and does nothing when no handler is attached.
 */
using System;
using DevExpress.XtraReports.UI;
using System.ComponentModel.Design;
using DevExpress.XtraReports.Native;
namespace DevExpress.Xpf.Reports.UserDesigner.Native.ReportExtensions {
    public class XRControlInvalidator {
        public EventHandler DataBindingsInvalidated;
        static readonly WrappersManager<XRControl, XRControlInvalidator> invalidators = new WrappersManager<XRControl, XRControlInvalidator>();
        public static void GetInvalidator(XRControl xrControl, out XRControlInvalidator invalidator) {
            invalidator = invalidators.Wrap(xrControl, _ => new XRControlInvalidator());
        }
        public void InvalidateDataBindings() {
            if(DataBindingsInvalidated != null)
                DataBindingsInvalidated(this, EventArgs.Empty);
        }
    }
}
