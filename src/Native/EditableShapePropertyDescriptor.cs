/*
 * Presents a shape control's Shape as an editable RotatedShape property named EditableShape, with
 * a custom converter, a shape action and a themed grid editor. Each read wraps the current shape
 * in a new RotatedShape. Each write clones the wrapper's shape and stores the clone, so the
 * control does not keep the instance held by the editor's wrapper.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using DevExpress.Diagram.Core;
using DevExpress.Diagram.Core.Native;
using DevExpress.Mvvm.DataAnnotations;
using DevExpress.Xpf.Reports.UserDesigner.Themes;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram.Native;
using DevExpress.XtraPrinting.Shape;
using DevExpress.XtraPrinting.Shape.Native;

namespace DevExpress.Xpf.Reports.UserDesigner.Native {
	class EditableShapePropertyDescriptor : NonExpandablePropertyDescriptor<XRShapeDiagramItem> {
		public EditableShapePropertyDescriptor() : base(DevExpress.Mvvm.Native.ExpressionHelper.GetProperty((DevExpress.XtraReports.UI.XRShape x) => x.Shape), x => x.XRObject) { }
		/// <summary>
		/// A single converter per descriptor, returned by every BaseConverter read.
		/// </summary>
		readonly RotatedShapeTypeConverter converter = new RotatedShapeTypeConverter();

		public override string Name {
			get { return "EditableShape"; }
		}
		public override Type PropertyType {
			get { return typeof(RotatedShape); }
		}
		public override object GetValue(object component) {
			return new RotatedShape((ShapeBase)base.GetValue(component));
		}
		public override void SetValue(object component, object value) {
			RotatedShape rotatedShape = (RotatedShape)value;
			ICloneable original = rotatedShape.Shape;
			base.SetValue(component, (ShapeBase)original.Clone());
		}
		/// <summary>
		/// Replaces the converter from the base descriptor; the non-expandable base then wraps this
		/// converter in its Converter property.
		/// </summary>
		protected override TypeConverter BaseConverter {
			get { return converter; }
		}
		protected override IEnumerable<Attribute> GetAdditionalAttributes() {
			return new Attribute[] {
				new CustomActionAttribute(typeof(AffectsShapeAction)),
				new PropertyGridEditorAttribute() {
					TemplateKey = new PropertyGridEditorThemeKeyExtension("DevExpress_Xpf_Reports_UserDesigner_PropertyGrid_PropertyDefinitions_EditableShape_PropertyGridEditor")
				}
			};
		}
	}
}
