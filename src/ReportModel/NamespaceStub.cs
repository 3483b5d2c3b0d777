/*
 * Holds only an empty, sealed, internal class in this namespace.
 */
namespace DevExpress.Xpf.Reports.UserDesigner.ReportModel {
	sealed class NamespaceStub {
	}
}
