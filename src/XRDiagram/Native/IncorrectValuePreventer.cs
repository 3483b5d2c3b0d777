/*
 * Wraps a fallback factory in a WPF value converter. Values pass to the target unchanged, but a
 * value coming back from the target that equals default(T) is replaced by a fresh value from the
 * factory. Create is the only way in, and the nested converter keeps the factory and calls it on
 * each such write-back.
 */
namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram.Native {
	using System;
	using System.Globalization;
	using System.Windows;
	using System.Windows.Data;
	using DevExpress.Diagram.Core.Native.Types;
	using DevExpress.Diagram.Core;
	using DevExpress.Diagram.Core.GeometryAdorners;
	using DevExpress.Diagram.Core.Layout.Native;
	using System.Windows.Data.Native;
	using DevExpress.Diagram.Core.Native;
	using DevExpress.Data;
	using DevExpress.Mvvm.Native;
	using AppClipboard;
	using ClipboardFormatBinding;
	using DevExpress.Diagram.Core.Native.Geometry;
	using DevExpress.Mvvm;
	using DevExpress.Xpf.Reports.UserDesigner.Native;
	using DevExpress.Xpf.Diagram;
	using DevExpress.Xpf.Reports.UserDesigner.Native.Clipboard;
	using DevExpress.Mvvm.NativeInterfaces;
	using PersistentRepository = DevExpress.Utils.Serializing.PersistentRepository;
	using SerializationInfoEventArgs = DevExpress.Utils.Serializing.SerializationInfoEventArgs;
	using MetadataItemRepresentation = DevExpress.XtraReports.Native.SerializationExtensions.MetadataItemRepresentation;
	using IdentifierReference = DevExpress.XtraReports.Native.SerializationExtensions.IdentifierReference;
	using PropertiesRepository = DevExpress.XtraReports.Native.SerializationExtensions.PropertiesRepository;
	using IdentifiableJsonDeserializationContext = DevExpress.Xpf.Reports.UserDesigner.XRDiagram.Native.SerializationExtensions.IdentifiableJsonDeserializationContext;
	using DevExpress.Xpf.Reports.UserDesigner.XRDiagram.Native.SerializationExtensions;
	using DevExpress.Xpf.Reports.UserDesigner.XRDiagram.Native.XmlComparer.Utils;
	using DevExpress.Xpf.Reports.UserDesigner.XRDiagram.Native.SerializationExtensions.ForXML;
	static class IncorrectValuePreventer {
		/// <summary>
		/// T decides what counts as an incorrect value: for a reference type it is null, and for
		/// int it is 0.
		/// </summary>
		public static IValueConverter Create<T>(Func<T> getFallbackValue) {
			return new IncorrectValuePreventerCore<T>(getFallbackValue);
		}
		sealed class IncorrectValuePreventerCore<T> : IValueConverter {
			readonly Func<T> getFallbackValue;
			public IncorrectValuePreventerCore(Func<T> getFallbackValue) {
				// The factory is required at construction, so ConvertBack never has to check it
				// for null.
				DevExpress.Utils.Guard.ArgumentNotNull(getFallbackValue, "getFallbackValue");
				this.getFallbackValue = getFallbackValue;
			}
			/// <summary>
			/// The source-to-target direction passes every value through; only writes back to the
			/// source are filtered.
			/// </summary>
			public object Convert(object value, Type targetType, object parameter, CultureInfo culture) {
				return value;
			}
			public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) {
				// object.Equals compares the boxed value with the boxed default(T). With T = int,
				// a returned 0 is swapped for getFallbackValue() while 5 passes through. A value
				// of another type, such as a long 0, never equals the default and passes as is.
				if(object.Equals(value, default(T)))
					return getFallbackValue();
				return value;
			}
		}
	}
}
