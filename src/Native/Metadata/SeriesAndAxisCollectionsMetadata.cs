/*
 * Supplies property grid metadata for chart series and for several chart collections. A series
 * gets a data source editor with a custom action, a collection editor for its points that stays
 * hidden in the grid, and keys that hide some of its properties inside the chart designer. Each
 * collection type is marked for editing through a collection editor and names its own themed grid
 * editor by resource key.
 */
using DevExpress.Mvvm.DataAnnotations;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram.Native;
using DevExpress.XtraCharts;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;
using DevExpress.Xpf.Reports.UserDesigner.Themes;
using DevExpress.Xpf.Reports.UserDesigner.ChartDesigner.Native;

namespace DevExpress.Xpf.Reports.UserDesigner.Native.Metadata {
    public class SeriesMetadata : IMetadataProvider<Series> {
        public void BuildMetadata(MetadataBuilder<Series> builder) {
            builder.Property(x => x.DataSource)
                .CustomAction(typeof(AffectsDataMembersAction))
                .PropertyGridEditor(new PropertyGridEditorThemeKeyExtension("DevExpress_Xpf_Reports_UserDesigner_PropertyGrid_PropertyDefinitions_DataSource_PropertyGridEditor"));
            // Points get a collection editor yet are hidden from the property grid, and both
            // settings sit on the same property builder chain.
            builder.Property(x => x.Points)
                .UseCollectionEditor()
                .Hidden();
            // Label and tooltip image are hidden only on the chart designer's options tab, while
            // DataSource further down is hidden in the whole chart designer.
            builder.Property(x => x.Label).PropertyGridKey(PropertyGridKey.HideInChartDesignerOptionsTab);
            builder.Property(x => x.ToolTipImage).PropertyGridKey(PropertyGridKey.HideInChartDesignerOptionsTab);
            // DataSource is configured twice: the earlier call sets its editor and action, and
            // this call only adds the hiding key to the same property.
            builder.Property(x => x.DataSource).PropertyGridKey(PropertyGridKey.HideInChartDesigner);
        }
    }

    public class ConstantLineCollectionMetadata : IMetadataProvider<ConstantLineCollection> {
        public void BuildMetadata(MetadataBuilder<ConstantLineCollection> builder) {
            // The calls go to the builder itself rather than to a Property, so the collection
            // editor and the themed editor are set for the collection type as a whole.
            builder.UseCollectionEditor();
            builder.PropertyGridEditor(new PropertyGridEditorThemeKeyExtension("DevExpress_Xpf_Reports_UserDesigner_PropertyGrid_PropertyDefinitions_ConstantLineCollection_PropertyGridEditor"));
        }
    }

    /// <summary>
    /// Follows the same pattern as the constant line collection and differs only in the resource
    /// key, as do the two classes after it.
    /// </summary>
    public class CustomAxisLabelCollectionMetadata : IMetadataProvider<CustomAxisLabelCollection> {
        public void BuildMetadata(MetadataBuilder<CustomAxisLabelCollection> builder) {
            builder.UseCollectionEditor();
            builder.PropertyGridEditor(new PropertyGridEditorThemeKeyExtension("DevExpress_Xpf_Reports_UserDesigner_PropertyGrid_PropertyDefinitions_CustomAxisLabelCollection_PropertyGridEditor"));
        }
    }

    public class ScaleBreakCollectionMetadata : IMetadataProvider<ScaleBreakCollection> {
        public void BuildMetadata(MetadataBuilder<ScaleBreakCollection> builder) {
            builder.UseCollectionEditor();
            builder.PropertyGridEditor(new PropertyGridEditorThemeKeyExtension("DevExpress_Xpf_Reports_UserDesigner_PropertyGrid_PropertyDefinitions_ScaleBreakCollection_PropertyGridEditor"));
        }
    }

    public class SecondaryAxisXCollectionMetadata : IMetadataProvider<SecondaryAxisXCollection> {
        public void BuildMetadata(MetadataBuilder<SecondaryAxisXCollection> builder) {
            builder.UseCollectionEditor();
            builder.PropertyGridEditor(new PropertyGridEditorThemeKeyExtension("DevExpress_Xpf_Reports_UserDesigner_PropertyGrid_PropertyDefinitions_SecondaryAxisXCollection_PropertyGridEditor"));
        }
    }
}
