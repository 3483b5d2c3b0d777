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
			PropertyInfo property = objectWithName.GetType().GetProperty("Name", BindingFlags.Public | BindingFlags.Instance);
			string name = designerHost.With(x => x.CreateValidName(objectWithName));
			if(property != null)
				property.SetValue(objectWithName, name, null);
			// The site carries the name too (a style's Name is its own), so the report explorer shows it and the host counts it.
			if(objectWithName.Site != null)
				objectWithName.Site.Name = name;
			return objectWithName;
		}
	}
}
