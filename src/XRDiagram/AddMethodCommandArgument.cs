/*
 * Carries the scriptable component, event name and multi-model used by an add-method command; all
 * three are assigned only in the constructor and are read-only outside it.
 */
using DevExpress.Diagram.Core.Native;
using DevExpress.XtraReports;

namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram {
	public class AddMethodCommandArgument {
		public IScriptable ScriptableComponent { get; private set; }
		public string EventName { get; private set; }
        public IRaisePropertyChangedMultiModel MultiModel { get; private set; }
		public AddMethodCommandArgument(IScriptable scriptableComponent, string eventName, IRaisePropertyChangedMultiModel multiModel) {
			ScriptableComponent = scriptableComponent;
			EventName = eventName;
		    MultiModel = multiModel;
		}
	}
}
