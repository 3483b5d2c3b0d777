/*
 * A property of a report object shown on another object (its diagram item): reads and writes go
 * to the report object that getRealComponent returns. When a property converter is registered for
 * the property (by the report object's type, or a base of it, and name) or for its type, the property grid sees the
 * converter's virtual type and values: GetValue converts the report value, SetValue converts back,
 * both with the report object as owner, and a converter that is a TypeConverter also converts the
 * text. The designer's own converters are registered at start; XRConverterRegistrator adds more.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;
using DevExpress.Utils;
using DevExpress.Xpf.Reports.UserDesigner.Native.PropertyConverters;

namespace DevExpress.Xpf.Reports.UserDesigner.Native {
	/// <summary>
	/// Wraps one PropertyDescriptor of a report object for a proxy type T. ComponentType reports T,
	/// and each reset, serialize and value call goes to the object that getRealComponent maps the
	/// proxy to.
	/// </summary>
	public class XRProxyPropertyDescriptor : PropertyDescriptor {
		/// <summary>
		/// Registration and lookup both take this one lock, so a lookup never reads either
		/// dictionary while it is being changed.
		/// </summary>
		static readonly object sync = new object();
		/// <summary>
		/// Keyed by the converter's PropertyType; consulted only after no per-property entry has
		/// matched.
		/// </summary>
		static readonly Dictionary<Type, IXRPropertyConverter> typeConverters = new Dictionary<Type, IXRPropertyConverter>();
		/// <summary>
		/// Keyed by owner type plus property name, for example (SeriesBase, "ColorDataMember").
		/// Through FindConverter's BaseType walk, an entry for a base type also covers every type
		/// derived from it.
		/// </summary>
		static readonly Dictionary<Tuple<Type, string>, IXRPropertyConverter> propertyConverters = new Dictionary<Tuple<Type, string>, IXRPropertyConverter>();
		/// <summary>
		/// Runs before the class is first used, so every descriptor and every FindConverter call
		/// sees these built-in converters. A later RegisterConverter for the same PropertyType
		/// replaces one of them.
		/// </summary>
		static XRProxyPropertyDescriptor() {
			RegisterConverter(new ShapePropertyConverter());
			RegisterConverter(new RectangularBorderPropertyConverter());
			RegisterConverter(new ReportSourcePropertyConverter());
			RegisterConverter(new XRParameterPropertyConverter());
			RegisterConverter(new XRSqlQueryCollectionPropertyConverter());
			RegisterConverter(new DesignBindingPropertyConverter());
			RegisterConverter(new ValueBindingPropertyConverter());
			RegisterConverter(new ScriptLanguageTypeConverter());
			// Each lambda only names a property: RegisterPropertyConverter<T> keeps the member
			// name, so x => x.FieldName is stored under (XRGroupSortingSummary, "FieldName").
			RegisterPropertyConverter<DevExpress.XtraReports.UI.XRGroupSortingSummary>(x => x.FieldName, new XRSortingSummaryFieldPropertyConverter());
			RegisterPropertyConverter<DevExpress.XtraReports.Parameters.DynamicListLookUpSettings>(x => x.DataMember, new DataMemberPropertyConverter());
			RegisterPropertyConverter<DevExpress.XtraReports.Parameters.DynamicListLookUpSettings>(x => x.ValueMember, new DynamicListLookUpSettingsFieldPropertyConverter());
			RegisterPropertyConverter<DevExpress.XtraReports.Parameters.DynamicListLookUpSettings>(x => x.DisplayMember, new DynamicListLookUpSettingsFieldPropertyConverter());
			// Each of the three SeriesBase data-member properties gets its own instance of the
			// same converter type.
			RegisterPropertyConverter<DevExpress.XtraCharts.SeriesBase>(x => x.ArgumentDataMember, new SeriesFieldNamePropertyConverter());
			RegisterPropertyConverter<DevExpress.XtraCharts.SeriesBase>(x => x.ColorDataMember, new SeriesFieldNamePropertyConverter());
			RegisterPropertyConverter<DevExpress.XtraCharts.SeriesBase>(x => x.ToolTipHintDataMember, new SeriesFieldNamePropertyConverter());
			RegisterPropertyConverter<DevExpress.XtraReports.UI.GroupField>(x => x.FieldName, new GroupFieldPropertyConverter());
			RegisterPropertyConverter<DevExpress.XtraCharts.DataFilter>(x => x.ColumnName, new SeriesElementDataMemberFieldNamePropertyConverter());
			RegisterPropertyConverter<DevExpress.XtraReports.UI.ParameterBinding>(x => x.ParameterName, new ParameterBindingNameConverter());
			// Collections whose items the designer holds as their owner item's nested items: each row lists those items, of which its collection editor edits its own (IsEditorItem).
			Func<object, object> nestedItems = x => XRDiagram.XRDiagramItemBase.GetNestedItems(x);
			// Registered by type, each of these applies to any property whose type is the
			// converter's PropertyType, whatever object owns it.
			RegisterConverter(new XRDiagramItemCollectionConverter<DevExpress.XtraCharts.AnnotationCollection>(nestedItems));
			RegisterConverter(new XRDiagramItemCollectionConverter<DevExpress.XtraCharts.SeriesCollection>(nestedItems));
			RegisterConverter(new XRDiagramItemCollectionConverter<DevExpress.XtraCharts.ChartTitleCollection>(nestedItems));
			RegisterConverter(new XRDiagramItemCollectionConverter<DevExpress.XtraCharts.LegendCollection>(nestedItems));
			RegisterConverter(new XRDiagramItemCollectionConverter<DevExpress.XtraCharts.XYDiagramPaneCollection>(nestedItems));
			RegisterConverter(new XRDiagramItemCollectionConverter<DevExpress.XtraCharts.SecondaryAxisXCollection>(nestedItems));
			RegisterConverter(new XRDiagramItemCollectionConverter<DevExpress.XtraCharts.SecondaryAxisYCollection>(nestedItems));
			RegisterConverter(new XRDiagramItemCollectionConverter<DevExpress.XtraCharts.SwiftPlotDiagramSecondaryAxisXCollection>(nestedItems));
			RegisterConverter(new XRDiagramItemCollectionConverter<DevExpress.XtraCharts.SwiftPlotDiagramSecondaryAxisYCollection>(nestedItems));
			RegisterConverter(new XRDiagramItemCollectionConverter<DevExpress.XtraReports.UI.CalculatedFieldCollection>(nestedItems));
			RegisterConverter(new XRDiagramItemCollectionConverter<DevExpress.XtraReports.Parameters.ParameterCollection>(nestedItems));
			RegisterConverter(new XRDiagramItemCollectionConverter<DevExpress.XtraReports.UI.FormattingRuleSheet>(nestedItems));
			RegisterConverter(new XRDiagramItemCollectionConverter<DevExpress.XtraReports.UI.XRControlStyleSheet>(nestedItems));
			RegisterConverter(new XRDiagramItemCollectionConverter<DevExpress.XtraReports.UI.SubBandCollection>(nestedItems));
			RegisterConverter(new XRDiagramItemCollectionConverter<DevExpress.XtraReports.UI.XRTableOfContentsLevelCollection>(nestedItems));
			RegisterConverter(new XRDiagramItemCollectionConverter<DevExpress.XtraCharts.ConstantLineCollection>(nestedItems));
			RegisterConverter(new XRDiagramItemCollectionConverter<DevExpress.XtraCharts.StripCollection>(nestedItems));
			RegisterConverter(new XRDiagramItemCollectionConverter<DevExpress.XtraCharts.ScaleBreakCollection>(nestedItems));
			RegisterConverter(new XRDiagramItemCollectionConverter<DevExpress.XtraCharts.SeriesTitleCollection>(nestedItems));
			RegisterConverter(new XRDiagramItemCollectionConverter<DevExpress.XtraReports.UI.PivotGrid.XRPivotGridFieldCollection>(nestedItems));
		}
		/// <summary>
		/// Applies to every property of the converter's PropertyType; a later one replaces an earlier.
		/// </summary>
		public static void RegisterConverter(IXRPropertyConverter converter) {
			// A null converter is rejected before the lock is taken, so the type registry never
			// holds null.
			Guard.ArgumentNotNull(converter, "converter");
			lock(sync)
				typeConverters[converter.PropertyType] = converter;
		}
		/// <summary>
		/// Reduces the lambda to a member name and then registers exactly as the (Type, string)
		/// overload does.
		/// </summary>
		public static void RegisterPropertyConverter<T>(Expression<Func<T, object>> propertyExpression, IXRPropertyConverter propertyConverter) {
			Guard.ArgumentNotNull(propertyExpression, "propertyExpression");
			// A value-type property boxed to object appears as a Convert node around the member
			// access. Unwrapping one unary level reaches the MemberExpression.
			var body = propertyExpression.Body is UnaryExpression ? ((UnaryExpression)propertyExpression.Body).Operand : propertyExpression.Body;
			var member = body as MemberExpression;
			// Anything but a member access, such as a method call or a constant, has no name to
			// use as a key.
			if(member == null)
				throw new ArgumentException("The expression must select a property.", "propertyExpression");
			// Only the member name is kept, and the key type is T, not the member's declaring
			// type. So registering for a derived T leaves the base type without an entry.
			RegisterPropertyConverter(typeof(T), member.Member.Name, propertyConverter);
		}
		/// <summary>
		/// Keyed by the exact (type, name) pair. A second registration for the same pair replaces
		/// the first.
		/// </summary>
		public static void RegisterPropertyConverter(Type type, string property, IXRPropertyConverter propertyConverter) {
			Guard.ArgumentNotNull(type, "type");
			Guard.ArgumentIsNotNullOrEmpty(property, "property");
			// A null converter is rejected, so a hit in this dictionary is never null.
			Guard.ArgumentNotNull(propertyConverter, "propertyConverter");
			lock(sync)
				propertyConverters[Tuple.Create(type, property)] = propertyConverter;
		}
		/// <summary>
		/// A converter registered for the report object's type (or a base of it, up from the object's
		/// own type, else from the property's declaring type) and name wins over one registered for
		/// the property's type.
		/// </summary>
		internal static IXRPropertyConverter FindConverter(PropertyDescriptor property, Type objectType = null) {
			// The whole lookup runs under the lock, so both dictionaries are read in one
			// consistent state.
			lock(sync) {
				IXRPropertyConverter converter;
				// For example, with objectType D derived from SeriesBase and property
				// ColorDataMember, D has no entry, so the loop climbs to SeriesBase and returns
				// the series converter. The loop ends once BaseType yields null.
				for(Type type = objectType ?? property.ComponentType; type != null; type = type.BaseType)
					if(propertyConverters.TryGetValue(Tuple.Create(type, property.Name), out converter))
						return converter;
				// Only an exact PropertyType match counts, so a property typed as a subclass of a
				// registered type gets nothing. With null, values pass through unconverted.
				return typeConverters.TryGetValue(property.PropertyType, out converter) ? converter : null;
			}
		}
		/// <summary>
		/// The proxy is cast to T before getRealComponent runs, so a non-null component that is not
		/// a T throws InvalidCastException on every forwarded call.
		/// </summary>
		public static PropertyDescriptor Create<T>(PropertyDescriptor property, Func<T, object> getRealComponent) {
			return new XRProxyPropertyDescriptor(property, x => getRealComponent((T)x), typeof(T));
		}

		readonly PropertyDescriptor property;
		readonly Func<object, object> getRealComponent;
		readonly Type componentType;
		readonly IXRPropertyConverter converter;
		XRProxyPropertyDescriptor(PropertyDescriptor property, Func<object, object> getRealComponent, Type componentType)
			: base(CheckProperty(property).Name, property.Attributes.Cast<Attribute>().ToArray()) {
			Guard.ArgumentNotNull(getRealComponent, "getRealComponent");
			this.property = property;
			this.getRealComponent = getRealComponent;
			this.componentType = componentType;
			// Looked up once, with the property's ComponentType. PropertyType and Converter use
			// this cached converter, while GetValue and SetValue look one up again for each
			// object.
			converter = FindConverter(property);
		}
		static PropertyDescriptor CheckProperty(PropertyDescriptor property) {
			Guard.ArgumentNotNull(property, "property");
			return property;
		}
		public PropertyDescriptor BaseProperty { get { return property; } }
		public IXRPropertyConverter PropertyConverter { get { return converter; } }
		object GetRealComponent(object component) {
			return getRealComponent(component);
		}
		public override Type ComponentType { get { return componentType; } }
		/// <summary>
		/// With a converter, the grid gets the converter's VirtualPropertyType in place of the
		/// report property's type.
		/// </summary>
		public override Type PropertyType { get { return converter != null ? converter.VirtualPropertyType : property.PropertyType; } }
		public override bool IsReadOnly { get { return property.IsReadOnly; } }
		public override string DisplayName { get { return property.DisplayName; } }
		/// <summary>
		/// The converter replaces the wrapped TypeConverter only when it also derives from
		/// TypeConverter; otherwise text conversion stays with the wrapped property.
		/// </summary>
		public override TypeConverter Converter { get { return converter as TypeConverter ?? property.Converter; } }
		public override object GetValue(object component) {
			object realComponent = GetRealComponent(component);
			object value = property.GetValue(realComponent);
			// This local shadows the field: it is the converter found for realComponent's runtime
			// type, which can differ from the cached one.
			var converter = GetConverter(realComponent);
			return converter != null ? converter.Convert(value, realComponent) : value;
		}
		public override void SetValue(object component, object value) {
			object realComponent = GetRealComponent(component);
			var converter = GetConverter(realComponent);
			// When a converter is found, ConvertBack turns the grid's virtual value back into a
			// report value before the wrapped setter runs, with the report object passed as owner.
			property.SetValue(realComponent, converter != null ? converter.ConvertBack(value, realComponent) : value);
		}
		// One descriptor serves every report object of its rows: a converter registered for the object's own type applies to it.
		IXRPropertyConverter GetConverter(object realComponent) {
			// When getRealComponent returns null, the converter cached at construction is used.
			return realComponent != null ? FindConverter(property, realComponent.GetType()) : converter;
		}
		public override bool CanResetValue(object component) {
			// Reset and serialization checks go to the report object without conversion.
			return property.CanResetValue(GetRealComponent(component));
		}
		public override void ResetValue(object component) {
			property.ResetValue(GetRealComponent(component));
		}
		public override bool ShouldSerializeValue(object component) {
			return property.ShouldSerializeValue(GetRealComponent(component));
		}
		public override bool Equals(object obj) {
			var other = obj as XRProxyPropertyDescriptor;
			// Two proxies are equal when they wrap equal properties for the same proxy type;
			// getRealComponent is not compared.
			return other != null && other.property.Equals(property) && other.componentType == componentType;
		}
		public override int GetHashCode() {
			// Combines the same two fields that Equals compares, so equal proxies hash alike.
			return property.GetHashCode() ^ componentType.GetHashCode();
		}
	}
}
