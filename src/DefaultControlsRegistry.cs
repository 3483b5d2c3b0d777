/*
 * Lets callers subscribe to a static RegisterControls event. When the designer calls
 * RaiseRegisterControls with a control-model factory, every subscriber is notified with that
 * factory and the report taken from its report item. Handlers live in one static delegate field
 * shared by all designers, so a handler stays registered until it is removed.
 */
using System;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;
using DevExpress.XtraReports.UI;
using DevExpress.Mvvm.Native;

namespace DevExpress.Xpf.Reports.UserDesigner {
    public class DefaultControlsRegistry {
		static EventHandler<RegisterControlsEventArgs> dom;
		internal static void RaiseRegisterControls(XRControlModelFactory factory) {
			// Handlers always get a null sender, and the report passed is
			// factory.ReportItem.XRObject.
			dom.Do(x => x.Invoke(null, new RegisterControlsEventArgs(factory.ReportItem.XRObject, factory)));
		}
		public static event EventHandler<RegisterControlsEventArgs> RegisterControls {
			add {
				EventHandler<RegisterControlsEventArgs> d = dom;
				EventHandler<RegisterControlsEventArgs> eventHandler;
				// The combine is retried until no other thread has changed dom between the read
				// and the swap, so concurrent adds or removes are not lost.
				do {
					eventHandler = d;
					EventHandler<RegisterControlsEventArgs> value2 = (EventHandler<RegisterControlsEventArgs>)Delegate.Combine(eventHandler, value);
					d = System.Threading.Interlocked.CompareExchange(ref dom, value2, eventHandler);
				} while ((object)d != eventHandler);
			}
			remove {
				EventHandler<RegisterControlsEventArgs> d = dom;
				EventHandler<RegisterControlsEventArgs> eventHandler;
				do {
					eventHandler = d;
					EventHandler<RegisterControlsEventArgs> value2 = (EventHandler<RegisterControlsEventArgs>)Delegate.Remove(eventHandler, value);
					d = System.Threading.Interlocked.CompareExchange(ref dom, value2, eventHandler);
				} while ((object)d != eventHandler);
			}
		}
    }
    public class RegisterControlsEventArgs : EventArgs {
		public XRControlModelFactory Factory { get; private set; }
		public XtraReport Report { get; private set; }
		public RegisterControlsEventArgs(XtraReport report, XRControlModelFactory factory) {
			Report = report;
			Factory = factory;
		}
	}
}
