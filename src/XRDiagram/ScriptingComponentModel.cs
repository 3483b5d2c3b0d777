/*
 * Read-only display models for the scripting UI: one for a scriptable component and one for a
 * single event with its default suffix.
 */
using System.ComponentModel;
using DevExpress.Mvvm.Native;
using DevExpress.Utils;
using DevExpress.XtraPrinting.Native;
using DevExpress.XtraReports;

namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram {
	public class ScriptingComponentModel : ImmutableObject {
		public ScriptingComponentModel(IScriptable scriptable) {
			Guard.ArgumentNotNull(scriptable, "scriptable");
			Scriptable = scriptable;
		}
        public IScriptable Scriptable { get; private set; }
        public string Name {
            // Falls back to an empty string when the scriptable object is not a component, has no
            // site, or its site has no name.
            get { return (Scriptable as IComponent).With(x => x.Site).With(x => x.Name) ?? ""; }
        }
        public string TypeName {
            // Derived from the runtime type, so subclasses show their own display name.
            get { return DisplayTypeNameHelper.GetDisplayTypeName(Scriptable.GetType()); }
        }
	}
    /// <summary>
    /// Keeps the display name separate from the event name, together with the suffix used by
    /// default.
    /// </summary>
    public class ScriptingEventModel : ImmutableObject {
        public ScriptingEventModel(string displayName, string eventName, string defaultSuffix) {
            DisplayName = displayName;
            EventName = eventName;
            DefaultSuffix = defaultSuffix;
        }
        public string DisplayName { get; private set; }
        public string EventName { get; private set; }
        public string DefaultSuffix { get; private set; }
    }
}
