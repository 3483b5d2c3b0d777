/*
 * Holds only an empty, sealed, internal class in this namespace.
 */
namespace DevExpress.Xpf.Reports.UserDesigner.ExtensionsProviding.Default {
	sealed class NamespaceStub {
	}
}
