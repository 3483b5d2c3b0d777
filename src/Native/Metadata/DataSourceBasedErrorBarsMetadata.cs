/*
 * Lets the negative and positive error data members of data-source-based error bars be picked with
 * the plain binding-data editor key, not the without-parameters variant used for group fields.
 */
using DevExpress.Mvvm.DataAnnotations;
using DevExpress.Xpf.Reports.UserDesigner.Themes;
using DevExpress.XtraCharts;

namespace DevExpress.Xpf.Reports.UserDesigner.Native.Metadata {
    public class DataSourceBasedErrorBarsMetadata : IMetadataProvider<DataSourceBasedErrorBars> {
        public void BuildMetadata(MetadataBuilder<DataSourceBasedErrorBars> builder) {
            builder.Property(x => x.NegativeErrorDataMember)
                .PropertyGridEditor(new PropertyGridEditorThemeKeyExtension("DevExpress_Xpf_Reports_UserDesigner_PropertyGrid_PropertyDefinitions_BindingData_PropertyGridEditor"));
            // Both members share one key, so the two bounds are always chosen with the same
            // editor.
            builder.Property(x => x.PositiveErrorDataMember)
                .PropertyGridEditor(new PropertyGridEditorThemeKeyExtension("DevExpress_Xpf_Reports_UserDesigner_PropertyGrid_PropertyDefinitions_BindingData_PropertyGridEditor"));
        }
    }
}
