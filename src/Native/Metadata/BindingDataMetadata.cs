/*
 * Gives BindingData a dedicated themed property grid editor, chosen by the resource key passed to
 * PropertyGridEditorThemeKeyExtension, whenever the report designer's property grid displays such
 * values.
 */
using DevExpress.Mvvm.DataAnnotations;
using DevExpress.Xpf.Reports.UserDesigner.Themes;
using DevExpress.Xpf.Reports.UserDesigner.Native.ReportExtensions;

namespace DevExpress.Xpf.Reports.UserDesigner.Native.Metadata {
    public class BindingDataMetadata : IMetadataProvider<BindingData> {
        public void BuildMetadata(MetadataBuilder<BindingData> builder) {
            builder.PropertyGridEditor(new PropertyGridEditorThemeKeyExtension("DevExpress_Xpf_Reports_UserDesigner_PropertyGrid_PropertyDefinitions_BindingData_PropertyGridEditor"));
        }
    }
}
