/*
 * Declares an empty internal sealed class in the EventWrappers namespace.
 */
namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram.EventWrappers {
	sealed class NamespaceStub {
	}
}
