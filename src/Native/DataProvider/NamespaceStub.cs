/*
 * Holds one empty, sealed, internal class, so this namespace contains a type.
 */
namespace DevExpress.Xpf.Reports.UserDesigner.Native.DataProvider {
	sealed class NamespaceStub {
	}
}
