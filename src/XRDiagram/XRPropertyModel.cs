/*
 * Builds XRPropertyModel instances that link a diagram item's value to a named property of a
 * report object. The first two overloads take the property name from a lambda expression and pass
 * it on to the third, which does the work. The third overload defers two lookups: the property
 * descriptor, unless one is given, is found by name on the report object, and the diagram is found
 * from whatever item the item delegate returns at that moment.
 */
using System;
using System.ComponentModel;
using System.Linq.Expressions;
using DevExpress.Diagram.Core.Native;
using DevExpress.Mvvm;
using DevExpress.Mvvm.Native;
using DevExpress.Xpf.Diagram;
using DevExpress.Diagram.Core;

namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram {
	public static class XRPropertyModel {
		public static XRPropertyModel<TProperty> Create<TProperty, TXRProperty>(
			object xrObject,
			Func<DiagramItem> item,
			Expression<Func<TXRProperty>> xrObjectProperty,
			Func<TProperty> getValue,
			Action<TProperty> setValue,
			TypeConverter typeConverter = null) {
			// The name comes from a parameterless lambda; for example, () => obj.Width yields
			// "Width".
			return Create<TProperty>(item, BindableBase.GetPropertyName(xrObjectProperty), getValue, setValue, xrObject, typeConverter: typeConverter);
		}

		public static XRPropertyModel<TProperty> Create<TXRObject, TProperty, TXRProperty>(
			Func<DiagramItem> item,
			Expression<Func<TXRObject, TXRProperty>> xrObjectProperty,
			Func<TProperty> getValue,
			Action<TProperty> setValue,
			TXRObject xrObject,
			PropertyDescriptor sourceProperty = null,
			TypeConverter typeConverter = null)
			where TXRObject : class {
			return Create<TProperty>(item, ExpressionHelper.GetPropertyName(xrObjectProperty), getValue, setValue, xrObject, sourceProperty, typeConverter);
		}

		public static XRPropertyModel<TProperty> Create<TProperty>(
			Func<DiagramItem> item,
			string xrObjectPropertyName,
			Func<TProperty> getValue,
			Action<TProperty> setValue,
			object xrObject,
			PropertyDescriptor sourceProperty = null,
			TypeConverter typeConverter = null) {

			// A given descriptor is reused as is; otherwise each call looks the descriptor up
			// again by name among the report object's property descriptors.
			Func<PropertyDescriptor> getSourceProperty = sourceProperty != null ? new Func<PropertyDescriptor>(() => sourceProperty) : new Func<PropertyDescriptor>(() =>
				PropertyDescriptorHelper.GetPropertyDescriptors(xrObject)[xrObjectPropertyName]);

			return new XRPropertyModel<TProperty>(
				xrObject,
				getSourceProperty,
				xrObjectPropertyName,
				getValue,
				setValue,
				() => XRDiagramItemBase.GetDiagram(item()),
				typeConverter);
		}
	}
}
