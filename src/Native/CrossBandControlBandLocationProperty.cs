/*
 * Replaces one named property in a descriptor list with a wrapper around a band location
 * descriptor that takes the original property's name, type, attributes and component type. The
 * wrapper reports the original property's type converter instead of its own.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DevExpress.Diagram.Core.Native;
using DevExpress.Xpf.Diagram;
using System.ComponentModel;
using System.Windows;
using DevExpress.Internal;
namespace DevExpress.Xpf.Reports.UserDesigner.Native {
	public class CrossBandControlBandLocationProperty : PropertyDescriptorWrapper {
		readonly TypeConverter converter;
		public CrossBandControlBandLocationProperty(PropertyDescriptor baseDescriptor, PropertyDescriptor sourceProperty)
			: base(baseDescriptor, sourceProperty.Attributes.Cast<Attribute>().ToArray(), sourceProperty.ComponentType, sourceProperty.Name, sourceProperty.PropertyType) {
			converter = sourceProperty.Converter;
		}
		public override TypeConverter Converter { get { return converter; } }
	}
	static class CrossBandControlBandLocationPropertyExtensions {
		internal static IEnumerable<PropertyDescriptor> InjectBandLocationProperty(this IEnumerable<PropertyDescriptor> originalProperties, PropertyDescriptor bandLocationProperty, string propertyName) {
			// Names are matched exactly and ordinally; if no property has the name, the list comes
			// back unchanged.
			var sourceProperty = originalProperties.FirstOrDefault(x => string.Equals(x.Name, propertyName, StringComparison.Ordinal));
			if (sourceProperty == null)
				return originalProperties;
			var newProperty = new CrossBandControlBandLocationProperty(bandLocationProperty, sourceProperty);
			// The original is removed and the replacement appended at the end, so its position
			// changes; Except also drops duplicate entries from the list.
			return originalProperties.Except(sourceProperty.Yield()).Concat(newProperty.Yield());
		}
	}
}
