/*
 * Caches one wrapper per source object, keyed by a TargetWeakReference wrapping that object, so a
 * later request for the same object returns the stored wrapper instead of building a new one.
 */
using System;
using System.Collections.Generic;

namespace DevExpress.Xpf.Reports.UserDesigner.Native {
    public sealed class SourcePropertiesWrappersManager<T, TWrap> where T : class where TWrap : class {
        readonly Dictionary<TargetWeakReference, TWrap> wrappers = new Dictionary<TargetWeakReference, TWrap>();

        public TWrap Wrap(T obj, Func<T, TWrap> wrapFunc) {
            // Null input yields null and adds nothing to the cache.
            if(obj == null)
                return null;
            TWrap wrapper;
            TargetWeakReference key = new TargetWeakReference(obj);
            if(wrappers.TryGetValue(key, out wrapper)) {
                if(wrapper != null)
                    return wrapper;
                // A stored null wrapper, which wrapFunc may have returned earlier, is removed so
                // that the Add below does not hit a duplicate key.
                wrappers.Remove(key);
            }
            TWrap newWrapper = wrapFunc(obj);
            wrappers.Add(key, newWrapper);
            return newWrapper;
        }
    }
}
