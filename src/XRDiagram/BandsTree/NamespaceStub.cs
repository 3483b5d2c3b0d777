/*
 * Declares an empty internal sealed class in the BandsTree namespace.
 */
namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram.BandsTree {
	sealed class NamespaceStub {
	}
}
