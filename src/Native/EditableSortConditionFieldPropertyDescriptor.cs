/*
 * Exposes a pivot-grid sort condition's Field as a non-expandable property named
 * EditablePivotGridFieldSortConditionField, which uses a themed editor template. The condition
 * serves as its own real component, unlike the diagram-item descriptors that map to XRObject.
 */
using System;
using System.Collections.Generic;
using DevExpress.Mvvm.DataAnnotations;
using DevExpress.Xpf.Reports.UserDesigner.Themes;
using DevExpress.XtraPivotGrid;

namespace DevExpress.Xpf.Reports.UserDesigner.Native {
	class EditableSortConditionFieldPropertyDescriptor : NonExpandablePropertyDescriptor<PivotGridFieldSortCondition> {
		public EditableSortConditionFieldPropertyDescriptor() : base(DevExpress.Mvvm.Native.ExpressionHelper.GetProperty((PivotGridFieldSortCondition x) => x.Field), x => x) { }
		public override string Name {
			get { return "EditablePivotGridFieldSortConditionField"; }
		}
		protected override IEnumerable<Attribute> GetAdditionalAttributes() {
			return new[] {
				new PropertyGridEditorAttribute() {
					TemplateKey = new PropertyGridEditorThemeKeyExtension("DevExpress_Xpf_Reports_UserDesigner_PropertyGrid_PropertyDefinitions_EditablePivotGridFieldSortConditionField_PropertyGridEditor")
				}
			};
		}
	}
}
