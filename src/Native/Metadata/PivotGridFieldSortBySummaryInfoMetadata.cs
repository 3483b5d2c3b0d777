/*
 * Gives the Field property of PivotGridFieldSortBySummaryInfo the property grid editor registered
 * under the PivotGridFieldSortBySummaryInfo theme key. That editor is the only metadata this
 * provider sets for the type.
 */
using DevExpress.XtraPivotGrid;
using DevExpress.Mvvm.DataAnnotations;
using DevExpress.Xpf.Reports.UserDesigner.Themes;
namespace DevExpress.Xpf.Reports.UserDesigner.Native.Metadata {
    public class PivotGridFieldSortBySummaryInfoMetadata : IMetadataProvider<PivotGridFieldSortBySummaryInfo> {
        public void BuildMetadata(MetadataBuilder<PivotGridFieldSortBySummaryInfo> builder) {
            builder.Property(x => x.Field).PropertyGridEditor(new PropertyGridEditorThemeKeyExtension("DevExpress_Xpf_Reports_UserDesigner_PropertyGrid_PropertyDefinitions_PivotGridFieldSortBySummaryInfo_PropertyGridEditor"));
        }
    }
}
