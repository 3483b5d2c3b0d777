/*
 * Extension methods that swap one descriptor in a property list for a wrapper around another
 * descriptor. The wrapper keeps the original's name, types and attributes. The public overload
 * returns the list unchanged when no name matches. The internal one appends the property when
 * forced and merges attributes from both descriptors.
 */
using DevExpress.Diagram.Core.Native;
using DevExpress.Mvvm.Native;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram {
    public static class DiagramItemPropertyHelper {
        public static IEnumerable<PropertyDescriptor> InjectProperty(this IEnumerable<PropertyDescriptor> editableProperties, PropertyDescriptor property, string propertyName = null) {
            // Matches by propertyName if given, otherwise by the injected property's own name,
            // case-sensitively; the first match wins.
            var descriptor = editableProperties.FirstOrDefault(x => string.Equals(x.Name, propertyName ?? property.Name, System.StringComparison.Ordinal));
            if(descriptor == null)
                return editableProperties;
            var wrapper = new PropertyDescriptorWrapper(property, descriptor.Attributes.Cast<System.Attribute>().ToArray(), descriptor.ComponentType, descriptor.Name, descriptor.PropertyType);
            // The wrapper goes to the end of the sequence, not to the original's position.
            return editableProperties.Except(descriptor.Yield()).Concat(wrapper.Yield());
        }
        internal static IEnumerable<PropertyDescriptor> InjectProperty(this IEnumerable<PropertyDescriptor> editableProperties, PropertyDescriptor property, bool force, string propertyName = null) {
            // SingleOrDefault throws if two descriptors share the name.
            var descriptor = editableProperties.SingleOrDefault(x => string.Equals(x.Name, propertyName ?? property.Name, System.StringComparison.Ordinal));
            if(descriptor == null && !force)
                return editableProperties;
            if(descriptor == null)
                return editableProperties.Concat(property.Yield());
            var wrapper = new PropertyDescriptorWrapper(property, descriptor.Attributes.Cast<System.Attribute>().Union(property.Attributes.Cast<System.Attribute>()).ToArray(), descriptor.ComponentType, descriptor.Name, descriptor.PropertyType);
            return editableProperties.Except(descriptor.Yield()).Concat(wrapper.Yield());
        }
    }
}
