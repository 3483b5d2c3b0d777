/*
 * Property descriptors and converter wrappers that tailor how report objects appear in the
 * designer's property grid. The Editable descriptors expose an existing property under a new name
 * and attach an editor template by theme key. The interactive-sorting descriptor reads the label's
 * InteractiveSorting through the control item's XRObject. Its converter appends an
 * EditableTargetBand sub-property to the ones the base converter lists.
 * NonExpandableConverterWrapper keeps a converter's behaviour but hides its sub-properties.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using DevExpress.Diagram.Core.Native;
using DevExpress.Mvvm.DataAnnotations;
using DevExpress.Utils.Extensions;
using DevExpress.Xpf.Utils;
using DevExpress.Xpf.Reports.UserDesigner.Commands;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;
using DevExpress.Xpf.Reports.UserDesigner.Themes;
using DevExpress.Xpf.Reports.UserDesigner.Native.PropertyConverters;
using DevExpress.XtraReports.UI;
using DevExpress.XtraReports.UserDesigner.Native;

namespace DevExpress.Xpf.Reports.UserDesigner.Native {
	class EditableStylePropertyDescriptor : NonExpandablePropertyDescriptor<object> {
		/// <summary>
		/// Prepended to the wrapped property's name so the editable copy does not clash with the
		/// original.
		/// </summary>
		internal const string EditablePropertyNamePrefix = "Editable";
		public EditableStylePropertyDescriptor(PropertyDescriptor property) : base(property, x => x) { }
		/// <summary>
		/// Example: a wrapped property named "Style" becomes "EditableStyle".
		/// </summary>
		public override string Name { get { return string.Format("{0}{1}", EditablePropertyNamePrefix, base.Name); } }
		/// <summary>
		/// Attaches the theme-keyed editor template the grid uses for this property.
		/// </summary>
		protected override IEnumerable<Attribute> GetAdditionalAttributes() {
			return new[] {
				new PropertyGridEditorAttribute(){ TemplateKey= new PropertyGridEditorThemeKeyExtension("DevExpress_Xpf_Reports_UserDesigner_PropertyGrid_PropertyDefinitions_EditableStyle_PropertyGridEditor") }
			};
		}
	}
	class EditableSymbologyPropertyDescriptor : NonExpandablePropertyDescriptor<XRBarCodeDiagramItem> {
		/// <summary>
		/// Reads Symbology from the barcode control behind the diagram item.
		/// </summary>
		public EditableSymbologyPropertyDescriptor() : base(DevExpress.Mvvm.Native.ExpressionHelper.GetProperty((XRBarCode x) => x.Symbology), x => x.XRObject) { }
		public override string Name { get { return "EditableSymbology"; } }
		protected override IEnumerable<Attribute> GetAdditionalAttributes() {
			return new[] { 
				new PropertyGridEditorAttribute(){ TemplateKey= new PropertyGridEditorThemeKeyExtension("DevExpress_Xpf_Reports_UserDesigner_PropertyGrid_PropertyDefinitions_EditableSymbology_PropertyGridEditor") }
			};
		}
	}
	class EditableTargetBandPropertyDescriptor : NonExpandablePropertyDescriptor<SortingOptions> {
		/// <summary>
		/// Reads TargetBand directly from the SortingOptions object, so no unwrapping is needed.
		/// </summary>
		public EditableTargetBandPropertyDescriptor() : base(DevExpress.Mvvm.Native.ExpressionHelper.GetProperty((SortingOptions x) => x.TargetBand), x => x) { }
		public override string Name { get { return "EditableTargetBand"; } }
		protected override IEnumerable<Attribute> GetAdditionalAttributes() {
			return new[] { 
				new PropertyGridEditorAttribute(){ TemplateKey= new PropertyGridEditorThemeKeyExtension("DevExpress_Xpf_Reports_UserDesigner_PropertyGrid_PropertyDefinitions_EditableTargetBand_PropertyGridEditor") }
			};
		}
	}
	class InteractiveSortingPropertyDescriptor : DevExpress.Diagram.Core.Native.ProxyPropertyDescriptor.ProxyPropertyDescriptorCore<XRControlDiagramItem> {
		public InteractiveSortingPropertyDescriptor() : base(DevExpress.Mvvm.Native.ExpressionHelper.GetProperty((XRLabel x) => x.InteractiveSorting), x => x.XRObject) { }
		/// <summary>
		/// Builds a new wrapper around the base converter on each access.
		/// </summary>
		public override System.ComponentModel.TypeConverter Converter { get { return new InteractiveSortingConverter(base.Converter); } }
		class InteractiveSortingConverter : TypeConverterWrapper {
			readonly TypeConverter baseConverter;
			public InteractiveSortingConverter(TypeConverter baseConverter) {
				this.baseConverter = baseConverter;
			}
			protected override TypeConverter BaseConverter { get { return baseConverter; } }
			/// <summary>
			/// Keeps every sub-property the base converter reports and adds EditableTargetBand
			/// after them.
			/// </summary>
			public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value, Attribute[] attributes) {
				var baseProperties = base.GetProperties(context, value, attributes).Cast<PropertyDescriptor>();
				var customProperties = new PropertyDescriptor[] { new EditableTargetBandPropertyDescriptor() };
				return new PropertyDescriptorCollection(baseProperties.Concat(customProperties).ToArray());
			}
			/// <summary>
			/// The context is handed to the wrapped converter unchanged.
			/// </summary>
			protected override ITypeDescriptorContext GetWrapperContext(ITypeDescriptorContext context) {
				return context;
			}
		}
	}
	class NonExpandableConverterWrapper : TypeConverterWrapper {
		readonly TypeConverter typeConverter;
		public NonExpandableConverterWrapper(TypeConverter typeConverter) {
			this.typeConverter = typeConverter;
		}
		protected override TypeConverter BaseConverter { get { return typeConverter; } }
		/// <summary>
		/// Reporting no property support stops the grid from expanding the value, while the wrapped
		/// converter still does the conversions.
		/// </summary>
		public override bool GetPropertiesSupported(ITypeDescriptorContext context) { return false; }
		protected override ITypeDescriptorContext GetWrapperContext(ITypeDescriptorContext context) {
			return context;
		}
	}
}
