/*
 * Property-descriptor helpers for the report designer's property grid: one hides a property, the
 * other files some chart series properties under the "General" category. Both return new
 * descriptors with extra attributes and leave the original unchanged.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using DevExpress.Mvvm.Native;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;
using DevExpress.Diagram.Core.Native;
using DevExpress.Diagram.Core;
using DevExpress.XtraCharts;

namespace DevExpress.Xpf.Reports.UserDesigner.Native {
	static class ReportDesignerPropertyDescriptorHelper {
		public static PropertyDescriptor HideInPropertyGrid(this PropertyDescriptor pd) {
			var attributes = new Attribute[]{
				new DisplayAttribute() { AutoGenerateField = false },
				BrowsableAttribute.No
			};
			// The existing attributes are kept and the two hiding attributes are appended. The
			// wrapper exposes the combined set, so grids that honor either
			// DisplayAttribute.AutoGenerateField or Browsable skip the property.
			var joinedAttributes = pd.Attributes.Cast<Attribute>().Concat(attributes).ToArray();
			return new PropertyDescriptorWrapper(pd, joinedAttributes);
		}
		public static PropertyDescriptor AssignCategoryGroup(PropertyDescriptor propertyDescriptor) {
			// Names come from lambdas, so they follow any renames of the members. For example, a
			// descriptor named "Visible" comes back as a copy carrying
			// CategoryAttribute("General").
			if(propertyDescriptor.Name == ExpressionHelper.GetPropertyName((SeriesBase x) => x.Visible)) {
				return PropertyDescriptorHelper.ConcatAttributes(propertyDescriptor, new CategoryAttribute("General"));
			}
			if(propertyDescriptor.Name == ExpressionHelper.GetPropertyName((SeriesBase x) => x.ShowInLegend)) {
				return PropertyDescriptorHelper.ConcatAttributes(propertyDescriptor, new CategoryAttribute("General"));
			}
			if(propertyDescriptor.Name == ExpressionHelper.GetPropertyName((SeriesBase x) => x.View)) {
				return PropertyDescriptorHelper.ConcatAttributes(propertyDescriptor, new CategoryAttribute("General"));
			}
			if(propertyDescriptor.Name == ExpressionHelper.GetPropertyName((Series x) => x.Name)) {
				return PropertyDescriptorHelper.ConcatAttributes(propertyDescriptor, new CategoryAttribute("General"));
			}
			// Descriptors with any other name are returned as the same instance.
			return propertyDescriptor;
		}
	}
}
