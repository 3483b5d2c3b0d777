/*
 * Adds a fluent extension that lets a property metadata builder take any attribute instance and
 * hands the same builder back so further calls can be chained.
 */
using System;
using DevExpress.Data.Browsing;
using DevExpress.Data.Browsing.Design;
using DevExpress.Mvvm;
using DevExpress.Mvvm.DataAnnotations;
using DevExpress.Mvvm.Native;
using DevExpress.Xpf.Reports.UserDesigner.Converters;
using DevExpress.Xpf.Reports.UserDesigner.Editors;
using DevExpress.Xpf.Reports.UserDesigner.Enums;

namespace DevExpress.Xpf.Reports.UserDesigner.Native {
	public static class AddAttributeFluentAPIExtension {
		public static PropertyMetadataBuilder<T, TProperty> AddAttribute<T, TProperty>(this PropertyMetadataBuilder<T, TProperty> builder, Attribute attribute) {
			// The builder is used through its internal attribute interface to reach
			// AddOrReplaceAttribute; the original builder, not a new one, is returned.
			IAttributeBuilderInternal<PropertyMetadataBuilder<T, TProperty>> iBuilder = builder;
			iBuilder.AddOrReplaceAttribute(attribute);
			return builder;
		}
	}
}
