/*
 * Sets a component's public instance Name property, found by reflection, to a name built by the
 * designer host, and returns the same component so calls can be chained.
 */
using System.ComponentModel;
using System.Reflection;
using DevExpress.Mvvm.Native;
using DevExpress.Utils;
using static DevExpress.Xpf.Reports.UserDesigner.Native.ReportExtensions.DesignSite;

namespace DevExpress.Xpf.Reports.UserDesigner.Native {
	static class AssignNameExtension {
		public static T AssignName<T>(this T objectWithName, DesignerHost designerHost)
		where T : IComponent {
			Guard.ArgumentNotNull(objectWithName, "objectWithName");
			Guard.ArgumentNotNull(designerHost, "designerHost");
			// Both arguments must be non-null or Guard throws; a type with no public Name property
			// is returned unchanged.
			PropertyInfo property = objectWithName.GetType().GetProperty("Name", BindingFlags.Public | BindingFlags.Instance);
			if(property != null)
				property.SetValue(objectWithName,
					designerHost.With(x => x.CreateValidName(objectWithName)), null);
			return objectWithName;
		}
	}
}
