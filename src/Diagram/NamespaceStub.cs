/*
 * Declares an empty internal type so this namespace exists in the assembly.
 */
namespace DevExpress.Xpf.Reports.UserDesigner.Diagram {
	sealed class NamespaceStub {
	}
}
