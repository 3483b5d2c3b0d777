/*
 * The name under which a component's kind is shown, as in the report explorer: the display name
 * its type declares, or else the type's name.
 */
using System.ComponentModel;

namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram {
	public static class ComponentDisplayNameExtensions {
		public static string GetDisplayName(this IComponent component) {
			if(component == null)
				return null;
			var attribute = (DisplayNameAttribute)TypeDescriptor.GetAttributes(component.GetType())[typeof(DisplayNameAttribute)];
			return attribute != null && !string.IsNullOrEmpty(attribute.DisplayName) ? attribute.DisplayName : component.GetType().Name;
		}
	}
}
