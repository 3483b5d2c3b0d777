/*
 * Edits an enum-typed style property as a string. Values are converted through an
 * EnumTypeConverter for T in the current culture. The drop-down choices come from the converter
 * passed to the constructor. Every call uses one static stub context in place of the grid's own
 * context.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using DevExpress.Utils.Design;
using DevExpress.XtraReports.Design;
namespace DevExpress.Xpf.Reports.UserDesigner.Native.PropertyConverters {
	public class XRControlStylePropertiesConverter<T> : TypeConverter, IXRPropertyConverter {
#pragma warning disable 612,618
		/// <summary>
		/// Being static in a generic class, one stub exists per closed type T and is shared by its
		/// instances.
		/// </summary>
		protected static readonly XRStubTypeDescriptorContext stubContext = new XRStubTypeDescriptorContext();
#pragma warning restore 612,618
		readonly TypeConverter standartValuesProvider;
		public Type PropertyType {
			get { return typeof(T); }
		}
		public Type VirtualPropertyType {
			get { return typeof(string); }
		}
		public XRControlStylePropertiesConverter(TypeConverter standartValuesProvider) { this.standartValuesProvider = standartValuesProvider; }
		object IXRPropertyConverter.Convert(object value, object owner) {
			// A new converter is made on each call; it turns the value into its display string.
			var converter = new EnumTypeConverter(PropertyType);
			return converter.ConvertTo(stubContext, CultureInfo.CurrentCulture, value, typeof(string));
		}
		object IXRPropertyConverter.ConvertBack(object value, object owner) {
			var converter = new EnumTypeConverter(PropertyType);
			// This is the reverse path: the edited string is parsed back into a value of T.
			return converter.ConvertFrom(stubContext, CultureInfo.CurrentCulture, value);
		}
		/// <summary>
		/// Always true, so the grid can offer a drop-down list of values.
		/// </summary>
		public override bool GetStandardValuesSupported(ITypeDescriptorContext context) {
			return true;
		}
		public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context) {
			// The grid's context is ignored and the provider is queried with the stub context.
			return standartValuesProvider.GetStandardValues(stubContext);
		}
	}
}
