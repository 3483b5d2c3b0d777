/*
 * Registers property-grid editors by theme key for three Entity Framework data-source types.
 * EFDataSource gets the shared type-converter key on its Connection and StoredProcedures
 * properties, and EFStoredProcedureInfo gets that key for the whole type. EFParameterCollection
 * gets its own key plus a collection editor. The three providers are independent and share no
 * state.
 */
using DevExpress.DataAccess.EntityFramework;
using DevExpress.Mvvm.DataAnnotations;
using DevExpress.Xpf.Diagram.Native;
using DevExpress.Xpf.Reports.UserDesigner.Themes;

namespace DevExpress.Xpf.Reports.UserDesigner.Native.Metadata {
    public class EFDataSourceMetadata : IMetadataProvider<EFDataSource> {
        public void BuildMetadata(MetadataBuilder<EFDataSource> builder) {
            builder.Property(x => x.Connection).PropertyGridEditor(new PropertyGridEditorThemeKeyExtension("DevExpress_Xpf_Reports_UserDesigner_PropertyGrid_PropertyDefinitions_UseTypeConverterToStringConversion_PropertyGridEditor"));
            builder.Property(x => x.StoredProcedures).PropertyGridEditor(new PropertyGridEditorThemeKeyExtension("DevExpress_Xpf_Reports_UserDesigner_PropertyGrid_PropertyDefinitions_UseTypeConverterToStringConversion_PropertyGridEditor"));
        }
    }

    /// <summary>
    /// Follows the same pattern as CustomLegendItemCollectionMetadata: UseCollectionEditor is
    /// chained after the whole-type editor registration, here with a key named for
    /// EFParameterCollection.
    /// </summary>
    public class EFParameterCollectionMetadata : IMetadataProvider<EFParameterCollection> {
        public void BuildMetadata(MetadataBuilder<EFParameterCollection> builder) {
            builder.PropertyGridEditor(new PropertyGridEditorThemeKeyExtension("DevExpress_Xpf_Reports_UserDesigner_PropertyGrid_PropertyDefinitions_EFParameterCollection_PropertyGridEditor")).UseCollectionEditor();
        }
    }

    public class EFStoredProcedureInfoMetadata : IMetadataProvider<EFStoredProcedureInfo> {
        public void BuildMetadata(MetadataBuilder<EFStoredProcedureInfo> builder) {
            builder.PropertyGridEditor(new PropertyGridEditorThemeKeyExtension("DevExpress_Xpf_Reports_UserDesigner_PropertyGrid_PropertyDefinitions_UseTypeConverterToStringConversion_PropertyGridEditor"));
        }
    }
}
