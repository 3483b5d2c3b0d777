/*
 * One property of a report object as a bindable value, used for in-place editing on the surface
 * (a label's text or lines, a parameter's type). Reading Value reads the object; writing a new
 * value writes it to the object as one undoable step of the diagram the item is on (or directly
 * while the item is on no diagram). Whenever the object's property changes, however it changed,
 * Value and ValueChanged are raised.
 */
using System;
using System.ComponentModel;
using DevExpress.Xpf.Reports.UserDesigner.Native;

namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram {
	public class XRPropertyModel<TProperty> : INotifyPropertyChanged {
		readonly object xrObject;
		readonly Func<PropertyDescriptor> getSourceProperty;
		readonly string xrObjectPropertyName;
		readonly Func<TProperty> getValue;
		readonly Action<TProperty> setValue;
		readonly Func<XRDiagramControl> getDiagram;
		public XRPropertyModel(object xrObject, Func<PropertyDescriptor> getSourceProperty, string xrObjectPropertyName, Func<TProperty> getValue, Action<TProperty> setValue, Func<XRDiagramControl> getDiagram, TypeConverter typeConverter) {
			this.xrObject = xrObject;
			this.getSourceProperty = getSourceProperty;
			this.xrObjectPropertyName = xrObjectPropertyName;
			this.getValue = getValue;
			this.setValue = setValue;
			this.getDiagram = getDiagram;
			TypeConverter = typeConverter;
			if(xrObject != null) {
				IObjectTracker tracker;
				Tracker.GetTracker(xrObject, out tracker);
				tracker.ObjectPropertyChanged += (s, e) => {
					if(string.IsNullOrEmpty(e.PropertyName) || e.PropertyName == xrObjectPropertyName)
						RaiseValueChanged();
				};
			}
		}
		public object XRObject { get { return xrObject; } }
		public string XRObjectPropertyName { get { return xrObjectPropertyName; } }
		public PropertyDescriptor SourceProperty { get { return getSourceProperty(); } }
		public TypeConverter TypeConverter { get; private set; }
		public TProperty Value {
			get { return getValue(); }
			set {
				if(Equals(getValue(), value))
					return;
				var diagram = getDiagram();
				if(diagram == null || diagram.UndoManager == null) {
					SetValueCore(value);
					return;
				}
				diagram.UndoManager.Execute(transaction => transaction.Execute(value, SetValueCore, SetValueCore));
			}
		}
		/// <summary>
		/// Writes the value and returns the one it replaced, so undo writes that back.
		/// </summary>
		TProperty SetValueCore(TProperty value) {
			var oldValue = getValue();
			setValue(value);
			RaiseValueChanged();
			return oldValue;
		}
		public event EventHandler ValueChanged;
		public event PropertyChangedEventHandler PropertyChanged;
		void RaiseValueChanged() {
			var propertyChanged = PropertyChanged;
			if(propertyChanged != null)
				propertyChanged(this, new PropertyChangedEventArgs("Value"));
			var valueChanged = ValueChanged;
			if(valueChanged != null)
				valueChanged(this, EventArgs.Empty);
		}
	}
}
