/*
 * Registers property grid editors for the pivot grid control in the report designer. Each provider
 * class configures one type through the fluent MetadataBuilder API: the field collection, a single
 * field, the control itself, and its script holder. Every editor is picked by a theme resource key
 * string, not a typed reference. Several keys are shared across properties, so changing one theme
 * resource affects every property that names it. The providers keep no state and do not call one
 * another, so their order does not matter.
 */
using DevExpress.Mvvm.DataAnnotations;
using DevExpress.Xpf.Diagram.Native;
using DevExpress.Xpf.Reports.UserDesigner.Themes;
using DevExpress.XtraReports.UI;
using DevExpress.XtraReports.UI.PivotGrid;

namespace DevExpress.Xpf.Reports.UserDesigner.Native.Metadata {
    /// <summary>
    /// Settings here are made on the builder itself rather than on one property, so they target the
    /// field collection type as a whole.
    /// </summary>
    public class XRPivotGridFieldCollectionMetadata : IMetadataProvider<XRPivotGridFieldCollection> {
        public void BuildMetadata(MetadataBuilder<XRPivotGridFieldCollection> builder) {
            // Collection editing is enabled first, and the grid editor key is then set on the same
            // builder for the same type.
            builder.UseCollectionEditor();
            builder.PropertyGridEditor(new PropertyGridEditorThemeKeyExtension("DevExpress_Xpf_Reports_UserDesigner_PropertyGrid_PropertyDefinitions_XRPivotGridFieldCollection_PropertyGridEditor"));
        }
    }
    public class XRPivotGridFieldMetadata : IMetadataProvider<XRPivotGridField> {
        public void BuildMetadata(MetadataBuilder<XRPivotGridField> builder) {
            // Only CustomTotals is configured for a field; no other field property gets an editor
            // from this provider.
            builder.Property(x => x.CustomTotals).PropertyGridEditor(new PropertyGridEditorThemeKeyExtension("DevExpress_Xpf_Reports_UserDesigner_PropertyGrid_PropertyDefinitions_XRPivotGridCustomTotalCollection_PropertyGridEditor"));
        }
    }
    /// <summary>
    /// Sets editors for the control's data binding properties, its OLAP connection string and its
    /// Prefilter.
    /// </summary>
    public class XRPivotGridMetadata : IMetadataProvider<XRPivotGrid> {
        public void BuildMetadata(MetadataBuilder<XRPivotGrid> builder) {
            // DataSource and DataMember use the same keys as the sparkline provider, so both
            // controls change together if either resource changes.
            builder.Property(x => x.DataSource).PropertyGridEditor(new PropertyGridEditorThemeKeyExtension("DevExpress_Xpf_Reports_UserDesigner_PropertyGrid_PropertyDefinitions_DataSource_PropertyGridEditor"));
            builder.Property(x => x.DataMember).PropertyGridEditor(new PropertyGridEditorThemeKeyExtension("DevExpress_Xpf_Reports_UserDesigner_PropertyGrid_PropertyDefinitions_DataMember_PropertyGridEditor"));
            // DataAdapter shares the UseTypeConverterToStringConversion key with Prefilter below,
            // so both are shown through the same editor resource.
            builder.Property(x => x.DataAdapter).PropertyGridEditor(new PropertyGridEditorThemeKeyExtension("DevExpress_Xpf_Reports_UserDesigner_PropertyGrid_PropertyDefinitions_UseTypeConverterToStringConversion_PropertyGridEditor"));
            // OLAPConnectionString has a key of its own, used by no other property in these
            // providers.
            builder.Property(x => x.OLAPConnectionString).PropertyGridEditor(new PropertyGridEditorThemeKeyExtension("DevExpress_Xpf_Reports_UserDesigner_PropertyGrid_PropertyDefinitions_OLAPConnectionString_PropertyGridEditor"));
            builder.Property(x => x.Prefilter).PropertyGridEditor(new PropertyGridEditorThemeKeyExtension("DevExpress_Xpf_Reports_UserDesigner_PropertyGrid_PropertyDefinitions_UseTypeConverterToStringConversion_PropertyGridEditor"));
        }
    }
    /// <summary>
    /// Maps each script hook of the pivot grid to one shared Scripts editor key; all seventeen
    /// registered properties pass the identical key.
    /// </summary>
    public class XRPivotGridScriptsMetadata : IMetadataProvider<XRPivotGridScripts> {
        public void BuildMetadata(MetadataBuilder<XRPivotGridScripts> builder) {
            // The key string is repeated on every line rather than held in one constant, so
            // renaming the resource means editing each of these lines.
            builder.Property(x => x.OnFieldValueDisplayText).PropertyGridEditor(new PropertyGridEditorThemeKeyExtension("DevExpress_Xpf_Reports_UserDesigner_PropertyGrid_PropertyDefinitions_Scripts_PropertyGridEditor"));
            builder.Property(x => x.OnPrintCell).PropertyGridEditor(new PropertyGridEditorThemeKeyExtension("DevExpress_Xpf_Reports_UserDesigner_PropertyGrid_PropertyDefinitions_Scripts_PropertyGridEditor"));
            builder.Property(x => x.OnPrintFieldValue).PropertyGridEditor(new PropertyGridEditorThemeKeyExtension("DevExpress_Xpf_Reports_UserDesigner_PropertyGrid_PropertyDefinitions_Scripts_PropertyGridEditor"));
            builder.Property(x => x.OnPrintHeader).PropertyGridEditor(new PropertyGridEditorThemeKeyExtension("DevExpress_Xpf_Reports_UserDesigner_PropertyGrid_PropertyDefinitions_Scripts_PropertyGridEditor"));
            builder.Property(x => x.OnCustomSummary).PropertyGridEditor(new PropertyGridEditorThemeKeyExtension("DevExpress_Xpf_Reports_UserDesigner_PropertyGrid_PropertyDefinitions_Scripts_PropertyGridEditor"));
            builder.Property(x => x.OnCustomGroupInterval).PropertyGridEditor(new PropertyGridEditorThemeKeyExtension("DevExpress_Xpf_Reports_UserDesigner_PropertyGrid_PropertyDefinitions_Scripts_PropertyGridEditor"));
            builder.Property(x => x.OnCustomChartDataSourceData).PropertyGridEditor(new PropertyGridEditorThemeKeyExtension("DevExpress_Xpf_Reports_UserDesigner_PropertyGrid_PropertyDefinitions_Scripts_PropertyGridEditor"));
            builder.Property(x => x.OnCustomChartDataSourceRows).PropertyGridEditor(new PropertyGridEditorThemeKeyExtension("DevExpress_Xpf_Reports_UserDesigner_PropertyGrid_PropertyDefinitions_Scripts_PropertyGridEditor"));
            builder.Property(x => x.OnCustomCellDisplayText).PropertyGridEditor(new PropertyGridEditorThemeKeyExtension("DevExpress_Xpf_Reports_UserDesigner_PropertyGrid_PropertyDefinitions_Scripts_PropertyGridEditor"));
            builder.Property(x => x.OnCustomCellValue).PropertyGridEditor(new PropertyGridEditorThemeKeyExtension("DevExpress_Xpf_Reports_UserDesigner_PropertyGrid_PropertyDefinitions_Scripts_PropertyGridEditor"));
            builder.Property(x => x.OnCustomColumnWidth).PropertyGridEditor(new PropertyGridEditorThemeKeyExtension("DevExpress_Xpf_Reports_UserDesigner_PropertyGrid_PropertyDefinitions_Scripts_PropertyGridEditor"));
            builder.Property(x => x.OnCustomFieldSort).PropertyGridEditor(new PropertyGridEditorThemeKeyExtension("DevExpress_Xpf_Reports_UserDesigner_PropertyGrid_PropertyDefinitions_Scripts_PropertyGridEditor"));
            builder.Property(x => x.OnCustomServerModeSort).PropertyGridEditor(new PropertyGridEditorThemeKeyExtension("DevExpress_Xpf_Reports_UserDesigner_PropertyGrid_PropertyDefinitions_Scripts_PropertyGridEditor"));
            builder.Property(x => x.OnCustomFieldValueCells).PropertyGridEditor(new PropertyGridEditorThemeKeyExtension("DevExpress_Xpf_Reports_UserDesigner_PropertyGrid_PropertyDefinitions_Scripts_PropertyGridEditor"));
            builder.Property(x => x.OnCustomRowHeight).PropertyGridEditor(new PropertyGridEditorThemeKeyExtension("DevExpress_Xpf_Reports_UserDesigner_PropertyGrid_PropertyDefinitions_Scripts_PropertyGridEditor"));
            builder.Property(x => x.OnCustomUnboundFieldData).PropertyGridEditor(new PropertyGridEditorThemeKeyExtension("DevExpress_Xpf_Reports_UserDesigner_PropertyGrid_PropertyDefinitions_Scripts_PropertyGridEditor"));
            // A script property added to XRPivotGridScripts is not configured by this provider
            // until a matching line is added here.
            builder.Property(x => x.OnPrefilterCriteriaChanged).PropertyGridEditor(new PropertyGridEditorThemeKeyExtension("DevExpress_Xpf_Reports_UserDesigner_PropertyGrid_PropertyDefinitions_Scripts_PropertyGridEditor"));
        }
    }
}
