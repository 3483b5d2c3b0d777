// Plain stand-in for the framework's MVVM helper types (DevExpress.Mvvm.Native), written from the library's calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;

namespace DevExpress.Mvvm.Native {
    public static class MayBe {
        public static TR With<TI, TR>(this TI input, Func<TI, TR> evaluator) where TI : class where TR : class { return input == null ? null : evaluator(input); }
        public static TR Return<TI, TR>(this TI input, Func<TI, TR> evaluator, Func<TR> fallback) where TI : class { return input != null ? evaluator(input) : fallback != null ? fallback() : default(TR); }
        public static bool ReturnSuccess<TI>(this TI input) where TI : class { return input != null; }
        public static TI If<TI>(this TI input, Func<TI, bool> evaluator) where TI : class { return input != null && evaluator(input) ? input : null; }
        public static TI IfNot<TI>(this TI input, Func<TI, bool> evaluator) where TI : class { return input != null && !evaluator(input) ? input : null; }
        public static TI Do<TI>(this TI input, Action<TI> action) where TI : class { if(input != null) action(input); return input; }
    }
    public static class LinqExtensions {
        public static IEnumerable<T> Yield<T>(this T item) { yield return item; }
        public static T[] YieldToArray<T>(this T item) { return new[] { item }; }
        public static IEnumerable<T> YieldIfNotNull<T>(this T item) { if(item != null) yield return item; }
        public static void ForEach<T>(this IEnumerable<T> source, Action<T> action) { foreach(T item in source) action(item); }
        public static void ForEach<T>(this IEnumerable<T> source, Action<T, int> action) { int i = 0; foreach(T item in source) action(item, i++); }
        public static IEnumerable<T> Flatten<T>(this IEnumerable<T> source, Func<T, IEnumerable<T>> getItems) {
            var stack = new Stack<IEnumerator<T>>();
            var e = source.GetEnumerator();
            try {
                while(true) {
                    if(e.MoveNext()) {
                        T item = e.Current; yield return item;
                        var children = getItems(item); if(children == null) continue;
                        stack.Push(e); e = children.GetEnumerator();
                    } else if(stack.Count > 0) { e.Dispose(); e = stack.Pop(); } else break;
                }
            } finally { e.Dispose(); while(stack.Count > 0) stack.Pop().Dispose(); }
        }
        public static IEnumerable<T> Unfold<T>(this T start, Func<T, T> next, Func<T, bool> stop) { for(T item = start; !stop(item); item = next(item)) yield return item; }
        public static int IndexOf<T>(this IEnumerable<T> source, Func<T, bool> predicate) { int i = 0; foreach(T item in source) { if(predicate(item)) return i; i++; } return -1; }
        public static IEnumerable<T> InsertDelimiter<T>(this IEnumerable<T> source, T delimiter) { bool first = true; foreach(T item in source) { if(!first) yield return delimiter; first = false; yield return item; } }
        public static Func<T> Memoize<T>(this Func<T> getValue) { bool done = false; T value = default(T); return () => { if(!done) { value = getValue(); done = true; } return value; }; }
    }
    public static class ExpressionHelper {
        public static string GetPropertyName(LambdaExpression expression) {
            Expression body = expression.Body;
            if(body is UnaryExpression) body = ((UnaryExpression)body).Operand;
            var member = body as MemberExpression;
            if(member == null) throw new ArgumentException("expression");
            return member.Member.Name;
        }
        public static string GetPropertyName<T>(Expression<Func<T>> expression) { return GetPropertyName((LambdaExpression)expression); }
        public static string GetPropertyName<T, TProperty>(Expression<Func<T, TProperty>> expression) { return GetPropertyName((LambdaExpression)expression); }
        public static PropertyInfo GetArgumentPropertyStrict<T, TResult>(Expression<Func<T, TResult>> expression) { return (PropertyInfo)((MemberExpression)(expression.Body is UnaryExpression ? ((UnaryExpression)expression.Body).Operand : expression.Body)).Member; }
        public static MethodInfo GetMethod(LambdaExpression expression) { return ((MethodCallExpression)expression.Body).Method; }
    }
    public static class DelegateCommandFactory {
        public static DelegateCommand Create(Action execute) { return new DelegateCommand(execute); }
        public static DelegateCommand Create(Action execute, bool useCommandManager) { return new DelegateCommand(execute, null, useCommandManager); }
        public static DelegateCommand Create(Action execute, Func<bool> canExecute) { return new DelegateCommand(execute, canExecute); }
        public static DelegateCommand Create(Action execute, Func<bool> canExecute, bool useCommandManager) { return new DelegateCommand(execute, canExecute, useCommandManager); }
        public static DelegateCommand<T> Create<T>(Action<T> execute) { return new DelegateCommand<T>(execute); }
        public static DelegateCommand<T> Create<T>(Action<T> execute, bool useCommandManager) { return new DelegateCommand<T>(execute, null, useCommandManager); }
        public static DelegateCommand<T> Create<T>(Action<T> execute, Func<T, bool> canExecute) { return new DelegateCommand<T>(execute, canExecute); }
        public static DelegateCommand<T> Create<T>(Action<T> execute, Func<T, bool> canExecute, bool useCommandManager) { return new DelegateCommand<T>(execute, canExecute, useCommandManager); }
    }
    public interface IMappedList : IList { }
    public interface IAttributeBuilderInternal<TBuilder> {
        TBuilder AddOrReplaceAttribute<TAttribute>(TAttribute attribute) where TAttribute : Attribute;
        TBuilder AddOrModifyAttribute<TAttribute>(Action<TAttribute> setAttributeValue) where TAttribute : Attribute, new();
    }
}
