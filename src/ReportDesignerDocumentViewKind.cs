/*
 * Three ways a designer document can be shown: designer, script editor or preview.
 */
namespace DevExpress.Xpf.Reports.UserDesigner {
	public enum ReportDesignerDocumentViewKind {
		Designer,
		ScriptEditor,
		Preview
	}
}
