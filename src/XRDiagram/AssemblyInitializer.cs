/*
 * Runs the designer's one-time registrations before its first design-surface type is used: the
 * standard report parameter types are registered, so editors list them from the start.
 */
using System.Runtime.CompilerServices;

namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram {
	static class AssemblyInitializer {
		static readonly object syncRoot = new object();
		static bool initialized;
		public static void Init() {
			lock(syncRoot) {
				if(initialized)
					return;
				initialized = true;
				RuntimeHelpers.RunClassConstructor(typeof(ParameterTypeRegistrator).TypeHandle);
			}
		}
	}
}
