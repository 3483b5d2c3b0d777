/*
 * Keeps one editor's value and a property of the diagram's current selection in step, in both
 * directions. PropertyData walks a dot-separated path from the selection model down to the object
 * that owns the property, and returns the property's descriptor, its value and that owner. A
 * parameter change, and every PropertyChanged of the selection model, pushes the model value into
 * the editor. Each editor change that has no validation error pushes the value back through the
 * same descriptor. When the path resolves to no property, the editor is cleared and disabled.
 */
using DevExpress.Diagram.Core;
using DevExpress.Mvvm.Native;
using DevExpress.Mvvm.UI.Interactivity;
using DevExpress.Xpf.Editors;
using System;
using System.Windows;
using System.ComponentModel;

namespace DevExpress.Xpf.Reports.UserDesigner.Native {
    public class SyncPropertyBehavior : Behavior<BaseEdit> {
        public static readonly DependencyProperty ParametersProperty = DependencyProperty.Register("Parameters", typeof(BehaviorParameters), typeof(SyncPropertyBehavior), new PropertyMetadata(null, ParametersChangedCallback));

        public BehaviorParameters Parameters {
            get { return (BehaviorParameters)GetValue(ParametersProperty); }
            set { SetValue(ParametersProperty, value); }
        }
        /// <summary>
        /// Moves the PropertyChanged subscription from the old selection model to the new one. If
        /// the behavior is already attached, it also refreshes the editor at once; before
        /// attachment, OnAttached does that first refresh.
        /// </summary>
        static void ParametersChangedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e) {
            SyncPropertyBehavior behavior = (SyncPropertyBehavior)d;
            BehaviorParameters oldValue = e.OldValue as BehaviorParameters;
            if(oldValue != null && oldValue.SelectionModel != null) {
                oldValue.SelectionModel.PropertyChanged -= behavior.SelectionModel_PropertyChanged;
            }
            BehaviorParameters newValue = e.NewValue as BehaviorParameters;
            if(behavior.AssociatedObject != null) {
                behavior.SyncEditorWithModel(newValue);
            }
            if(newValue != null && newValue.SelectionModel != null) {
                newValue.SelectionModel.PropertyChanged += behavior.SelectionModel_PropertyChanged;
            }
        }
        protected override void OnAttached() {
            base.OnAttached();
            // The first read runs before EditValueChanged is hooked, so loading the model value
            // into the editor is not written back to the model.
            SyncEditorWithModel(Parameters);
            AssociatedObject.EditValueChanged += AssociatedObject_EditValueChanged;
        }
        protected override void OnDetaching() {
            AssociatedObject.EditValueChanged -= AssociatedObject_EditValueChanged;
            base.OnDetaching();
        }
        /// <summary>
        /// Resolves the path again on each call, so the current selection decides the value. Null
        /// parameters, or a last segment that resolves to nothing, leave value null and
        /// propertyIsFound false.
        /// </summary>
        internal void SyncEditorWithModel(BehaviorParameters parameters) {
            object value = null;
            bool propertyIsFound = false;
            if(parameters != null) {
                PropertyData propertyData = PropertyData.GetPropertyData(parameters.SelectionModel, parameters.PropertyPath);
                if(propertyData.PropertyDescriptor != null) {
                    value = propertyData.PropertyValue;
                    propertyIsFound = true;
                }
            }
            // Assigning only on a real difference avoids raising EditValueChanged again, whose
            // handler would write the same value straight back into the model.
            if(!object.Equals(AssociatedObject.EditValue, value)) {
                AssociatedObject.EditValue = value;
            }
            // The editor shows null while disabled, so nobody can type into a property that the
            // current selection does not have.
            AssociatedObject.IsEnabled = propertyIsFound;
        }
        /// <summary>
        /// Writes the editor value through the last segment's descriptor onto the object that owns
        /// it. A path that resolves to nothing writes nothing.
        /// </summary>
        internal void SyncModelWithEditor(BehaviorParameters parameters) {
            if(parameters != null) {
                var propertyData = PropertyData.GetPropertyData(parameters.SelectionModel, parameters.PropertyPath);
                if(propertyData.PropertyDescriptor != null)
                    propertyData.PropertyDescriptor.SetValue(propertyData.Component, AssociatedObject.EditValue);
            }
        }
        void SelectionModel_PropertyChanged(object sender, PropertyChangedEventArgs e) {
            // Reacts to any property name, so every selection change triggers a full re-read.
            if(AssociatedObject != null)
                SyncEditorWithModel(Parameters);
        }
        void AssociatedObject_EditValueChanged(object sender, RoutedEventArgs e) {
            // Values that fail the editor's validation stay in the editor and never reach the
            // model.
            if(AssociatedObject.ValidationError == null)
                SyncModelWithEditor(Parameters);
        }
        /// <summary>
        /// A read-only pair of selection model and path. To point the behavior elsewhere, assign a
        /// new instance so that ParametersChangedCallback runs.
        /// </summary>
        public class BehaviorParameters {
            public SelectionModel<IDiagramItem> SelectionModel { get; private set; }
            public string PropertyPath { get; private set; }
            public BehaviorParameters(SelectionModel<IDiagramItem> selectionModel, string propertyPath) {
                SelectionModel = selectionModel;
                PropertyPath = propertyPath;
            }
        }
    }
    class PropertyData {
        readonly PropertyDescriptor propertyDescriptor;
        readonly object propertyValue;
        readonly object component;
        /// <summary>
        /// Walks the path one segment at a time. Each name is looked up among the descriptors for
        /// the current component; then owner becomes that component, and component becomes its
        /// value. For the path "A.B", the first step leaves owner = model and component = model.A;
        /// the second leaves owner = model.A and holds B's descriptor. The returned Component is
        /// that owner, the object later passed to SetValue.
        /// </summary>
        public static PropertyData GetPropertyData(SelectionModel<IDiagramItem> model, string propertyPath) {
            object component = model;
            object owner = null;
            PropertyDescriptor propertyDescriptor = null;
            foreach(string path in propertyPath.Split('.')) {
                // A null intermediate value throws ArgumentException, including one produced when
                // a name found no descriptor. Only the last segment may fail to resolve, and then
                // the descriptor is null.
                if(component == null)
                    throw new ArgumentException("Incorrect property path");
                propertyDescriptor = DevExpress.Diagram.Core.Native.PropertyDescriptorHelper.GetPropertyValueDescriptorsCore(owner, component, propertyDescriptor)[path];
                owner = component;
                component = MayBe.With(propertyDescriptor, x => x.GetValue(owner));
            }
            // Reads the final value from owner. With no descriptor the value is null, and callers
            // treat the property as absent.
            object value = propertyDescriptor == null ? null : propertyDescriptor.GetValue(owner);
            return new PropertyData(propertyDescriptor, value, owner);
        }
        public PropertyData(PropertyDescriptor propertyDescriptor, object propertyValue, object component) {
            this.propertyDescriptor = propertyDescriptor;
            this.propertyValue = propertyValue;
            this.component = component;
        }
        public PropertyDescriptor PropertyDescriptor { get { return propertyDescriptor; } }
        public object PropertyValue { get { return propertyValue; } }
        public object Component { get { return component; } }
    }
}
