/*
 * Wraps a parsed script method together with its parameter type names so methods can be compared
 * by signature.
 */
using System;
using System.Linq;
using DevExpress.CodeParser;

namespace DevExpress.Xpf.Reports.UserDesigner.Native {
	class MethodEntry {
		private readonly Method method;
		private readonly string[] parameterTypes;
		public MethodEntry(Method method) {
			this.method = method;
			parameterTypes = GetParamTypes(method);
		}
		public string Name {
			get { return method.Name; }
		}
		public Method Method {
			get { return method; }
		}
		static string[] GetParamTypes(Method method) {
			return method.Parameters.OfType<Param>().Select(x => x.ParamType).ToArray();
		}
		/// <summary>
		/// Signatures match when the parameter counts are equal and each position's type names
		/// match loosely; method names are not compared.
		/// </summary>
		public bool EqualSignature(MethodEntry method) {
			if(parameterTypes.Length != method.parameterTypes.Length) return false;
			for(int i = 0; i < parameterTypes.Length; i++) {
				if(!EqualTypes(method.parameterTypes[i], parameterTypes[i]))
					return false;
			}
			return true;
		}
		static bool EqualTypes(string type1, string type2) {
			if(type1 == type2) return true;
			// Containment in either direction counts as equal, so "Object" and "System.Object"
			// match.
			return type1.IndexOf(type2) != -1 || type2.IndexOf(type1) != -1;
		}
	}
}
