/*
 * Sets how a chart designer's property grid presents settings for several chart series views and
 * Gantt task-link options. Each class implements IMetadataProvider for one chart type. Its
 * BuildMetadata picks properties with lambda expressions on the MetadataBuilder and does one of
 * two things: it binds a themed editor through a resource-key string, or it tags the property with
 * PropertyGridKey.HideInChartDesignerOptionsTab. The classes share no state and do not call each
 * other. Several editor keys are reused across unrelated properties, so changing one of those
 * themed templates changes every property bound to that key.
 */
using System.Linq.Expressions;
using DevExpress.Mvvm.DataAnnotations;
using DevExpress.Xpf.Reports.UserDesigner.Themes;
using DevExpress.XtraCharts;
using DevExpress.Charts.Model;
using DevExpress.Diagram.Core;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;
using DevExpress.Data.Diagram.Native;
using DevExpress.Xpf.Diagram;
using DevExpress.Xpf.Reports.UserDesigner.ChartDesigner.Native;

namespace DevExpress.Xpf.Reports.UserDesigner.Native.Metadata {
	public class Doughnut3DSeriesViewMetadata : IMetadataProvider<Doughnut3DSeriesView> {
		public void BuildMetadata(MetadataBuilder<Doughnut3DSeriesView> builder) {
			// HoleRadiusPercent gets the Percent editor key, the same key that
			// Funnel3DSeriesView's HoleRadiusPercent uses further down.
			builder.Property(x => x.HoleRadiusPercent).
				PropertyGridEditor(new PropertyGridEditorThemeKeyExtension("DevExpress_Xpf_Reports_UserDesigner_PropertyGrid_PropertyDefinitions_Percent_PropertyGridEditor"));
		}
	}
	/// <summary>
	/// The ChartDesignerBarWidth key bound to both of these properties is also bound to
	/// HeightToWidthRatio, LevelLineLength and BarWidth in this file, so an edit to that template
	/// reaches all five.
	/// </summary>
	public class NestedDoughnutSeriesViewMetadata : IMetadataProvider<NestedDoughnutSeriesView> {
		public void BuildMetadata(MetadataBuilder<NestedDoughnutSeriesView> builder) {
			builder.Property(x => x.InnerIndent).
				PropertyGridEditor(new PropertyGridEditorThemeKeyExtension("DevExpress_Xpf_Reports_UserDesigner_PropertyGrid_PropertyDefinitions_ChartDesignerBarWidth_PropertyGridEditor"));
			builder.Property(x => x.Weight).
				PropertyGridEditor(new PropertyGridEditorThemeKeyExtension("DevExpress_Xpf_Reports_UserDesigner_PropertyGrid_PropertyDefinitions_ChartDesignerBarWidth_PropertyGridEditor"));
		}
	}
	public class FunnelSeriesViewBaseMetadata : IMetadataProvider<FunnelSeriesViewBase> {
		public void BuildMetadata(MetadataBuilder<FunnelSeriesViewBase> builder) {
			// The ChartDesignerBorderThickness key is shared with LineThickness and with the arrow
			// sizes and Thickness of TaskLinkOptions.
			builder.Property(x => x.PointDistance).
				PropertyGridEditor(new PropertyGridEditorThemeKeyExtension("DevExpress_Xpf_Reports_UserDesigner_PropertyGrid_PropertyDefinitions_ChartDesignerBorderThickness_PropertyGridEditor"));
		}
	}
	/// <summary>
	/// This class configures properties declared on FunnelSeriesView itself. PointDistance is
	/// handled separately by the metadata class for FunnelSeriesViewBase.
	/// </summary>
	public class FunnelSeriesViewMetadata : IMetadataProvider<FunnelSeriesView> {
		public void BuildMetadata(MetadataBuilder<FunnelSeriesView> builder) {
			// Border and FillStyle get no editor here. They only carry the hide key.
			builder.Property(x => x.Border).PropertyGridKey(PropertyGridKey.HideInChartDesignerOptionsTab);
			builder.Property(x => x.FillStyle).PropertyGridKey(PropertyGridKey.HideInChartDesignerOptionsTab);
			builder.Property(x => x.HeightToWidthRatio).
				PropertyGridEditor(new PropertyGridEditorThemeKeyExtension("DevExpress_Xpf_Reports_UserDesigner_PropertyGrid_PropertyDefinitions_ChartDesignerBarWidth_PropertyGridEditor"));
		}
	}
	public class Funnel3DSeriesViewMetadata : IMetadataProvider<Funnel3DSeriesView> {
		public void BuildMetadata(MetadataBuilder<Funnel3DSeriesView> builder) {
			builder.Property(x => x.HoleRadiusPercent).
				PropertyGridEditor(new PropertyGridEditorThemeKeyExtension("DevExpress_Xpf_Reports_UserDesigner_PropertyGrid_PropertyDefinitions_Percent_PropertyGridEditor"));
		}
	}
	/// <summary>
	/// Shadow is tagged on the radar base view type, not on each concrete radar view.
	/// </summary>
	public class RadarSeriesViewBaseMetadata : IMetadataProvider<RadarSeriesViewBase> {
		public void BuildMetadata(MetadataBuilder<RadarSeriesViewBase> builder) {
			builder.Property(x => x.Shadow).PropertyGridKey(PropertyGridKey.HideInChartDesignerOptionsTab);
		}
	}
	public class RadarLineSeriesViewMetadata : IMetadataProvider<RadarLineSeriesView> {
		public void BuildMetadata(MetadataBuilder<RadarLineSeriesView> builder) {
			builder.Property(x => x.LineStyle).PropertyGridKey(PropertyGridKey.HideInChartDesignerOptionsTab);
		}
	}
	public class FinancialSeriesViewBaseMetadata : IMetadataProvider<FinancialSeriesViewBase> {
		public void BuildMetadata(MetadataBuilder<FinancialSeriesViewBase> builder) {
			builder.Property(x => x.LineThickness).
				PropertyGridEditor(new PropertyGridEditorThemeKeyExtension("DevExpress_Xpf_Reports_UserDesigner_PropertyGrid_PropertyDefinitions_ChartDesignerBorderThickness_PropertyGridEditor"));
			builder.Property(x => x.LevelLineLength).
				PropertyGridEditor(new PropertyGridEditorThemeKeyExtension("DevExpress_Xpf_Reports_UserDesigner_PropertyGrid_PropertyDefinitions_ChartDesignerBarWidth_PropertyGridEditor"));
			// ReductionOptions is tagged with the hide key instead of being given an editor,
			// unlike the two thickness and length properties above it.
			builder.Property(x => x.ReductionOptions).PropertyGridKey(PropertyGridKey.HideInChartDesignerOptionsTab);
		}
	}
	public class GanttSeriesViewMetadata : IMetadataProvider<GanttSeriesView> {
		public void BuildMetadata(MetadataBuilder<GanttSeriesView> builder) {
			builder.Property(x => x.FillStyle).PropertyGridKey(PropertyGridKey.HideInChartDesignerOptionsTab);
		}
	}
	/// <summary>
	/// BarSeriesView is the only type in this file that combines a custom editor with hide-key
	/// tags, four of them here.
	/// </summary>
	public class BarSeriesViewMetadata : IMetadataProvider<BarSeriesView> {
		public void BuildMetadata(MetadataBuilder<BarSeriesView> builder) {
			builder.Property(x => x.BarWidth).
				PropertyGridEditor(new PropertyGridEditorThemeKeyExtension("DevExpress_Xpf_Reports_UserDesigner_PropertyGrid_PropertyDefinitions_ChartDesignerBarWidth_PropertyGridEditor"));
			builder.Property(x => x.Transparency).PropertyGridKey(PropertyGridKey.HideInChartDesignerOptionsTab);
			builder.Property(x => x.Shadow).PropertyGridKey(PropertyGridKey.HideInChartDesignerOptionsTab);
			builder.Property(x => x.Indicators).PropertyGridKey(PropertyGridKey.HideInChartDesignerOptionsTab);
			builder.Property(x => x.Tag).PropertyGridKey(PropertyGridKey.HideInChartDesignerOptionsTab);
		}
	}
	public class TaskLinkOptionsMetadata : IMetadataProvider<TaskLinkOptions> {
		public void BuildMetadata(MetadataBuilder<TaskLinkOptions> builder) {
			builder.Property(x => x.ArrowWidth).
				PropertyGridEditor(new PropertyGridEditorThemeKeyExtension("DevExpress_Xpf_Reports_UserDesigner_PropertyGrid_PropertyDefinitions_ChartDesignerBorderThickness_PropertyGridEditor"));
			builder.Property(x => x.ArrowHeight).
				PropertyGridEditor(new PropertyGridEditorThemeKeyExtension("DevExpress_Xpf_Reports_UserDesigner_PropertyGrid_PropertyDefinitions_ChartDesignerBorderThickness_PropertyGridEditor"));
			// MinIndent uses the BorderWidth editor key, not ChartDesignerBorderThickness. It is
			// the only property in this file bound to that key.
			builder.Property(x => x.MinIndent).
				PropertyGridEditor(new PropertyGridEditorThemeKeyExtension("DevExpress_Xpf_Reports_UserDesigner_PropertyGrid_PropertyDefinitions_BorderWidth_PropertyGridEditor"));
			builder.Property(x => x.Thickness).
				PropertyGridEditor(new PropertyGridEditorThemeKeyExtension("DevExpress_Xpf_Reports_UserDesigner_PropertyGrid_PropertyDefinitions_ChartDesignerBorderThickness_PropertyGridEditor"));
		}
	}
}
