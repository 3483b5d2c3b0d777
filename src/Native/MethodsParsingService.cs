/*
 * Answers questions about methods in report script text by parsing it with a code parser picked
 * from the script language. Each public query reparses the script from scratch through GetMethods,
 * which wraps each method node found at the root in a MethodEntry. Compatible handler names are
 * found by generating the default event script for the component, parsing it to get a reference
 * method, and keeping the script methods whose parameter types match it. The public members are
 * virtual, so a subclass can replace the lookups.
 */
using DevExpress.CodeParser;
using System;
using System.Collections.Generic;
using System.Linq;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;

namespace DevExpress.Xpf.Reports.UserDesigner.Native {
	public class MethodsParsingService {
		public virtual int GetMethodLine(ScriptContent scriptContent, string methodName) {
			Method methodByName = GetMethodByName(scriptContent, methodName);
			// Returns the top line of the method's range, or 0 when no method has that name.
			return methodByName != null ? methodByName.Range.Top.Line : 0;
		}
		public virtual bool ContainsMethod(ScriptContent scriptContent, string methodName) {
			return GetMethodByName(scriptContent, methodName) != null;
		}
		public virtual string[] GetCompatibleMethodsNames(ScriptContent scriptContent, DevExpress.XtraReports.IScriptable scriptableComponent, string eventName) {
			DevExpress.XtraReports.UI.XRScriptsBase obj = scriptableComponent.Scripts;
			var scriptBase = obj.GenerateDefaultEventScript(eventName);
			// The generated default handler is parsed with the component's own script language and
			// its first method serves as the reference signature; if nothing parses, an empty
			// array is returned.
			var etalonMethod = GetMethods(new ScriptContent(obj.ScriptLanguage, scriptBase)).FirstOrDefault();
			if(etalonMethod == null) return DevExpress.Mvvm.Native.EmptyArray<string>.Instance;
			var methods = GetMethods(scriptContent);
			return methods.Where(x => x.EqualSignature(etalonMethod)).Select(x => x.Name).ToArray();
		}
		Method GetMethodByName(ScriptContent scriptContent, string methodName) {
			// Names are compared exactly and case-sensitively; when several methods share the
			// name, the first one found wins.
			MethodEntry method = GetMethods(scriptContent).FirstOrDefault(x => x.Name == methodName);
			return method != null ? method.Method : null;
		}
		IEnumerable<MethodEntry> GetMethods(ScriptContent scriptContent) {
			NodeList nodeList = GetNodeList(scriptContent);
			// Only Method nodes directly in the root node list are taken; the result is
			// materialized, so iterating it again does not rerun the projection.
			return nodeList.OfType<Method>().Select(x => new MethodEntry(x)).ToList();
		}
		NodeList GetNodeList(ScriptContent scriptContent) {
			var rootElement = GetParser(scriptContent.Language).ParseString(scriptContent.Script);
			// A null parse result gives an empty node list, so callers see no methods rather than
			// an exception.
			return rootElement == null ? new NodeList() : rootElement.Nodes;
		}
		static ParserBase GetParser(DevExpress.XtraReports.ScriptLanguage scriptLanguage) {
			return ParserFactory.CreateParser(ScriptLanguageToParserLanguageID(scriptLanguage), ParserVersion.Default);
		}
		static ParserLanguageID ScriptLanguageToParserLanguageID(DevExpress.XtraReports.ScriptLanguage scriptLanguage) {
			// Any language other than Visual Basic or JScript falls back to the C# parser.
			switch(scriptLanguage) {
				case DevExpress.XtraReports.ScriptLanguage.VisualBasic:
					return ParserLanguageID.Basic;
				case DevExpress.XtraReports.ScriptLanguage.JScript:
					return ParserLanguageID.JavaScript;
				case DevExpress.XtraReports.ScriptLanguage.CSharp:
				default:
					return ParserLanguageID.CSharp;
			}
		}
	}
}
