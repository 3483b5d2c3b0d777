// Plain stand-in for the framework's script parser (DevExpress.CodeParser), written from the library's calls: it finds method declarations and their parameter types.
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace DevExpress.CodeParser {
    public enum ParserLanguageID { CSharp, Basic, JavaScript }
    public enum ParserVersion { Default }
    public class SourcePoint { public SourcePoint(int line, int offset) { Line = line; Offset = offset; } public int Line { get; private set; } public int Offset { get; private set; } }
    public class SourceRange { public SourceRange(SourcePoint top) { Top = top; } public SourcePoint Top { get; private set; } }
    public abstract class LanguageElement { public string Name { get; set; } public SourceRange Range { get; set; } }
    public class NodeList : List<LanguageElement> { }
    public class Param : LanguageElement { public string ParamType { get; set; } }
    public class Method : LanguageElement { public NodeList Parameters { get; } = new NodeList(); }
    public class RootElement : LanguageElement { public NodeList Nodes { get; } = new NodeList(); }
    public abstract class ParserBase {
        protected abstract Regex MethodPattern { get; }
        protected abstract Param ParseParam(string text);
        public RootElement ParseString(string text) {
            var root = new RootElement();
            if(string.IsNullOrEmpty(text)) return root;
            foreach(Match m in MethodPattern.Matches(text)) {
                var method = new Method { Name = m.Groups["name"].Value, Range = new SourceRange(new SourcePoint(text.Substring(0, m.Index).Count(c => c == '\n') + 1, m.Index)) };
                foreach(var p in m.Groups["params"].Value.Split(',').Select(x => x.Trim()).Where(x => x.Length > 0)) method.Parameters.Add(ParseParam(p));
                // Each matched method is added straight to the root's nodes, so the tree is flat
                // and holds only methods, with no namespace, type, field or statement elements.
                // This differs from the library's parser, which builds a full tree and nests each
                // method under the type that declares it.
                root.Nodes.Add(method);
            }
            return root;
        }
    }
    class CSharpParser : ParserBase {
        static readonly Regex pattern = new Regex(@"^[ \t]*(?:(?:public|private|protected|internal|static|virtual|override)\s+)*[\w.<>\[\]]+\s+(?<name>\w+)\s*\((?<params>[^)]*)\)\s*\{", RegexOptions.Multiline);
        protected override Regex MethodPattern { get { return pattern; } }
        protected override Param ParseParam(string text) { var parts = text.Split(new[] { ' ', '\t' }, System.StringSplitOptions.RemoveEmptyEntries); return new Param { Name = parts.Last(), ParamType = string.Join(" ", parts.Take(parts.Length - 1).Where(x => x != "ref" && x != "out")) }; }
    }
    class BasicParser : ParserBase {
        static readonly Regex pattern = new Regex(@"^[ \t]*(?:(?:Public|Private|Protected|Friend|Shared|Overrides|Overridable)\s+)*(?:Sub|Function)\s+(?<name>\w+)\s*\((?<params>[^)]*)\)", RegexOptions.Multiline | RegexOptions.IgnoreCase);
        protected override Regex MethodPattern { get { return pattern; } }
        protected override Param ParseParam(string text) { var m = Regex.Match(text, @"(?:ByVal\s+|ByRef\s+)?(?<n>\w+)\s+As\s+(?<t>[\w.]+)", RegexOptions.IgnoreCase); return new Param { Name = m.Groups["n"].Value, ParamType = m.Groups["t"].Value }; }
    }
    class JavaScriptParser : ParserBase {
        static readonly Regex pattern = new Regex(@"function\s+(?<name>\w+)\s*\((?<params>[^)]*)\)");
        protected override Regex MethodPattern { get { return pattern; } }
        protected override Param ParseParam(string text) { var parts = text.Split(':'); return new Param { Name = parts[0].Trim(), ParamType = parts.Length > 1 ? parts[1].Trim() : string.Empty }; }
    }
    public static class ParserFactory {
        public static ParserBase CreateParser(ParserLanguageID language, ParserVersion version) {
            return language == ParserLanguageID.Basic ? new BasicParser() : language == ParserLanguageID.JavaScript ? (ParserBase)new JavaScriptParser() : new CSharpParser();
        }
    }
}
