/*
 * Declares only an empty internal sealed class, giving this namespace one type.
 */
namespace DevExpress.Xpf.Reports.UserDesigner.Wizard {
	/// <summary>
	/// Has no members and is never instantiated here.
	/// </summary>
	sealed class NamespaceStub {
	}
}
