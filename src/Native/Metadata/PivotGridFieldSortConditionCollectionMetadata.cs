/*
 * Marks PivotGridFieldSortConditionCollection for a collection editor and gives the type as a
 * whole the property grid editor under its own theme key. PivotGridFieldSortCondition gets its own
 * Field editor from a separate provider.
 */
using DevExpress.XtraPivotGrid;
using DevExpress.Mvvm.DataAnnotations;
using DevExpress.Xpf.Reports.UserDesigner.Themes;
using DevExpress.Xpf.Diagram.Native;
namespace DevExpress.Xpf.Reports.UserDesigner.Native.Metadata {
    public class PivotGridFieldSortConditionCollectionMetadata : IMetadataProvider<PivotGridFieldSortConditionCollection> {
        public void BuildMetadata(MetadataBuilder<PivotGridFieldSortConditionCollection> builder) {
            builder.UseCollectionEditor();
            builder.PropertyGridEditor(new PropertyGridEditorThemeKeyExtension("DevExpress_Xpf_Reports_UserDesigner_PropertyGrid_PropertyDefinitions_PivotGridFieldSortConditionCollection_PropertyGridEditor"));
        }
    }
}
