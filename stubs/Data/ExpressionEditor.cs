// Plain stand-in for the framework's expression editor helpers (DevExpress.Data.Controls.ExpressionEditor) and chart data sources, written from the library's calls.
namespace DevExpress.Data.Controls.ExpressionEditor {
    public static class ItemDescriptionHelper {
        public static string FormatDescription(ItemInfoBase item) { return item == null ? null : item.Description; }
    }
}
namespace DevExpress.Data.ChartDataSources {
    public interface IChartDataSource { string SeriesDataMember { get; } string ArgumentDataMember { get; } string ValueDataMember { get; } }
}
namespace DevExpress.Data.ExpressionEditor {
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;
    // Reads a criteria expression and tells the type of its result: Boolean for comparisons, logical operators and
    // predicate functions, the field's or parameter's own type for [Field] and ?Parameter (typeof(object) where it is
    // not known), a number, string or date for the other operators, literals and functions. Throws FormatException
    // where the text is not an expression.
    public class ExpressionTypeResolver {
        static readonly string[] stringFunctions = { "Ascii", "Char", "CharIndex", "Concat", "Insert", "Lower", "LowerCase", "PadLeft", "PadRight", "Remove", "Replace", "Reverse", "Substring", "ToStr", "Trim", "Upper", "UpperCase", "GetMonthName", "GetDayOfWeekName" };
        static readonly string[] dateFunctions = { "AddDays", "AddHours", "AddMilliSeconds", "AddMinutes", "AddMonths", "AddSeconds", "AddTicks", "AddTimeSpan", "AddYears", "GetDate", "LocalDateTimeNow", "LocalDateTimeToday", "Now", "Today", "UtcNow" };
        readonly Func<string, Type> fieldType, parameterType;
        List<string> tokens;
        int position;
        public ExpressionTypeResolver(Func<string, Type> fieldType, Func<string, Type> parameterType) { this.fieldType = fieldType; this.parameterType = parameterType; }
        public Type Resolve(string expression) {
            tokens = Tokenize(expression ?? string.Empty);
            position = 0;
            Type type = Or();
            if(position < tokens.Count) throw new FormatException("Unexpected '" + tokens[position] + "'.");
            return type;
        }
        internal static List<string> Tokenize(string text) {
            var result = new List<string>();
            for(int i = 0; i < text.Length;) {
                char c = text[i];
                int start = i;
                if(char.IsWhiteSpace(c)) { i++; continue; }
                if(c == '[' || c == '\'' || c == '#') {
                    char close = c == '[' ? ']' : c;
                    for(i++; i < text.Length && (text[i] != close || (close == '\'' && i + 1 < text.Length && text[i + 1] == '\'' && ++i > 0)); i++) { }
                    if(i >= text.Length) throw new FormatException("Missing " + close + ".");
                    i++;
                } else if(char.IsLetterOrDigit(c) || c == '_' || c == '?' || c == '.') {
                    for(i++; i < text.Length && (char.IsLetterOrDigit(text[i]) || text[i] == '_' || text[i] == '.'); i++) { }
                } else if(i + 1 < text.Length && new[] { "<>", "<=", ">=", "==", "!=", "&&", "||" }.Contains(text.Substring(i, 2))) {
                    i += 2;
                } else i++;
                result.Add(text.Substring(start, i - start));
            }
            return result;
        }
        string Peek { get { return position < tokens.Count ? tokens[position] : null; } }
        bool Accept(params string[] options) {
            if(Peek == null || !options.Any(x => string.Equals(x, Peek, StringComparison.OrdinalIgnoreCase))) return false;
            position++;
            return true;
        }
        void Expect(string token) { if(!Accept(token)) throw new FormatException("'" + token + "' expected."); }
        Type Or() { Type type = And(); while(Accept("Or", "||")) { And(); type = typeof(bool); } return type; }
        Type And() { Type type = Not(); while(Accept("And", "&&")) { Not(); type = typeof(bool); } return type; }
        Type Not() { if(Accept("Not", "!")) { Not(); return typeof(bool); } return Comparison(); }
        Type Comparison() {
            Type type = Additive();
            if(Accept("=", "==", "<>", "!=", "<", ">", "<=", ">=", "Like")) { Additive(); return typeof(bool); }
            if(Accept("Is")) { Accept("Not"); Expect("Null"); return typeof(bool); }
            if(Accept("Between", "In")) { Arguments(); return typeof(bool); }
            return type;
        }
        Type Additive() {
            Type type = Multiplicative();
            while(Accept("+", "-")) { Type right = Multiplicative(); type = type == typeof(string) || right == typeof(string) ? typeof(string) : typeof(decimal); }
            return type;
        }
        Type Multiplicative() { Type type = Unary(); while(Accept("*", "/", "%")) { Unary(); type = typeof(decimal); } return type; }
        Type Unary() { if(Accept("-", "+")) { Unary(); return typeof(decimal); } return Primary(); }
        List<Type> Arguments() {
            Expect("(");
            var types = new List<Type>();
            if(!Accept(")")) {
                do types.Add(Or()); while(Accept(","));
                Expect(")");
            }
            return types;
        }
        Type Primary() {
            string token = Peek;
            if(token == null) throw new FormatException("The expression is incomplete.");
            position++;
            if(token == "(") { Type type = Or(); Expect(")"); return type; }
            if(token[0] == '[') return fieldType(token.Substring(1, token.Length - 2)) ?? typeof(object);
            if(token[0] == '?') return parameterType(token.Substring(1)) ?? typeof(object);
            if(token[0] == '\'') return typeof(string);
            if(token[0] == '#') return typeof(DateTime);
            decimal number;
            // Every number literal is typed decimal here, and so is every arithmetic result that
            // is not a string, whereas the DevExpress criteria language types 1 as Int32 and 1.5
            // as Double.
            if(decimal.TryParse(token, NumberStyles.Float, CultureInfo.InvariantCulture, out number)) return typeof(decimal);
            if(string.Equals(token, "True", StringComparison.OrdinalIgnoreCase) || string.Equals(token, "False", StringComparison.OrdinalIgnoreCase)) return typeof(bool);
            if(string.Equals(token, "Null", StringComparison.OrdinalIgnoreCase)) return typeof(object);
            if(!char.IsLetter(token[0]) && token[0] != '_') throw new FormatException("Unexpected '" + token + "'.");
            if(Peek != "(") return fieldType(token) ?? typeof(object);
            List<Type> arguments = Arguments();
            if(string.Equals(token, "Iif", StringComparison.OrdinalIgnoreCase)) return arguments.Count > 1 ? arguments[1] : typeof(object);
            if(string.Equals(token, "IsNull", StringComparison.OrdinalIgnoreCase) && arguments.Count == 2) return arguments[0];
            if(token.StartsWith("Is", StringComparison.OrdinalIgnoreCase) || new[] { "StartsWith", "EndsWith", "Contains" }.Contains(token, StringComparer.OrdinalIgnoreCase)) return typeof(bool);
            if(stringFunctions.Contains(token, StringComparer.OrdinalIgnoreCase)) return typeof(string);
            if(dateFunctions.Contains(token, StringComparer.OrdinalIgnoreCase)) return typeof(DateTime);
            return typeof(decimal);
        }
    }
}
