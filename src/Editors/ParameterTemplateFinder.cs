/*
 * Maps a report parameter's value type and multi-value flag to an editor kind, then looks up the
 * theme data template registered for that kind.
 */
using System;
using System.Windows;
using DevExpress.Xpf.Reports.UserDesigner.Themes;
using DevExpress.XtraPrinting.Native;

namespace DevExpress.Xpf.Reports.UserDesigner.Editors
{
	internal static class ParameterTemplateFinder
	{
		public static DataTemplate FindTemplate(Type type, bool multiValue) {
			// String is the fallback for any type not matched below, such as a string or a custom
			// class.
			ParameterEditorKind kind = ParameterEditorKind.String;
			// The multi-value check comes before every type check, so a multi-value bool still
			// gets the MultiValue template.
			if(multiValue)
				kind = ParameterEditorKind.MultiValue;
			else if(type == typeof(bool))
				kind = ParameterEditorKind.Boolean;
			else if(type == typeof(DateTime))
				kind = ParameterEditorKind.DateTime;
			else if(type == typeof(Guid))
				kind = ParameterEditorKind.Guid;
			else if(type.IsEnum)
				kind = ParameterEditorKind.Enum;
			else if(PSNativeMethods.IsNumericalType(type))
				kind = PSNativeMethods.IsFloatType(type) ? ParameterEditorKind.Float : ParameterEditorKind.Integer;
			return FindTemplate(kind);
		}

		static DataTemplate FindTemplate(ParameterEditorKind key) {
			// A throwaway FrameworkElement is used only to search resources; if nothing is found,
			// the cast of null yields a null template.
			return (DataTemplate)new FrameworkElement().TryFindResource(new ReportDesignerParameterEditorKindThemeKeyExtension { ResourceKey = key });
		}
	}
}
