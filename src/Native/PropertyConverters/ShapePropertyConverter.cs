/*
 * Passes shape values through unchanged in both directions, using ShapeBase as both the real and
 * virtual type, while ExpandableObjectConverter lets the grid expand the shape's own properties.
 */
using System;
using System.ComponentModel;
using DevExpress.XtraPrinting.Shape;
namespace DevExpress.Xpf.Reports.UserDesigner.Native.PropertyConverters {
	internal class ShapePropertyConverter : ExpandableObjectConverter, IXRPropertyConverter {
		public Type PropertyType {
			get { return typeof(ShapeBase); }
		}
		public Type VirtualPropertyType {
			get { return typeof(ShapeBase); }
		}
		public object Convert(object value, object owner) {
			return value;
		}
		public object ConvertBack(object value, object owner) {
			return value;
		}
	}
}
