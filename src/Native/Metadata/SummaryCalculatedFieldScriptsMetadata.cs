/*
 * Gives SummaryCalculatedFieldScripts one type-level property grid editor, under the theme key
 * named for conversion to string through a type converter.
 */
namespace DevExpress.Xpf.Reports.UserDesigner.Native.Metadata {
	using System.Linq.Expressions;
	using DevExpress.XtraCharts;
	using DevExpress.XtraReports.UI;
	using DevExpress.Mvvm.DataAnnotations;
	using DevExpress.Utils;
	using DevExpress.Xpf.Diagram.Native;
	using DevExpress.Xpf.Data.Native;
	using DevExpress.XtraPrinting;
	using DevExpress.Xpf.Reports.UserDesigner.ChartDesigner.Native;
	using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;
	using DevExpress.Xpf.Reports.UserDesigner.Themes;

	/// <summary>
	/// Declared without an access modifier, so the class is internal. It is the only provider in
	/// this set that is not public.
	/// </summary>
	class SummaryCalculatedFieldScriptsMetadata : IMetadataProvider<SummaryCalculatedFieldScripts> {
		public void BuildMetadata(MetadataBuilder<SummaryCalculatedFieldScripts> builder) {
			// The editor is set on the builder itself rather than through Property, so it is tied
			// to the type as a whole and not to one member.
			builder.PropertyGridEditor(new PropertyGridEditorThemeKeyExtension("DevExpress_Xpf_Reports_UserDesigner_PropertyGrid_PropertyDefinitions_UseTypeConverterToStringConversion_PropertyGridEditor"));
		}
	}
}
