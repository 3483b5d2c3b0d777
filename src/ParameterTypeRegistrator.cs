/*
 * Keeps a process-wide map from parameter value types to the names shown for them. The static
 * constructor seeds it with the standard types, and further registrations can be added. Lookups
 * fall back to the type's own name for anything unregistered.
 */
using System;
using System.Collections.Generic;
using DevExpress.Mvvm.Native;

namespace DevExpress.Xpf.Reports.UserDesigner {
	public static class ParameterTypeRegistrator {
		static readonly IDictionary<Type, string> types;
		public static IEnumerable<KeyValuePair<Type, string>> Types { get { return types; } }
		static ParameterTypeRegistrator() {
			types = new Dictionary<Type, string>();
			RegisterStandardTypes();
		}
		public static void Register<T>() {
			Register(typeof(T));
		}
		public static void Register(Type type) {
			// Without a display name, the short type name is used, for example Int32 rather than
			// System.Int32.
			Register(type, type.Name);
		}
		public static void Register<T>(string displayName) {
			Register(typeof(T), displayName);
		}
		public static void Register(Type type, string displayName) {
			// The indexer overwrites, so registering a type again replaces its name, including a
			// standard one.
			types[type] = displayName;
		}
		public static string GetDisplayName(Type type) {
			// A null type, as from the display-name converter given a non-Type value, returns
			// null.
			if(type == null)
				return null;
			return types.GetValueOrDefault(type, type.Name);
		}
		static void RegisterStandardTypes() {
			Register(typeof(string), "String");
			Register(typeof(DateTime), "Date");
			Register(typeof(Int16), "Number (16 bit integer)");
			Register(typeof(Int32), "Number (32 bit integer)");
			Register(typeof(Int64), "Number (64 bit integer)");
			Register(typeof(float), "Number (floating-point)");
			Register(typeof(double), "Number (double-precision floating-point)");
			Register(typeof(Decimal), "Number (decimal)");
			Register(typeof(bool), "Boolean");
			Register(typeof(Guid), "Guid");
		}
	}
}
