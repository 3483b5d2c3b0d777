/*
 * Tells the report designer's property grid to edit a SqlQueryCollection with the editor found in
 * the theme under a fixed resource key, which is how the query collection editor gets shown for
 * that property.
 */
using DevExpress.DataAccess;
using DevExpress.DataAccess.Sql;
using DevExpress.Mvvm.DataAnnotations;
using DevExpress.Xpf.Reports.UserDesigner.Native.Blocks;
using DevExpress.Xpf.Reports.UserDesigner.Native.DataProvider;
using DevExpress.Xpf.Reports.UserDesigner.Native.XRConnection;
using DevExpress.Xpf.Reports.UserDesigner.Themes;
using DevExpress.XtraReports.UI;

namespace DevExpress.Xpf.Reports.UserDesigner.Native.Metadata {
    public class SqlQueryCollectionMetadata : IMetadataProvider<SqlQueryCollection> {
        public void BuildMetadata(MetadataBuilder<SqlQueryCollection> builder) {
            builder.PropertyGridEditor(new PropertyGridEditorThemeKeyExtension("DevExpress_Xpf_Reports_UserDesigner_PropertyGrid_PropertyDefinitions_SqlQueryCollection_PropertyGridEditor"));
        }
    }
}
