// Plain stand-in for the framework's types (DevExpress.Utils.Design, DevExpress.Utils.IoC), written from the library's calls.
namespace DevExpress.Utils.Design {
    public enum ImageSize { Size16x16, Size32x32 }
    public enum ImageType { Colored, GrayScaled, Office2013 }
}
namespace DevExpress.Utils.IoC {
    using System;
    using System.Collections.Generic;
    public class IntegrityContainer {
        readonly Dictionary<Type, object> instances = new Dictionary<Type, object>();
        public void RegisterInstance<T>(T instance) { instances[typeof(T)] = instance; }
        public object Resolve(Type type) {
            object instance;
            if(instances.TryGetValue(type, out instance)) return instance;
            return Activator.CreateInstance(type);
        }
        public T Resolve<T>() { return (T)Resolve(typeof(T)); }
    }
}
