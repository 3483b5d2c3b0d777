// Plain stand-in for the framework's types (DevExpress.Utils.Design, DevExpress.Utils.IoC), written from the library's calls.
namespace DevExpress.Utils.Design {
    public enum ImageSize { Size16x16, Size32x32 }
    public enum ImageType { Colored, GrayScaled, Office2013 }
}
namespace DevExpress.Utils.IoC {
    using System;
    using System.Collections.Generic;
    using System.Linq;
    public class IntegrityContainer {
        readonly Dictionary<Type, object> instances = new Dictionary<Type, object>();
        readonly Dictionary<Type, Type> types = new Dictionary<Type, Type>();
        public void RegisterInstance<T>(T instance) { instances[typeof(T)] = instance; }
        public void RegisterType<TService, TImplementation>() where TImplementation : TService { types[typeof(TService)] = typeof(TImplementation); }
        // A registered instance, else the registered type (or the type itself) made with its widest public constructor, whose arguments are resolved in turn.
        public object Resolve(Type type) {
            object instance;
            if(instances.TryGetValue(type, out instance)) return instance;
            Type implementation;
            if(types.TryGetValue(type, out implementation)) return Resolve(implementation);
            var constructor = type.GetConstructors().OrderByDescending(x => x.GetParameters().Length).FirstOrDefault();
            var arguments = constructor == null ? new object[0] : constructor.GetParameters().Select(x => Resolve(x.ParameterType)).ToArray();
            return CreateInstance(type, arguments);
        }
        protected virtual object CreateInstance(Type type, object[] arguments) { return Activator.CreateInstance(type, arguments); }
        public T Resolve<T>() { return (T)Resolve(typeof(T)); }
    }
}
