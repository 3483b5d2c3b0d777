/*
 * Markup extension that yields one new instance of each colorizer class found by reflection in the
 * charts assembly.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Markup;
using DevExpress.XtraCharts;

namespace DevExpress.Xpf.Reports.UserDesigner.Native {
	public class AvailableColorizers : MarkupExtension {
		public override object ProvideValue(IServiceProvider serviceProvider) {
			// Activator.CreateInstance needs a public parameterless constructor. A new list and
			// new instances are built on every evaluation.
			return GetChartColorizerBaseTypeDescendants().Select(x => Activator.CreateInstance(x)).ToList();
		}
		static Type[] GetChartColorizerBaseTypeDescendants() {
			Assembly chartAssembly = typeof(DevExpress.XtraCharts.Native.Chart).Assembly;
			Type baseType = typeof(ChartColorizerBase);
			List<Type> notSuitableTypes = new List<Type>();
			Type[] types = chartAssembly.GetTypes();
			List<Type> foundedTypes = new List<Type>();
			foreach(Type type in types) {
				object[] attributes = type.GetCustomAttributes(typeof(System.ObsoleteAttribute), true);
				// Only non-abstract classes assignable to ChartColorizerBase are kept. Types
				// marked Obsolete are skipped, and so are namespaces containing ".test" in any
				// letter case.
				bool isTestType = type.Namespace != null && type.Namespace.ToLower().Contains(".test");
				if(baseType.IsAssignableFrom(type) && type.IsClass && !type.IsAbstract && !notSuitableTypes.Contains(type) && attributes.Length == 0 && !isTestType)
					foundedTypes.Add(type);
			}
			return foundedTypes.ToArray();
		}
	}
}
