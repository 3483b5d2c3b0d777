/*
 * Gives the field name of a group field the binding-data editor key in its without-parameters
 * variant, unlike the error bar data members, which use the plain binding-data key.
 */
using DevExpress.Mvvm.DataAnnotations;
using DevExpress.Xpf.Reports.UserDesigner.Themes;
using DevExpress.XtraReports.UI;

namespace DevExpress.Xpf.Reports.UserDesigner.Native.Metadata {
    public class GroupFieldMetadata : IMetadataProvider<GroupField> {
        public void BuildMetadata(MetadataBuilder<GroupField> builder) {
            builder.Property(x => x.FieldName).PropertyGridEditor(new PropertyGridEditorThemeKeyExtension("DevExpress_Xpf_Reports_UserDesigner_PropertyGrid_PropertyDefinitions_BindingDataWithoutParameters_PropertyGridEditor"));
        }
    }
}
