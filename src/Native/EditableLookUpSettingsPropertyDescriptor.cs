/*
 * Presents a parameter item's LookUpSettings as an editable wrapper property named
 * EditableLookUpSettings, which uses a themed grid editor. Each read wraps the current settings in
 * a new wrapper. Each write unwraps the wrapper and stores its inner settings on the parameter.
 */
using System;
using System.Collections.Generic;
using DevExpress.Mvvm.DataAnnotations;
using DevExpress.Xpf.Reports.UserDesigner.Themes;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;
using DevExpress.XtraReports.Parameters;

namespace DevExpress.Xpf.Reports.UserDesigner.Native {
	class EditableLookUpSettingsPropertyDescriptor : NonExpandablePropertyDescriptor<ParameterDiagramItem> {
		public EditableLookUpSettingsPropertyDescriptor() : base(DevExpress.Mvvm.Native.ExpressionHelper.GetProperty((DevExpress.XtraReports.Parameters.Parameter x) => x.LookUpSettings), x => x.XRObject) { }
		public override string Name {
			get { return "EditableLookUpSettings"; }
		}
		public override Type PropertyType {
			get { return typeof(LookUpSettingsWrapper); }
		}
		public override object GetValue(object component) {
			LookUpSettings info = (LookUpSettings)base.GetValue(component);
			return new LookUpSettingsWrapper(info);
		}
		public override void SetValue(object component, object value) {
			// A null value throws on the member access below, and any value that is not a wrapper
			// throws InvalidCastException. The editor must therefore hand back a wrapper.
			LookUpSettingsWrapper info = (LookUpSettingsWrapper)value;
			base.SetValue(component, info.LookUpSettings);
		}
		protected override IEnumerable<Attribute> GetAdditionalAttributes() {
			return new PropertyGridEditorAttribute[] {
				new PropertyGridEditorAttribute() {
					TemplateKey = new PropertyGridEditorThemeKeyExtension("DevExpress_Xpf_Reports_UserDesigner_PropertyGrid_PropertyDefinitions_EditableLookUpSettings_PropertyGridEditor")
				}
			};
		}
	}
}
