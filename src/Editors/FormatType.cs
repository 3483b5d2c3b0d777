/*
 * Two format modes: a Standard choice or a Custom one.
 */
namespace DevExpress.Xpf.Reports.UserDesigner.Editors {
	public enum FormatType {
		Standard,
		Custom
	}
}
