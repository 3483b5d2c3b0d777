/*
 * Wraps a property descriptor so that reads and writes pass through an IXRPropertyConverter,
 * letting the wrapped property appear with the converter's virtual type.
 */
using System;
using System.Windows;
using System.ComponentModel;
using DevExpress.Diagram.Core.Native;
using DevExpress.Utils;
using DevExpress.Xpf.Reports.UserDesigner.Native;

namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram {
    public class ConvertablePropertyDescriptor : PropertyDescriptorWrapper {
        /// <summary>
        /// Builds the wrapped descriptor from a dependency property, using the property's owner
        /// type as the component type.
        /// </summary>
        public static ConvertablePropertyDescriptor Create(DependencyProperty dependencyProperty, IXRPropertyConverter converter) {
            Guard.ArgumentNotNull(dependencyProperty, "dependencyProperty");
            var dependencyPropertyDescriptor = DependencyPropertyDescriptor.FromProperty(dependencyProperty, dependencyProperty.OwnerType);
            return new ConvertablePropertyDescriptor(dependencyPropertyDescriptor, converter);
        }
        readonly IXRPropertyConverter converter;
        public ConvertablePropertyDescriptor(PropertyDescriptor baseDescriptor, IXRPropertyConverter converter)
            : base(baseDescriptor, false) {
            Guard.ArgumentNotNull(converter, "converter");
            this.converter = converter;
        }
        /// <summary>
        /// Reports the converter's virtual type instead of the wrapped property's real type.
        /// </summary>
        public override Type PropertyType { get { return converter.VirtualPropertyType; } }
        /// <summary>
        /// Uses the converter as the TypeConverter only when it is one; otherwise it falls back to
        /// the wrapped descriptor's converter.
        /// </summary>
        public override TypeConverter Converter { get { return converter as TypeConverter ?? base.Converter; } }
        public override object GetValue(object component) {
            var value = base.GetValue(component);
            return converter.Convert(value, component);
        }

        public override void SetValue(object component, object value) {
            // Converts back to the stored form first, so the wrapped property only ever receives
            // its real type.
            var convertedValue = converter.ConvertBack(value, component); 
            base.SetValue(component, convertedValue);
        }
    }
}
