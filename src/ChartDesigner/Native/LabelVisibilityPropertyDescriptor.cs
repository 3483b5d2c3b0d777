/*
 * Wraps a property descriptor so the chart designer's property grid shows it under a fixed name,
 * in the General category, with a themed labels-visibility editor and a key that hides it in the
 * designer's properties tab.
 */
using System;
using System.ComponentModel;
using DevExpress.Diagram.Core.Native;
using DevExpress.Mvvm.DataAnnotations;
using DevExpress.Xpf.Reports.UserDesigner.Themes;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;

namespace DevExpress.Xpf.Reports.UserDesigner.ChartDesigner.Native {
	public class LabelVisibilityPropertyDescriptor : PropertyDescriptorWrapper {
		public LabelVisibilityPropertyDescriptor(PropertyDescriptor property) : base(property, false) {
		}
		public override string Name {
				get { return "ChartDesignerLabelsVisibility"; }
		}
		public override AttributeCollection Attributes {
			get {
				return GetAttributes();
			}
		}
		/// <summary>
		/// Rebuilt on every read. FromExisting keeps the wrapped property's attributes but replaces
		/// any of the same type with these three.
		/// </summary>
		AttributeCollection GetAttributes() {
			var original = base.Attributes;
			return AttributeCollection.FromExisting(original, new Attribute[] {
				new CategoryAttribute("General"),
				new PropertyGridEditorAttribute() { 
					TemplateKey = new PropertyGridEditorThemeKeyExtension("DevExpress_Xpf_Reports_UserDesigner_PropertyGrid_PropertyDefinitions_ChartDesignerLabelsVisibility_PropertyGridEditor")
				},
				new PropertyGridKeyAttribute(PropertyGridKey.HideInChartDesignerPropertiesTab)
			});
		}
	}
}
