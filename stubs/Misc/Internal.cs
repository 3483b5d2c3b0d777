// Plain stand-in for the framework's helpers in DevExpress.Internal, written from the library's calls.
// Files that import both DevExpress.Internal and DevExpress.Mvvm.Native get the Mvvm.Native helpers: the extra optional parameter makes these the weaker overloads.
using System;
using System.Collections.Generic;

namespace DevExpress.Internal {
    public sealed class ImportTag { ImportTag() { } }
    public static class MayBe {
        public static TR With<TI, TR>(this TI input, Func<TI, TR> evaluator, ImportTag tag = null) where TI : class { return DevExpress.Mvvm.Native.MayBe.With(input, evaluator); }
        public static TR Return<TI, TR>(this TI input, Func<TI, TR> evaluator, Func<TR> fallback, ImportTag tag = null) where TI : class { return DevExpress.Mvvm.Native.MayBe.Return(input, evaluator, fallback); }
        public static TI Do<TI>(this TI input, Action<TI> action, ImportTag tag = null) where TI : class { return DevExpress.Mvvm.Native.MayBe.Do(input, action); }
        public static TI If<TI>(this TI input, Func<TI, bool> evaluator, ImportTag tag = null) where TI : class { return DevExpress.Mvvm.Native.MayBe.If(input, evaluator); }
    }
    public static class LinqExtensions {
        public static IEnumerable<T> Yield<T>(this T item, ImportTag tag = null) { return DevExpress.Mvvm.Native.LinqExtensions.Yield(item); }
        public static void ForEach<T>(this IEnumerable<T> source, Action<T> action, ImportTag tag = null) { DevExpress.Mvvm.Native.LinqExtensions.ForEach(source, action); }
    }
}
namespace DevExpress.Entity.ProjectModel {
    public interface IApplicationPathService { string GetApplicationPath(); }
    public interface ISolutionTypesProvider { }
}
