/*
 * Presents a collection property as a read-only list of diagram items. The incoming value is
 * ignored, and the list comes from a callback that is given the owner. As text it shows the shared
 * collection display name. Converting back throws.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Collections.Generic;
using System.Globalization;
using DevExpress.Data.Native;
using DevExpress.Diagram.Core;
using DevExpress.Mvvm.Native;
using DevExpress.Utils.Design;
using DevExpress.Xpf.Diagram;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;
namespace DevExpress.Xpf.Reports.UserDesigner.Native.PropertyConverters {
	public class XRDiagramItemCollectionConverter<TOriginalCollection> : TypeConverter, IXRPropertyConverter where TOriginalCollection : IList {
		/// <summary>
		/// Maps the owner to the object returned as the virtual collection; the caller decides how
		/// that object is found.
		/// </summary>
		readonly Func<object, object> getRootItemFunc;
		public XRDiagramItemCollectionConverter(Func<object, object> getRootItemFunc) {
			this.getRootItemFunc = getRootItemFunc;
		}
		public Type PropertyType { get { return typeof(TOriginalCollection); } }
		public Type VirtualPropertyType { get { return typeof(IList<DiagramItem >); } }
		public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType) {
			return destinationType == typeof(string) || base.CanConvertTo(context, destinationType);
		}
		public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType) {
			if(destinationType == typeof(string)) {
				return CollectionTypeConverter.DisplayName;
			}
			return base.ConvertTo(context, culture, value, destinationType);
		}
		public object Convert(object value, object owner) {
			// Only the owner is used and the original collection in value is discarded, so the
			// callback's result should match VirtualPropertyType.
			return getRootItemFunc(owner);
		}
		/// <summary>
		/// Edits cannot be written back through this converter.
		/// </summary>
		public object ConvertBack(object value, object owner) { throw new NotSupportedException(); }
	}
}
