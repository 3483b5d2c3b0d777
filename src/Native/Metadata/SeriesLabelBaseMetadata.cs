/*
 * Sets property grid metadata for SeriesLabelBase in the chart designer. LineLength gets a themed
 * editor, and seven other properties are tagged with the HideInChartDesignerOptionsTab key. Each
 * builder.Property call names its property through a lambda, so renaming a property breaks the
 * build here instead of silently dropping its setting.
 */
#pragma warning disable 1591

namespace DevExpress.Xpf.Reports.UserDesigner.Native.Metadata {
	using System.Linq.Expressions;
	using DevExpress.XtraCharts;
	using DevExpress.XtraReports.UI;
	using DevExpress.Mvvm.DataAnnotations;
	using DevExpress.Utils;
	using DevExpress.Xpf.Diagram;
	using DevExpress.Xpf.Diagram.Native;
	using DevExpress.Xpf.Data.Native;
	using DevExpress.XtraPrinting;
	using DevExpress.Xpf.Reports.UserDesigner.ChartDesigner.Native;
	using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;
	using DevExpress.Xpf.Reports.UserDesigner.Native;
	using DevExpress.Xpf.Reports.UserDesigner.Themes;

	public class SeriesLabelBaseMetadata : IMetadataProvider<SeriesLabelBase> {
		public void BuildMetadata(MetadataBuilder<SeriesLabelBase> builder) {
			// The editor is named by a theme key string, which the compiler does not check, so a
			// misspelled key only shows up at run time.
			builder.Property(x => x.LineLength).PropertyGridEditor(new PropertyGridEditorThemeKeyExtension("DevExpress_Xpf_Reports_UserDesigner_PropertyGrid_PropertyDefinitions_LineLength_PropertyGridEditor"));
			// The tagging calls below differ only in the property they pick. To tag another
			// property, add one more line of the same form.
			builder.Property(x => x.Font).PropertyGridKey(PropertyGridKey.HideInChartDesignerOptionsTab);
			builder.Property(x => x.Shadow).PropertyGridKey(PropertyGridKey.HideInChartDesignerOptionsTab);
			builder.Property(x => x.MaxLineCount).PropertyGridKey(PropertyGridKey.HideInChartDesignerOptionsTab);
			builder.Property(x => x.MaxWidth).PropertyGridKey(PropertyGridKey.HideInChartDesignerOptionsTab);
			builder.Property(x => x.ResolveOverlappingMinIndent).PropertyGridKey(PropertyGridKey.HideInChartDesignerOptionsTab);
			builder.Property(x => x.ResolveOverlappingMode).PropertyGridKey(PropertyGridKey.HideInChartDesignerOptionsTab);
			builder.Property(x => x.EnableAntialiasing).PropertyGridKey(PropertyGridKey.HideInChartDesignerOptionsTab);
		}
	}
}
