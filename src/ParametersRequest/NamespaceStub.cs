/*
 * An empty sealed class gives this namespace at least one type.
 */
namespace DevExpress.Xpf.Reports.UserDesigner.ParametersRequest {
	sealed class NamespaceStub {
	}
}
