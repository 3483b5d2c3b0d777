/*
 * Describes how XRChart properties appear in the designer's property grid, in two groups of calls.
 * The first group gives palette, data-binding and series properties themed editors by theme key,
 * adds custom actions to the binding properties and hides AnnotationRepository. The second group
 * tags properties with one of two PropertyGridKey values, HideInChartDesignerOptionsTab or
 * HideInChartDesigner. Several properties appear in both groups, so each one's editor and its key
 * are set in separate calls.
 */
using DevExpress.Mvvm.DataAnnotations;
using DevExpress.Xpf.Printing;
using DevExpress.Xpf.Reports.UserDesigner.ChartDesigner.Native;
using DevExpress.Xpf.Reports.UserDesigner.Themes;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram.Native;
using DevExpress.XtraCharts;
using DevExpress.XtraReports.UI;
using System.Linq.Expressions;
using DevExpress.XtraPrinting;

namespace DevExpress.Xpf.Reports.UserDesigner.Native.Metadata {
	/// <summary>
	/// Implements IMetadataProvider&lt;XRChart&gt;, and BuildMetadata registers all of the chart's
	/// rules on the builder it receives.
	/// </summary>
	public class XRChartMetadata : IMetadataProvider<XRChart> {
		public void BuildMetadata(MetadataBuilder<XRChart> builder) {
				// Each palette-name property has its own theme key.
				builder.Property(x => x.PaletteName).PropertyGridEditor(new PropertyGridEditorThemeKeyExtension("DevExpress_Xpf_Reports_UserDesigner_PropertyGrid_PropertyDefinitions_PaletteName_PropertyGridEditor"));
				builder.Property(x => x.IndicatorsPaletteName).PropertyGridEditor(new PropertyGridEditorThemeKeyExtension("DevExpress_Xpf_Reports_UserDesigner_PropertyGrid_PropertyDefinitions_IndicatorsPaletteName_PropertyGridEditor"));
				// DataAdapter reuses the type-converter string editor key that
				// SubreportBaseScripts and XRBindingCollection also use.
				builder.Property(x => x.DataAdapter).PropertyGridEditor(new PropertyGridEditorThemeKeyExtension("DevExpress_Xpf_Reports_UserDesigner_PropertyGrid_PropertyDefinitions_UseTypeConverterToStringConversion_PropertyGridEditor"));
				// DataSource and DataMember both carry AffectsSeriesDataMemberAction, so editing
				// either one runs the same custom action.
				builder.Property(x => x.DataSource).PropertyGridEditor(new PropertyGridEditorThemeKeyExtension("DevExpress_Xpf_Reports_UserDesigner_PropertyGrid_PropertyDefinitions_DataSource_PropertyGridEditor")).CustomAction(typeof(AffectsSeriesDataMemberAction));
				builder.Property(x => x.DataMember).PropertyGridEditor(new PropertyGridEditorThemeKeyExtension("DevExpress_Xpf_Reports_UserDesigner_PropertyGrid_PropertyDefinitions_DataMember_PropertyGridEditor")).CustomAction(typeof(AffectsSeriesDataMemberAction));
				// SeriesDataMember uses the editor keyed for binding data without parameters and
				// has a different custom action, AffectsCollectionIndicesAction.
				builder.Property(x => x.SeriesDataMember).PropertyGridEditor(new PropertyGridEditorThemeKeyExtension("DevExpress_Xpf_Reports_UserDesigner_PropertyGrid_PropertyDefinitions_BindingDataWithoutParameters_PropertyGridEditor")).CustomAction(typeof(AffectsCollectionIndicesAction));
				// AnnotationRepository is hidden from the grid here and is also tagged
				// HideInChartDesigner further down.
				builder.Property(x => x.AnnotationRepository).Hidden();
				builder.Property(x => x.BackImage).PropertyGridKey(PropertyGridKey.HideInChartDesignerOptionsTab);
				builder.Property(x => x.FillStyle).PropertyGridKey(PropertyGridKey.HideInChartDesignerOptionsTab);
                // IndicatorsPaletteName, which got an editor above, is also tagged with the
                // options-tab key.
                builder.Property(x => x.IndicatorsPaletteName).PropertyGridKey(PropertyGridKey.HideInChartDesignerOptionsTab);
			    builder.Property(x => x.Padding).PropertyGridKey(PropertyGridKey.HideInChartDesignerOptionsTab);
				builder.Property(x => x.PaletteBaseColorNumber).PropertyGridKey(PropertyGridKey.HideInChartDesignerOptionsTab);
				builder.Property(x => x.EmptyChartText).PropertyGridKey(PropertyGridKey.HideInChartDesignerOptionsTab);
				builder.Property(x => x.SmallChartText).PropertyGridKey(PropertyGridKey.HideInChartDesignerOptionsTab);
				builder.Property(x => x.SeriesTemplate).PropertyGridKey(PropertyGridKey.HideInChartDesignerOptionsTab);
				builder.Property(x => x.Diagram).PropertyGridKey(PropertyGridKey.HideInChartDesignerOptionsTab);
				// Legend, ImageType and Scripts take HideInChartDesigner, even though they sit
				// among the options-tab entries.
				builder.Property(x => x.Legend).PropertyGridKey(PropertyGridKey.HideInChartDesigner);
				builder.Property(x => x.BackImage).PropertyGridKey(PropertyGridKey.HideInChartDesignerOptionsTab);
				builder.Property(x => x.ImageType).PropertyGridKey(PropertyGridKey.HideInChartDesigner);
                builder.Property(x => x.Scripts).PropertyGridKey(PropertyGridKey.HideInChartDesigner);
				builder.Property(x => x.Visible).PropertyGridKey(PropertyGridKey.HideInChartDesignerOptionsTab);
				// The binding properties that got editors and actions above are also marked
				// HideInChartDesigner. So are the series, annotation, legend and title settings
				// that follow.
				builder.Property(x => x.DataAdapter).PropertyGridKey(PropertyGridKey.HideInChartDesigner);
				builder.Property(x => x.DataMember).PropertyGridKey(PropertyGridKey.HideInChartDesigner);
				builder.Property(x => x.DataSource).PropertyGridKey(PropertyGridKey.HideInChartDesigner);
				builder.Property(x => x.PivotGridDataSourceOptions).PropertyGridKey(PropertyGridKey.HideInChartDesigner);
				builder.Property(x => x.SeriesDataMember).PropertyGridKey(PropertyGridKey.HideInChartDesigner);
				builder.Property(x => x.SeriesNameTemplate).PropertyGridKey(PropertyGridKey.HideInChartDesigner);
				builder.Property(x => x.SeriesSorting).PropertyGridKey(PropertyGridKey.HideInChartDesigner);
				builder.Property(x => x.Annotations).PropertyGridKey(PropertyGridKey.HideInChartDesigner);
				builder.Property(x => x.AnnotationRepository).PropertyGridKey(PropertyGridKey.HideInChartDesigner);
				builder.Property(x => x.Legends).PropertyGridKey(PropertyGridKey.HideInChartDesigner);
				builder.Property(x => x.Series).PropertyGridKey(PropertyGridKey.HideInChartDesigner);
				builder.Property(x => x.Titles).PropertyGridKey(PropertyGridKey.HideInChartDesigner);
		}
	}
}
