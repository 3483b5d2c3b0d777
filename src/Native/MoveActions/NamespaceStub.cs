/*
 * Declares an empty class, so this namespace exists in the assembly.
 */
namespace DevExpress.Xpf.Reports.UserDesigner.Native.MoveActions {
	sealed class NamespaceStub {
	}
}
