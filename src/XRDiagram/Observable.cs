/*
 * A value that tells its listeners when it changes, such as the script of the report shared by the
 * scripts editor and the scripting model. Setting an equal value raises nothing.
 */
using System;
using System.Collections.Generic;

namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram {
	public class Observable<T> {
		T value;
		public Observable() {
		}
		public Observable(T value) {
			this.value = value;
		}
		public T Value {
			get { return value; }
			set {
				if(EqualityComparer<T>.Default.Equals(this.value, value))
					return;
				this.value = value;
				var handler = ValueChanged;
				if(handler != null)
					handler();
			}
		}
		public event Action ValueChanged;
	}
}
