// Plain stand-in for the framework's POCO view model types (DevExpress.Mvvm.POCO), written from the library's calls.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Reflection.Emit;
using System.Runtime.ExceptionServices;
using System.Runtime.CompilerServices;
using System.Windows.Input;
using DevExpress.Mvvm.DataAnnotations;
using DevExpress.Mvvm.Native;

namespace DevExpress.Mvvm.POCO {
    public static class ViewModelSource {
        // The constructor call is replayed on the generated subclass; member initializers run through its setters.
        public static T Create<T>(Expression<Func<T>> constructorExpression) {
            var init = constructorExpression.Body as MemberInitExpression;
            var ctor = init == null ? constructorExpression.Body as NewExpression : init.NewExpression;
            Type type = ctor == null || ctor.Constructor == null ? null : POCOTypeBuilder.GetType(ctor.Type);
            if(type == null || type == ctor.Type) return constructorExpression.Compile()();
            var proxyCtor = type.GetConstructor(ctor.Constructor.GetParameters().Select(x => x.ParameterType).ToArray());
            Expression body = Expression.New(proxyCtor, ctor.Arguments);
            if(init != null) body = Expression.MemberInit((NewExpression)body, init.Bindings);
            return Expression.Lambda<Func<T>>(body, constructorExpression.Parameters).Compile()();
        }
        public static T Create<T>() where T : new() { return (T)Activator.CreateInstance(POCOTypeBuilder.GetType(typeof(T))); }
    }
    // Builds, once per view model type, a subclass that notifies of its virtual properties, calls their
    // On<Property>Changing/Changed methods, exposes a <Method>Command per public method and holds services.
    static class POCOTypeBuilder {
        static readonly Dictionary<Type, Type> types = new Dictionary<Type, Type>();
        static ModuleBuilder module;
        public static Type GetType(Type type) {
            lock(types) {
                Type result;
                if(!types.TryGetValue(type, out result)) types[type] = result = CanBuild(type) ? Build(type) : type;
                return result;
            }
        }
        /// <summary>
        /// Sealed, abstract or non-public types map to themselves here, so no notifying subclass is
        /// made. The framework instead throws a ViewModelSourceException for a sealed type and
        /// builds a subclass of an abstract one.
        /// </summary>
        static bool CanBuild(Type type) { return type.IsClass && !type.IsSealed && !type.IsAbstract && type.IsVisible && !type.ContainsGenericParameters; }
        static bool Overridable(MethodInfo m) { return m != null && m.IsVirtual && !m.IsFinal && (m.IsPublic || m.IsFamily || m.IsFamilyOrAssembly); }
        static MethodAttributes Access(MethodInfo m) { return m.IsPublic ? MethodAttributes.Public : MethodAttributes.Family; }
        static Type Build(Type type) {
            if(module == null) module = AppDomain.CurrentDomain.DefineDynamicAssembly(new AssemblyName("POCOViewModels"), AssemblyBuilderAccess.Run).DefineDynamicModule("POCOViewModels");
            var builder = module.DefineType(type.Name + "_" + types.Count + "_POCO", TypeAttributes.Public | TypeAttributes.Class, type);
            foreach(var ctor in type.GetConstructors(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).Where(x => x.IsPublic || x.IsFamily || x.IsFamilyOrAssembly)) {
                var parameters = ctor.GetParameters().Select(x => x.ParameterType).ToArray();
                var il = builder.DefineConstructor(MethodAttributes.Public, CallingConventions.Standard, parameters).GetILGenerator();
                for(int i = 0; i <= parameters.Length; i++) il.Emit(OpCodes.Ldarg, i);
                il.Emit(OpCodes.Call, ctor);
                il.Emit(OpCodes.Ret);
            }
            foreach(var property in type.GetProperties(BindingFlags.Instance | BindingFlags.Public)) {
                var bindable = property.GetCustomAttribute<BindablePropertyAttribute>();
                var setter = property.GetSetMethod(true); var getter = property.GetGetMethod(true);
                // A property marked bindable whose accessors cannot be overridden is skipped
                // silently in this stub, while the framework throws for it.
                if(property.GetIndexParameters().Length > 0 || !Overridable(setter) || !Overridable(getter) || bindable != null && !bindable.IsBindable) continue;
                var il = builder.DefineMethod(setter.Name, Access(setter) | MethodAttributes.Virtual | MethodAttributes.HideBySig | MethodAttributes.SpecialName, null, new[] { property.PropertyType }).GetILGenerator();
                var old = il.DeclareLocal(typeof(object)); var done = il.DefineLabel();
                il.Emit(OpCodes.Ldarg_0); il.Emit(OpCodes.Call, getter); Box(il, property.PropertyType); il.Emit(OpCodes.Stloc, old);
                il.Emit(OpCodes.Ldloc, old); il.Emit(OpCodes.Ldarg_1); Box(il, property.PropertyType);
                il.Emit(OpCodes.Call, typeof(object).GetMethod("Equals", new[] { typeof(object), typeof(object) })); il.Emit(OpCodes.Brtrue, done);
                il.Emit(OpCodes.Ldarg_0); il.Emit(OpCodes.Ldstr, property.Name); il.Emit(OpCodes.Ldarg_1); Box(il, property.PropertyType);
                il.Emit(OpCodes.Call, typeof(POCOViewModelRuntime).GetMethod("OnChanging"));
                il.Emit(OpCodes.Ldarg_0); il.Emit(OpCodes.Ldarg_1); il.Emit(OpCodes.Call, setter);
                il.Emit(OpCodes.Ldarg_0); il.Emit(OpCodes.Ldstr, property.Name); il.Emit(OpCodes.Ldloc, old);
                il.Emit(OpCodes.Call, typeof(POCOViewModelRuntime).GetMethod("OnChanged"));
                il.MarkLabel(done); il.Emit(OpCodes.Ret);
            }
            var names = new HashSet<string>(type.GetProperties().Select(x => x.Name));
            foreach(var method in type.GetMethods(BindingFlags.Instance | BindingFlags.Public).Where(IsCommandMethod)) {
                string name = method.GetCustomAttribute<CommandAttribute>()?.Name ?? method.Name + "Command";
                if(!names.Add(name)) continue;
                var get = builder.DefineMethod("get_" + name, MethodAttributes.Public | MethodAttributes.HideBySig | MethodAttributes.SpecialName, typeof(ICommand), Type.EmptyTypes);
                var il = get.GetILGenerator();
                il.Emit(OpCodes.Ldarg_0); il.Emit(OpCodes.Ldstr, method.Name); il.Emit(OpCodes.Ldc_I4, method.GetParameters().Length);
                il.Emit(OpCodes.Call, typeof(POCOViewModelRuntime).GetMethod("GetCommand")); il.Emit(OpCodes.Ret);
                builder.DefineProperty(name, PropertyAttributes.None, typeof(ICommand), null).SetGetMethod(get);
            }
            if(!typeof(INotifyPropertyChanged).IsAssignableFrom(type)) ImplementPropertyChanged(builder);
            if(type.GetCustomAttribute<POCOViewModelAttribute>()?.ImplementIDataErrorInfo == true && !typeof(IDataErrorInfo).IsAssignableFrom(type)) {
                builder.AddInterfaceImplementation(typeof(IDataErrorInfo));
                foreach(var member in new[] { "get_Error", "get_Item" }) {
                    var parameters = member == "get_Item" ? new[] { typeof(string) } : Type.EmptyTypes;
                    var il = DefineImplementation(builder, typeof(IDataErrorInfo).GetMethod(member), typeof(string), parameters).GetILGenerator();
                    il.Emit(OpCodes.Ldarg_0); if(parameters.Length == 0) il.Emit(OpCodes.Ldnull); else il.Emit(OpCodes.Ldarg_1);
                    il.Emit(OpCodes.Call, typeof(POCOViewModelRuntime).GetMethod("GetError")); il.Emit(OpCodes.Ret);
                }
            }
            // Only ISupportServices and the interfaces above are added to the subclass in this
            // stub. The framework's POCO view models also implement ISupportParentViewModel and
            // ISupportParameter.
            if(!typeof(ISupportServices).IsAssignableFrom(type)) {
                builder.AddInterfaceImplementation(typeof(ISupportServices));
                var il = DefineImplementation(builder, typeof(ISupportServices).GetProperty("ServiceContainer").GetGetMethod(), typeof(IServiceContainer), Type.EmptyTypes).GetILGenerator();
                il.Emit(OpCodes.Ldarg_0); il.Emit(OpCodes.Call, typeof(POCOViewModelRuntime).GetMethod("GetServiceContainer")); il.Emit(OpCodes.Ret);
            }
            return builder.CreateType();
        }
        static MethodBuilder DefineImplementation(TypeBuilder builder, MethodInfo interfaceMethod, Type returnType, Type[] parameters) {
            var method = builder.DefineMethod(interfaceMethod.DeclaringType.Name + "." + interfaceMethod.Name, MethodAttributes.Private | MethodAttributes.Virtual | MethodAttributes.Final | MethodAttributes.HideBySig | MethodAttributes.NewSlot | MethodAttributes.SpecialName, returnType, parameters);
            builder.DefineMethodOverride(method, interfaceMethod);
            return method;
        }
        static bool IsCommandMethod(MethodInfo method) {
            var attribute = method.GetCustomAttribute<CommandAttribute>();
            if(attribute != null) return attribute.IsCommand;
            // Only void methods with at most one parameter become commands in this stub. The
            // framework also turns public methods that return a Task into asynchronous commands.
            return method.DeclaringType != typeof(object) && !method.IsSpecialName && !method.IsGenericMethod && method.ReturnType == typeof(void)
                && method.GetParameters().Length <= 1 && method.GetParameters().All(x => !x.ParameterType.IsByRef);
        }
        static void Box(ILGenerator il, Type type) { if(type.IsValueType) il.Emit(OpCodes.Box, type); }
        static void ImplementPropertyChanged(TypeBuilder builder) {
            builder.AddInterfaceImplementation(typeof(INotifyPropertyChanged));
            var field = builder.DefineField("propertyChanged", typeof(PropertyChangedEventHandler), FieldAttributes.Private);
            var e = builder.DefineEvent("PropertyChanged", EventAttributes.None, typeof(PropertyChangedEventHandler));
            foreach(var name in new[] { "add", "remove" }) {
                var accessor = builder.DefineMethod(name + "_PropertyChanged", MethodAttributes.Public | MethodAttributes.Virtual | MethodAttributes.Final | MethodAttributes.HideBySig | MethodAttributes.NewSlot | MethodAttributes.SpecialName, null, new[] { typeof(PropertyChangedEventHandler) });
                var il = accessor.GetILGenerator();
                il.Emit(OpCodes.Ldarg_0); il.Emit(OpCodes.Ldarg_0); il.Emit(OpCodes.Ldfld, field); il.Emit(OpCodes.Ldarg_1);
                il.Emit(OpCodes.Call, typeof(Delegate).GetMethod(name == "add" ? "Combine" : "Remove", new[] { typeof(Delegate), typeof(Delegate) }));
                il.Emit(OpCodes.Castclass, typeof(PropertyChangedEventHandler)); il.Emit(OpCodes.Stfld, field); il.Emit(OpCodes.Ret);
                if(name == "add") e.SetAddOnMethod(accessor); else e.SetRemoveOnMethod(accessor);
                builder.DefineMethodOverride(accessor, typeof(INotifyPropertyChanged).GetMethod(name + "_PropertyChanged"));
            }
        }
    }
    // Called by the generated subclasses.
    public static class POCOViewModelRuntime {
        static readonly ConditionalWeakTable<object, IServiceContainer> containers = new ConditionalWeakTable<object, IServiceContainer>();
        public static void OnChanging(object viewModel, string propertyName, object newValue) {
            Callback(viewModel, propertyName, x => x.OnPropertyChangingMethodName, "On" + propertyName + "Changing", newValue);
        }
        public static void OnChanged(object viewModel, string propertyName, object oldValue) {
            POCOViewModelExtensions.Raise(viewModel, propertyName);
            Callback(viewModel, propertyName, x => x.OnPropertyChangedMethodName, "On" + propertyName + "Changed", oldValue);
            POCOViewModelExtensions.RequeryCommands(viewModel);
        }
        static void Callback(object viewModel, string propertyName, Func<BindablePropertyAttribute, string> customName, string name, object value) {
            var attribute = viewModel.GetType().GetProperty(propertyName).GetCustomAttribute<BindablePropertyAttribute>();
            name = (attribute == null ? null : customName(attribute)) ?? name;
            for(Type type = viewModel.GetType().BaseType; type != null; type = type.BaseType) {
                var method = type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= 1);
                if(method == null) continue;
                try { method.Invoke(viewModel, method.GetParameters().Length == 0 ? null : new[] { value }); } catch(TargetInvocationException e) { ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
                return;
            }
        }
        public static ICommand GetCommand(object viewModel, string methodName, int parameterCount) {
            var method = viewModel.GetType().GetMethods().First(x => x.Name == methodName && x.GetParameters().Length == parameterCount);
            return POCOViewModelExtensions.GetCommand(viewModel, method);
        }
        // The failed rules of the type's BuildMetadata(MetadataBuilder<T>) for one property, or for all when none is named.
        public static string GetError(object viewModel, string propertyName) {
            Type type = viewModel.GetType().BaseType, builderType = typeof(MetadataBuilder<>).MakeGenericType(type);
            var build = type.GetMethod("BuildMetadata", BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic, null, new[] { builderType }, null);
            if(build == null) return string.Empty;
            var builder = Activator.CreateInstance(builderType);
            build.Invoke(null, new[] { builder });
            var properties = (IEnumerable<KeyValuePair<string, object>>)builderType.GetProperty("PropertyBuilders").GetValue(builder);
            // Only rules registered in BuildMetadata are checked in this stub. The framework's
            // generated IDataErrorInfo also checks validation attributes from
            // System.ComponentModel.DataAnnotations placed on the properties.
            return string.Join(Environment.NewLine, properties.Where(x => propertyName == null || x.Key == propertyName)
                .SelectMany(x => ((IEnumerable<Attribute>)x.Value.GetType().GetProperty("Attributes").GetValue(x.Value)).OfType<CustomValidationRuleAttribute>()
                    .Where(rule => !rule.IsValid(type.GetProperty(x.Key).GetValue(viewModel), viewModel)).Select(rule => rule.ErrorMessage)));
        }
        public static IServiceContainer GetServiceContainer(object viewModel) { return containers.GetValue(viewModel, x => new ServiceContainer(x)); }
    }
    public static class POCOViewModelExtensions {
        static readonly ConditionalWeakTable<object, Dictionary<RuntimeMethodHandle, ICommand>> commands = new ConditionalWeakTable<object, Dictionary<RuntimeMethodHandle, ICommand>>();
        public static void RaisePropertyChanged<T, TProperty>(this T viewModel, Expression<Func<T, TProperty>> propertyExpression) { Raise(viewModel, ExpressionHelper.GetPropertyName(propertyExpression)); }
        public static void RaisePropertiesChanged<T>(this T viewModel) { Raise(viewModel, string.Empty); }
        internal static void Raise(object viewModel, string propertyName) {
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
            return GetCommand(viewModel, ((MethodCallExpression)methodExpression.Body).Method);
        }
        internal static ICommand GetCommand(object viewModel, MethodInfo method) {
            var map = commands.GetOrCreateValue(viewModel);
            ICommand command;
            if(!map.TryGetValue(method.MethodHandle, out command)) {
                bool hasParameter = method.GetParameters().Length == 1;
                var canExecute = method.DeclaringType.GetMethod(method.GetCustomAttribute<CommandAttribute>()?.CanExecuteMethodName ?? "Can" + method.Name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                // Like the framework's POCO commands, it requeries its state through the command manager.
                map[method.MethodHandle] = command = new DelegateCommand<object>(p => method.Invoke(viewModel, hasParameter ? new[] { p } : null),
                    canExecute == null ? (Func<object, bool>)null : p => (bool)canExecute.Invoke(viewModel, canExecute.GetParameters().Length == 1 ? new[] { p } : null), true);
            }
            return command;
        }
        // As the command manager's requery: a changed property may change what the view model's commands can do.
        internal static void RequeryCommands(object viewModel) {
            Dictionary<RuntimeMethodHandle, ICommand> map;
            if(commands.TryGetValue(viewModel, out map))
                foreach(var command in map.Values.OfType<IDelegateCommand>().ToList()) command.RaiseCanExecuteChanged();
        }
        public static void RaiseCanExecuteChanged<T>(this T viewModel, Expression<Action<T>> methodExpression) { (GetCommand(viewModel, methodExpression) as IDelegateCommand)?.RaiseCanExecuteChanged(); }
    }
}
