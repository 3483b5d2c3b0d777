/*
 * Describes how the property grid edits a SQL data source. `Relations` gets a themed editor and
 * opens in a collection editor; `ConnectionParameters` gets a different themed editor.
 */
using DevExpress.DataAccess.Native.Sql;
using DevExpress.DataAccess.Native.Sql.QueryBuilder;
using DevExpress.Mvvm.DataAnnotations;
using DevExpress.Xpf.Diagram.Native;
using DevExpress.Xpf.Reports.UserDesigner.Native.Data;
using DevExpress.Xpf.Reports.UserDesigner.Themes;
using DevExpress.XtraReports.UI;

namespace DevExpress.Xpf.Reports.UserDesigner.Native.Metadata {
    public class SqlDataSourceMetadata : IMetadataProvider<DevExpress.DataAccess.Sql.SqlDataSource> {
        public void BuildMetadata(MetadataBuilder<DevExpress.DataAccess.Sql.SqlDataSource> builder) {
            // The theme key selects the editor template for the master-detail collection.
            // `UseCollectionEditor` makes the property open a collection editing dialog instead of
            // inline editing.
            builder.Property(x => x.Relations)
                .PropertyGridEditor(new PropertyGridEditorThemeKeyExtension("DevExpress_Xpf_Reports_UserDesigner_PropertyGrid_PropertyDefinitions_MasterDetailInfoCollection_PropertyGridEditor"))
                .UseCollectionEditor();
            builder.Property(x => x.ConnectionParameters)
                .PropertyGridEditor(new PropertyGridEditorThemeKeyExtension("DevExpress_Xpf_Reports_UserDesigner_PropertyGrid_PropertyDefinitions_UseTypeConverterToStringConversion_PropertyGridEditor"));
        }
    }
}
