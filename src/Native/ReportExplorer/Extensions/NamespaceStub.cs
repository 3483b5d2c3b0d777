/*
 * Declares an empty class, so this namespace exists in the assembly.
 */
namespace DevExpress.Xpf.Reports.UserDesigner.Native.ReportExplorer.Extensions {
	sealed class NamespaceStub {
	}
}
