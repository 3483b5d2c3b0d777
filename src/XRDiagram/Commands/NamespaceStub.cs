/*
 * Declares an empty internal sealed class in the Commands namespace.
 */
namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram.Commands {
	sealed class NamespaceStub {
	}
}
