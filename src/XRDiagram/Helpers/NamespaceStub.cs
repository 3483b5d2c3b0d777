/*
 * Declares an empty internal sealed class in the Helpers namespace.
 */
namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram.Helpers {
	sealed class NamespaceStub {
	}
}
