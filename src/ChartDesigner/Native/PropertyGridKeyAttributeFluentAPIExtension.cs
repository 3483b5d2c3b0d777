/*
 * Adds fluent PropertyGridKey calls to the metadata builders for properties and classes. Each one
 * casts the builder to its internal attribute interface, adds or replaces a
 * PropertyGridKeyAttribute with the given key, and returns the same builder so further calls can
 * be chained.
 */
using DevExpress.Mvvm.DataAnnotations;
using DevExpress.Mvvm.Native;
using DevExpress.Xpf.Reports.UserDesigner.Themes;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;
using DevExpress.Xpf.Reports.UserDesigner.ChartDesigner.Native;

namespace DevExpress.Xpf.Reports.UserDesigner.ChartDesigner.Native {
	public static class PropertyGridKeyAttributeFluentAPIExtension {
		public static PropertyMetadataBuilder<T, TProperty> PropertyGridKey<T, TProperty>(this PropertyMetadataBuilder<T, TProperty> builder, PropertyGridKey key) {
			((IAttributeBuilderInternal<PropertyMetadataBuilder<T, TProperty>>)builder).AddOrReplaceAttribute<PropertyGridKeyAttribute>(new PropertyGridKeyAttribute(key));
			return builder;
		}
		public static ClassMetadataBuilder<T> PropertyGridKey<T>(this ClassMetadataBuilder<T> builder, PropertyGridKey key) {
			((IAttributeBuilderInternal<ClassMetadataBuilder<T>>)builder).AddOrReplaceAttribute<PropertyGridKeyAttribute>(new PropertyGridKeyAttribute(key));
			return builder;
		}
	}
}
