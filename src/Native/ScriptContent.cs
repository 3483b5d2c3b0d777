/*
 * The scripts of a report as the script editor holds them: the source text and the language it
 * is written in. The parsing service reads methods from it; a change makes a new instance.
 */
using DevExpress.XtraReports;

namespace DevExpress.Xpf.Reports.UserDesigner.Native {
	public class ScriptContent {
		public ScriptContent(ScriptLanguage language, string script) {
			Language = language;
			Script = script ?? string.Empty;
		}
		public ScriptLanguage Language { get; private set; }
		public string Script { get; private set; }
	}
}
