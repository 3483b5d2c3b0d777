/*
 * Declares an empty internal sealed class in the ContextButtons namespace.
 */
namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram.ContextButtons {
	sealed class NamespaceStub {
	}
}
