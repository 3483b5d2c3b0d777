/*
 * Pairs a script with its language; changes produce new instances that keep the language.
 */
using DevExpress.XtraReports;

namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram {
    public class ScriptContent {
        public ScriptLanguage Language { get; private set; }
        public string Script { get; private set; }
        public ScriptContent(ScriptLanguage language, string script) {
            Language = language;
            Script = script;
        }
        public ScriptContent NewWithScript(string script) {
            return new ScriptContent(Language, script);
        }
        /// <summary>
        /// Concatenates with no separator, so "a" appended with "b" gives "ab".
        /// </summary>
        public ScriptContent NewAppendScript(string script) {
            return NewWithScript(Script + script);
        }
    }
}
