/*
 * Shows a parameter's Type as a readable name and turns edited names back into a Type. Ten common
 * types have fixed display names, and these are the only entries offered in the dropdown. Any
 * other type is shown by its assembly-qualified name. In reverse, known names map back through the
 * table, other text is resolved with Type.GetType, and text that cannot be resolved falls back to
 * object. For example, typeof(Int32) shows as "Number (32 bit integer)" and converts back to
 * typeof(Int32).
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace DevExpress.Xpf.Reports.UserDesigner.Native.PropertyConverters {
	public class ParameterTypePropertyConverter : TypeConverter, IXRPropertyConverter {
		static readonly Type defaultType = typeof(object);
		static readonly Dictionary<Type, string> typeToTypeNameMap = new Dictionary<Type, string>() {
			{ typeof(string), "String" },
			{ typeof(DateTime), "Date" },
			{ typeof(Int16), "Number (16 bit integer)" },
			{ typeof(Int32), "Number (32 bit integer)" },
			{ typeof(Int64), "Number (64 bit integer)" },
			{ typeof(float), "Number (floating-point)" },
			{ typeof(double), "Number (double-precision floating-point)" },
			{ typeof(decimal), "Number (decimal)" },
			{ typeof(bool), "Boolean" },
			{ typeof(Guid), "Guid" },
		};
		public Type PropertyType { get { return typeof(Type); } }
		public Type VirtualPropertyType { get { return typeof(string); } }
		public object Convert(object value, object owner) {
			if(value == null) return null;
			var propertyType = (Type)value;
			string name;
			return typeToTypeNameMap.TryGetValue(propertyType, out name) ? name : propertyType.AssemblyQualifiedName;
		}
		public object ConvertBack(object value, object owner) {
			if(value == null) return null;
			var typeName = (string)value;
			// The display names are distinct, so First finds the single matching key once
			// ContainsValue has confirmed it exists.
			return typeToTypeNameMap.ContainsValue(typeName)
				? typeToTypeNameMap.First(x => x.Value == typeName).Key
				: ResolveType(typeName);
		}
		public override bool GetStandardValuesSupported(ITypeDescriptorContext context) {
			return true;
		}
		public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context) {
			return new StandardValuesCollection(typeToTypeNameMap.Values.ToArray());
		}
		/// <summary>
		/// Returns object both when Type.GetType finds nothing and when it throws, so bad input
		/// never escapes as an exception.
		/// </summary>
		static Type ResolveType(string name) {
			try {
				var type = Type.GetType(name);
				return type == null ? defaultType : type;
			} catch {
				return defaultType;
			}
		}
	}
}
