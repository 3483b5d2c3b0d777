/*
 * Adds CustomAction(Type) to the fluent metadata builders for properties and classes, so a
 * CustomActionAttribute naming an action type can be set in a fluent chain.
 */
using System;
using DevExpress.Diagram.Core.Native;
using DevExpress.Internal;
using DevExpress.Mvvm.DataAnnotations;
using DevExpress.Mvvm.Native;
using DataAnnotations = DevExpress.Mvvm.DataAnnotations;
namespace DevExpress.Xpf.Reports.UserDesigner.Native {
	static class CustomActionAttributeFluentAPIExtension {
		/// <summary>
		/// The attribute goes in through the builder's internal AddOrReplaceAttribute, and the same
		/// builder is returned so calls chain.
		/// </summary>
		public static DataAnnotations.PropertyMetadataBuilder<T, TProperty> CustomAction<T, TProperty>(this DataAnnotations.PropertyMetadataBuilder<T, TProperty> builder, Type actionType) {
			((IAttributeBuilderInternal<DataAnnotations.PropertyMetadataBuilder<T, TProperty>>)builder).AddOrReplaceAttribute(new CustomActionAttribute(actionType));
			return builder;
		}
		public static DataAnnotations.ClassMetadataBuilder<T> CustomAction<T>(this DataAnnotations.ClassMetadataBuilder<T> builder, Type actionType) {
			((IAttributeBuilderInternal<DataAnnotations.ClassMetadataBuilder<T>>)builder).AddOrReplaceAttribute(new CustomActionAttribute(actionType));
			return builder;
		}
	}
}
