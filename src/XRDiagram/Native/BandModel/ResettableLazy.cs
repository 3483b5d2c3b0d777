/*
 * Builds the value only when Value is first read, and lets Reset run a cleanup callback on context
 * taken from the old value before rebuilding it at once. The non-generic factory only saves
 * callers from writing the type arguments.
 */
using DevExpress.Utils;
using System;
namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram.Native.BandModel {
	static class ResettableLazy {
		public static ResettableLazy<T, V> New<T, V>(Func<T> getValue, Func<T, V> getResetContext, Action<V> onReset) {
			return new ResettableLazy<T, V>(getValue, getResetContext, onReset);
		}
	}
	class ResettableLazy<T, V> {
		readonly Func<T> getValue;
		readonly Func<T, V> getResetContext;
		Action<V> onReset;
		bool initialized;
		T value;
		V resetContext;
		public ResettableLazy(Func<T> getValue, Func<T, V> getResetContext, Action<V> onReset) {
			Guard.ArgumentNotNull(getValue, "getValue");
			Guard.ArgumentNotNull(getResetContext, "getResetContext");
			Guard.ArgumentNotNull(onReset, "onReset");
			this.getValue = getValue;
			this.getResetContext = getResetContext;
			this.onReset = onReset;
		}
		public T Value {
			get {
				if(!initialized) {
					initialized = true;
					InitializeValue();
				}
				return value;
			}
		}
		/// <summary>
		/// onReset gets the context from the previous build, or default(V) if nothing has been
		/// built yet.
		/// </summary>
		public void Reset() {
			onReset(resetContext);
			initialized = true;
			InitializeValue();
		}
		void InitializeValue() {
			value = getValue();
			resetContext = getResetContext(value);
		}
	}
}
