/*
 * Supplies property-grid metadata for chart series objects in the report designer. Each class
 * implements IMetadataProvider<T> for one chart type and, when BuildMetadata is called with a
 * builder for that type, attaches three kinds of settings: editor templates looked up by theme key
 * strings, custom action types bound to a property or type, and PropertyGridKey values such as
 * HideInChartDesignerOptionsTab. The classes keep no fields and share no state, so they can be
 * built in any order.
 */
using System.Windows;
using DevExpress.Mvvm.DataAnnotations;
using DevExpress.Utils;
using DevExpress.Xpf.Diagram.Native;
using DevExpress.Xpf.Reports.UserDesigner.Themes;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;
using DevExpress.Xpf.Reports.UserDesigner.ChartDesigner.Native;
using DevExpress.XtraCharts;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram.Native;

namespace DevExpress.Xpf.Reports.UserDesigner.Native.Metadata {
    /// <summary>
    /// Configures SeriesBase in two groups: editor templates and the Visible action come first,
    /// then a run of PropertyGridKey tags.
    /// </summary>
    public class SeriesBaseMetadata : IMetadataProvider<SeriesBase> {
        #region IMetadataProvider<SeriesBase> Members

        public void BuildMetadata(MetadataBuilder<SeriesBase> builder) {
            // This editor is set on the builder itself rather than on a property, so the theme key
            // applies to the SeriesBase value as a whole.
            builder.PropertyGridEditor(new PropertyGridEditorThemeKeyExtension("DevExpress_Xpf_Reports_UserDesigner_PropertyGrid_PropertyDefinitions_UseTypeConverterToStringConversion_PropertyGridEditor"));

            builder.Property(x => x.SummaryFunction)
                .PropertyGridEditor(new PropertyGridEditorThemeKeyExtension("DevExpress_Xpf_Reports_UserDesigner_PropertyGrid_PropertyDefinitions_SummaryFunction_PropertyGridEditor"));

            builder.Property(x => x.Legend)
                .PropertyGridEditor(new PropertyGridEditorThemeKeyExtension("DevExpress_Xpf_Reports_UserDesigner_PropertyGrid_PropertyDefinitions_Legend_PropertyGridEditor"));
            // ColorDataMember, ArgumentDataMember and ToolTipHintDataMember all use the same
            // BindingDataWithoutParameters theme key. Changing that key changes the editor for all
            // three.
            builder.Property(x => x.ColorDataMember)
                .PropertyGridEditor(new PropertyGridEditorThemeKeyExtension("DevExpress_Xpf_Reports_UserDesigner_PropertyGrid_PropertyDefinitions_BindingDataWithoutParameters_PropertyGridEditor"));
            builder.Property(x => x.ArgumentDataMember)
                .PropertyGridEditor(new PropertyGridEditorThemeKeyExtension("DevExpress_Xpf_Reports_UserDesigner_PropertyGrid_PropertyDefinitions_BindingDataWithoutParameters_PropertyGridEditor"));
            builder.Property(x => x.ToolTipHintDataMember)
                .PropertyGridEditor(new PropertyGridEditorThemeKeyExtension("DevExpress_Xpf_Reports_UserDesigner_PropertyGrid_PropertyDefinitions_BindingDataWithoutParameters_PropertyGridEditor"));

            // A type, not an instance, is passed to CustomAction, so AffectsSeriesVisibleAction
            // must be a type the metadata consumer can act on when Visible is edited.
            builder.Property(x => x.Visible)
                .CustomAction(typeof(AffectsSeriesVisibleAction));
            // Each property below gets one PropertyGridKey. Label and Colorizer are also the only
            // ones here that pair a key with their own lines, Colorizer chaining it after its
            // editor.
            builder.Property(x => x.Label).PropertyGridKey(PropertyGridKey.HideInChartDesignerOptionsTab);
            builder.Property(x => x.Colorizer)
                .PropertyGridEditor(new PropertyGridEditorThemeKeyExtension("DevExpress_Xpf_Reports_UserDesigner_PropertyGrid_PropertyDefinitions_Colorizer_PropertyGridEditor"))
                .PropertyGridKey(PropertyGridKey.HideInChartDesignerOptionsTab);
            builder.Property(x => x.ArgumentScaleType).PropertyGridKey(PropertyGridKey.HideInChartDesignerOptionsTab);
            builder.Property(x => x.CheckableInLegend).PropertyGridKey(PropertyGridKey.HideInChartDesignerOptionsTab);
            builder.Property(x => x.CheckedInLegend).PropertyGridKey(PropertyGridKey.HideInChartDesignerOptionsTab);
            builder.Property(x => x.CrosshairHighlightPoints).PropertyGridKey(PropertyGridKey.HideInChartDesignerOptionsTab);
            builder.Property(x => x.CrosshairLabelVisibility).PropertyGridKey(PropertyGridKey.HideInChartDesignerOptionsTab);
            builder.Property(x => x.LegendTextPattern).PropertyGridKey(PropertyGridKey.HideInChartDesignerOptionsTab);
            builder.Property(x => x.SeriesPointsSorting).PropertyGridKey(PropertyGridKey.HideInChartDesignerOptionsTab);
            builder.Property(x => x.SeriesPointsSortingKey).PropertyGridKey(PropertyGridKey.HideInChartDesignerOptionsTab);
            builder.Property(x => x.ToolTipEnabled).PropertyGridKey(PropertyGridKey.HideInChartDesignerOptionsTab);
            builder.Property(x => x.ToolTipPointPattern).PropertyGridKey(PropertyGridKey.HideInChartDesignerOptionsTab);
            builder.Property(x => x.ToolTipSeriesPattern).PropertyGridKey(PropertyGridKey.HideInChartDesignerOptionsTab);
            builder.Property(x => x.TopNOptions).PropertyGridKey(PropertyGridKey.HideInChartDesignerOptionsTab);
            builder.Property(x => x.ValueScaleType).PropertyGridKey(PropertyGridKey.HideInChartDesignerOptionsTab);
            // ArgumentDataMember, ColorDataMember, SummaryFunction and ToolTipHintDataMember
            // already got editors above. Calling Property again on the same member here adds the
            // key to it as a separate step.
            builder.Property(x => x.ArgumentDataMember).PropertyGridKey(PropertyGridKey.HideInChartDesignerOptionsTab);
            builder.Property(x => x.ColorDataMember).PropertyGridKey(PropertyGridKey.HideInChartDesignerOptionsTab);
            builder.Property(x => x.DataFilters).PropertyGridKey(PropertyGridKey.HideInChartDesignerOptionsTab);
            builder.Property(x => x.SummaryFunction).PropertyGridKey(PropertyGridKey.HideInChartDesignerOptionsTab);
            builder.Property(x => x.ToolTipHintDataMember).PropertyGridKey(PropertyGridKey.HideInChartDesignerOptionsTab);
            builder.Property(x => x.ValueDataMembers).PropertyGridKey(PropertyGridKey.HideInChartDesignerOptionsTab);
            builder.Property(x => x.LegendText).PropertyGridKey(PropertyGridKey.HideInChartDesignerOptionsTab);
            builder.Property(x => x.Tag).PropertyGridKey(PropertyGridKey.HideInChartDesignerOptionsTab);

            // Legend alone gets HideInChartDesigner instead of HideInChartDesignerOptionsTab, in
            // addition to the Legend editor set earlier.
            builder.Property(x => x.Legend).PropertyGridKey(PropertyGridKey.HideInChartDesigner);
            builder.Property(x => x.LabelsVisibility).PropertyGridKey(PropertyGridKey.HideInChartDesignerOptionsTab);
        }

        #endregion
    }
    /// <summary>
    /// The SeriesPoint property of an anchor point gets both a dedicated editor and
    /// ChangeSeriesPointOfAnchorPointAction, chained on the same Property call.
    /// </summary>
    public class SeriesPointAnchorPointMetadata : IMetadataProvider<SeriesPointAnchorPoint> {
        public void BuildMetadata(MetadataBuilder<SeriesPointAnchorPoint> builder) {
            builder.Property(x => x.SeriesPoint)
                .PropertyGridEditor(new PropertyGridEditorThemeKeyExtension("DevExpress_Xpf_Reports_UserDesigner_PropertyGrid_PropertyDefinitions_SeriesPoint_PropertyGridEditor"))
                .CustomAction(typeof(ChangeSeriesPointOfAnchorPointAction));
        }
    }
    /// <summary>
    /// UseCollectionEditor is chained after the type-level editor, so SeriesTitleCollection is
    /// configured as a whole collection rather than through individual properties.
    /// </summary>
    public class SeriesTitleCollectionMetadata : IMetadataProvider<SeriesTitleCollection> {
        #region IMetadataProvider<SeriesTitleCollection> Members

        public void BuildMetadata(MetadataBuilder<SeriesTitleCollection> builder) {
            builder.PropertyGridEditor(new PropertyGridEditorThemeKeyExtension("DevExpress_Xpf_Reports_UserDesigner_PropertyGrid_PropertyDefinitions_SeriesTitleCollection_PropertyGridEditor"))
                .UseCollectionEditor();
        }

        #endregion
    }
    /// <summary>
    /// The class name says view type, but it is registered for SeriesViewBase. The editor and
    /// ChangeSeriesViewAction are set at type level, so they cover every view deriving from
    /// SeriesViewBase that this builder is applied to.
    /// </summary>
    public class SeriesViewTypeMetadata : IMetadataProvider<SeriesViewBase> {
        #region IMetadataProvider<SeriesViewBase> Members

        public void BuildMetadata(MetadataBuilder<SeriesViewBase> builder) {
            builder.PropertyGridEditor(new PropertyGridEditorThemeKeyExtension("DevExpress_Xpf_Reports_UserDesigner_PropertyGrid_PropertyDefinitions_ViewType_PropertyGridEditor"))
                .CustomAction(typeof(ChangeSeriesViewAction));
        }

        #endregion
    }
    /// <summary>
    /// This class and the two below tag the same three members: BarDistance, BarDistanceFixed and
    /// EqualBarWidth. Because the generic type argument differs in each, a change to one set has to
    /// be repeated in all three.
    /// </summary>
    public class SideBySideFullStackedBarSeriesViewMetadata : IMetadataProvider<SideBySideFullStackedBarSeriesView> {
        public void BuildMetadata(MetadataBuilder<SideBySideFullStackedBarSeriesView> builder) {
            builder.Property(x => x.BarDistance).PropertyGridKey(PropertyGridKey.HideInChartDesignerOptionsTab);
            builder.Property(x => x.BarDistanceFixed).PropertyGridKey(PropertyGridKey.HideInChartDesignerOptionsTab);
            builder.Property(x => x.EqualBarWidth).PropertyGridKey(PropertyGridKey.HideInChartDesignerOptionsTab);
        }
    }
    /// <summary>
    /// Same three tags as the full-stacked bar view, registered for the 3D side-by-side bar view
    /// type.
    /// </summary>
    public class SideBySideBar3DSeriesViewMetadata : IMetadataProvider<SideBySideBar3DSeriesView> {
        public void BuildMetadata(MetadataBuilder<SideBySideBar3DSeriesView> builder) {
            builder.Property(x => x.BarDistance).PropertyGridKey(PropertyGridKey.HideInChartDesignerOptionsTab);
            builder.Property(x => x.BarDistanceFixed).PropertyGridKey(PropertyGridKey.HideInChartDesignerOptionsTab);
            builder.Property(x => x.EqualBarWidth).PropertyGridKey(PropertyGridKey.HideInChartDesignerOptionsTab);
        }
    }
    /// <summary>
    /// Same three tags again, registered for the 2D side-by-side bar view type.
    /// </summary>
    public class SideBySideBarSeriesViewMetadata : IMetadataProvider<SideBySideBarSeriesView> {
        public void BuildMetadata(MetadataBuilder<SideBySideBarSeriesView> builder) {
            builder.Property(x => x.BarDistance).PropertyGridKey(PropertyGridKey.HideInChartDesignerOptionsTab);
            builder.Property(x => x.BarDistanceFixed).PropertyGridKey(PropertyGridKey.HideInChartDesignerOptionsTab);
            builder.Property(x => x.EqualBarWidth).PropertyGridKey(PropertyGridKey.HideInChartDesignerOptionsTab);
        }
    }

}
