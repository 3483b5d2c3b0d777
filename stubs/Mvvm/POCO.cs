// Plain stand-in for the framework's POCO view model types (DevExpress.Mvvm.POCO), written from the library's calls.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Windows.Input;
using DevExpress.Mvvm.Native;

namespace DevExpress.Mvvm.POCO {
    public static class ViewModelSource {
        public static T Create<T>(Expression<Func<T>> constructorExpression) { return constructorExpression.Compile()(); }
        public static T Create<T>() where T : new() { return new T(); }
    }
    public static class POCOViewModelExtensions {
        static readonly ConditionalWeakTable<object, Dictionary<MethodInfo, ICommand>> commands = new ConditionalWeakTable<object, Dictionary<MethodInfo, ICommand>>();
        public static void RaisePropertyChanged<T, TProperty>(this T viewModel, Expression<Func<T, TProperty>> propertyExpression) { Raise(viewModel, ExpressionHelper.GetPropertyName(propertyExpression)); }
        public static void RaisePropertiesChanged<T>(this T viewModel) { Raise(viewModel, string.Empty); }
        static void Raise(object viewModel, string propertyName) {
            for(Type type = viewModel == null ? null : viewModel.GetType(); type != null; type = type.BaseType) {
                var field = type.GetFields(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).FirstOrDefault(f => f.FieldType == typeof(PropertyChangedEventHandler));
                if(field == null) continue;
                (field.GetValue(viewModel) as PropertyChangedEventHandler)?.Invoke(viewModel, new PropertyChangedEventArgs(propertyName));
                return;
            }
        }
        public static TService GetService<TService>(this object viewModel) where TService : class { return (viewModel as ISupportServices)?.ServiceContainer.GetService<TService>(); }
        public static TService GetRequiredService<TService>(this object viewModel) where TService : class {
            var service = GetService<TService>(viewModel); if(service == null) throw new InvalidOperationException("Service not found: " + typeof(TService).Name); return service;
        }
        public static ICommand GetCommand<T>(this T viewModel, Expression<Action<T>> methodExpression) {
            var method = ((MethodCallExpression)methodExpression.Body).Method;
            var map = commands.GetOrCreateValue(viewModel);
            ICommand command;
            if(!map.TryGetValue(method, out command)) {
                bool hasParameter = method.GetParameters().Length == 1;
                var canExecute = method.DeclaringType.GetMethod("Can" + method.Name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                map[method] = command = new DelegateCommand<object>(p => method.Invoke(viewModel, hasParameter ? new[] { p } : null),
                    canExecute == null ? (Func<object, bool>)null : p => (bool)canExecute.Invoke(viewModel, canExecute.GetParameters().Length == 1 ? new[] { p } : null));
            }
            return command;
        }
        public static void RaiseCanExecuteChanged<T>(this T viewModel, Expression<Action<T>> methodExpression) { (GetCommand(viewModel, methodExpression) as IDelegateCommand)?.RaiseCanExecuteChanged(); }
    }
}
