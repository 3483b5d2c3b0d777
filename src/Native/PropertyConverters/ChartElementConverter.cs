/*
 * Shows a chart element of type T in the property grid as a diagram item. It climbs from the
 * owning diagram item to the nearest chart diagram item and asks that chart's item factory for the
 * element's item. When the grid needs text for such an item, the wrapped object is formatted by
 * T's own type converter. Converting back from a diagram item to the element is not supported.
 */
using System;
using System.ComponentModel;
using DevExpress.Diagram.Core;
using DevExpress.Diagram.Core.Native;
using DevExpress.Xpf.Diagram;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;
using DevExpress.Xpf.Reports.UserDesigner.Native.ReportExtensions;
using DevExpress.XtraCharts;

namespace DevExpress.Xpf.Reports.UserDesigner.Native.PropertyConverters {
	public class ChartElementConverter<T> : ExpandableObjectConverter, IXRPropertyConverter where T : ChartElement {
		public Type PropertyType { get { return typeof(T); } }
		public Type VirtualPropertyType { get { return typeof(DiagramItem); } }
		public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType) {
			return destinationType == typeof(string) || base.CanConvertTo(context, destinationType);
		}
		public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType) {
			// Text is produced specially only for XRObjectDiagramItem values. Anything else, or a
			// T converter that cannot produce text, falls to the expandable base converter.
			if(destinationType == typeof(string)) {
				var xrObjectItem = value as XRObjectDiagramItem;
				if(xrObjectItem != null) {
					var converter = TypeDescriptor.GetConverter(typeof(T));
					if(converter.CanConvertTo(context, destinationType)) return converter.ConvertTo(xrObjectItem.XRObject, destinationType);
				}
			}
			return base.ConvertTo(context, culture, value, destinationType);
		}
		public object Convert(object value, object owner) {
			// A null element has no diagram item, so null is returned before the owner is looked
			// up.
			if(value == null) return null;
			var owningChartItem = GetOwner((IDiagramItem)owner);
			// The cast throws if value is not a T, so this converter must only be registered for
			// properties of that type.
			return owningChartItem.ItemFactory((T)value);
		}
		public object ConvertBack(object value, object owner) {
			throw new NotSupportedException();
		}
		/// <summary>
		/// Climbs ParentItem links until it reaches an XRChartDiagramItem, so an element nested
		/// several levels inside a chart still resolves to its chart.
		/// </summary>
		static XRChartDiagramItem GetOwner(IDiagramItem item) {
			return item as XRChartDiagramItem ?? GetOwner(item.ParentItem());
		}
	}
}
