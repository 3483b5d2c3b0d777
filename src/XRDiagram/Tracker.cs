/*
 * Tells designer items when a property of a report object changes. Each object gets one tracker,
 * kept as long as the object lives, that listens to the value changes of the object's properties
 * (edits made through property descriptors, and objects that raise PropertyChanged themselves).
 * Set writes a property through its descriptor, so the change reaches every tracker listener.
 */
using System;
using System.ComponentModel;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;
using DevExpress.Xpf.Reports.UserDesigner.Native;

namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram {
	public static class Tracker {
		static readonly ConditionalWeakTable<object, ObjectTracker> trackers = new ConditionalWeakTable<object, ObjectTracker>();
		public static void GetTracker(object obj, out IObjectTracker tracker) {
			tracker = GetObjectTracker(obj);
		}
		static ObjectTracker GetObjectTracker(object obj) {
			return trackers.GetValue(obj, x => new ObjectTracker(x));
		}
		public static void Set<T, TProperty>(T obj, Expression<Func<T, TProperty>> property, TProperty value) where T : class {
			string name = ((MemberExpression)property.Body).Member.Name;
			var tracker = GetObjectTracker(obj);
			var descriptor = TypeDescriptor.GetProperties(obj)[name];
			if(descriptor != null && !descriptor.IsReadOnly) {
				tracker.ForgetRaised();
				descriptor.SetValue(obj, value);
				tracker.RaiseIfNotRaised(name);
			} else {
				obj.GetType().GetProperty(name).SetValue(obj, value, null);
				tracker.Raise(name);
			}
		}

		sealed class ObjectTracker : IObjectTracker {
			readonly object obj;
			string lastRaised;
			public ObjectTracker(object obj) {
				this.obj = obj;
				foreach(PropertyDescriptor descriptor in TypeDescriptor.GetProperties(obj)) {
					string name = descriptor.Name;
					descriptor.AddValueChanged(obj, (s, e) => Raise(name));
				}
				var notifier = obj as INotifyPropertyChanged;
				if(notifier != null)
					notifier.PropertyChanged += (s, e) => Raise(e.PropertyName);
			}
			public object Object { get { return obj; } }
			public event PropertyChangedEventHandler ObjectPropertyChanged;
			public void Raise(string propertyName) {
				lastRaised = propertyName;
				var handler = ObjectPropertyChanged;
				if(handler != null)
					handler(obj, new PropertyChangedEventArgs(propertyName));
			}
			public void ForgetRaised() {
				lastRaised = null;
			}
			/// <summary>
			/// A descriptor that reports its own value changes has already told the listeners.
			/// </summary>
			public void RaiseIfNotRaised(string propertyName) {
				if(lastRaised != propertyName)
					Raise(propertyName);
				lastRaised = null;
			}
		}
	}
}
