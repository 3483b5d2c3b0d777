/*
 * Gives the two filter expressions of a SelectQuery, FilterString and GroupFilterString, separate
 * property grid editors, each looked up by its own theme key.
 */
using DevExpress.DataAccess.Sql;
using DevExpress.Mvvm.DataAnnotations;
using DevExpress.Xpf.Reports.UserDesigner.Themes;
namespace DevExpress.Xpf.Reports.UserDesigner.Native.Metadata {
    public class SelectQueryMetadata : IMetadataProvider<SelectQuery> {
        public void BuildMetadata(MetadataBuilder<SelectQuery> builder) {
            builder.Property(x => x.FilterString).PropertyGridEditor(new PropertyGridEditorThemeKeyExtension("DevExpress_Xpf_Reports_UserDesigner_PropertyGrid_PropertyDefinitions_SelectQueryFilterString_PropertyGridEditor"));
            // GroupFilterString gets a key distinct from the one for FilterString, so the two
            // filters can be shown with different editor templates.
            builder.Property(x => x.GroupFilterString).PropertyGridEditor(new PropertyGridEditorThemeKeyExtension("DevExpress_Xpf_Reports_UserDesigner_PropertyGrid_PropertyDefinitions_SelectQueryGroupFilterString_PropertyGridEditor"));
        }
    }
}
