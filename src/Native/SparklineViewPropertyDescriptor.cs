/*
 * Exposes a sparkline's View, read from its XRObject, under an editable-prefixed name with a
 * theme-keyed grid editor. Before a new view replaces the old one, the current view's settings are
 * assigned to it.
 */
using System.Collections.Generic;
using DevExpress.Mvvm.DataAnnotations;
using DevExpress.Mvvm.Native;
using DevExpress.Sparkline;
using DevExpress.Xpf.Reports.UserDesigner.Themes;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;
using System;
namespace DevExpress.Xpf.Reports.UserDesigner.Native {
	class SparklineViewPropertyDescriptor : NonExpandablePropertyDescriptor<XRSparklineDiagramItem> {
		public SparklineViewPropertyDescriptor() : base(DevExpress.Mvvm.Native.ExpressionHelper.GetProperty((DevExpress.XtraReports.UI.XRSparkline x) => x.View), x => x.XRObject) { }
		public override string Name { get { return EditablePropertyPrefix + "SparklineView"; } }
		public override void SetValue(object component, object value) {
			// value must be a SparklineViewBase, or this cast throws.
			SparklineViewBase currentView = (SparklineViewBase)GetValue(component);
			var newValue = (SparklineViewBase)value;
			// Assign runs before base.SetValue so that it still reads the view being replaced.
			newValue.Assign(currentView);
			base.SetValue(component, newValue);
		}
		protected override IEnumerable<Attribute> GetAdditionalAttributes() {
			return new PropertyGridEditorAttribute { TemplateKey = new PropertyGridEditorThemeKeyExtension("DevExpress_Xpf_Reports_UserDesigner_PropertyGrid_PropertyDefinitions_EditableSparklineView_PropertyGridEditor") }.Yield();
		}
	}
}
