/*
 * Declares an empty internal sealed class in the Extensions namespace.
 */
namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram.Extensions {
	sealed class NamespaceStub {
	}
}
