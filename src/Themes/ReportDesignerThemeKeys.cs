/*
 * Holds two enumerations: keys for report designer templates and styles, and the kinds of editor a
 * parameter can use.
 */
namespace DevExpress.Xpf.Reports.UserDesigner.Themes {
	using System;

	public enum ReportDesignerThemeKeys {
		RibbonTemplate,
		RibbonStatusBarTemplate,
		FieldListNodeTemplate,
		DocumentTemplate,
		PreviewTemplate,
		DesignerPaneTemplate,
		ScriptEditorTemplate,
		DataSourceWizardDialogStyle,
		DefaultFieldContextMenuTemplate,
		DefaultCalculatedFieldContextMenuTemplate,
		DefaultParameterFieldContextMenuTemplate,
		ParameterEditorViewTemplate,
		FieldListViewStyle,
		ChartDesignerDialogViewStyle,
		FieldListNodeBehaviorTemplate
	}
	/// <summary>
	/// Underlying values follow declaration order, so String is 0 and MultiValue is 7.
	/// </summary>
	public enum ParameterEditorKind {
		String,
		Boolean,
		DateTime,
		Guid,
		Integer,
		Float,
		Enum,
		MultiValue
	}
}
