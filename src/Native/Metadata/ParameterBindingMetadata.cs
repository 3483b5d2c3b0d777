/*
 * Assigns the property grid editor template registered under the ParameterName theme key to the
 * ParameterName property of ParameterBinding. No other member of the binding is configured here.
 */
using DevExpress.XtraReports.UI;
using DevExpress.Xpf.Core.Native;
using DevExpress.Xpf.Reports.UserDesigner.Themes;
using DevExpress.Mvvm.DataAnnotations;
namespace DevExpress.Xpf.Reports.UserDesigner.Native.Metadata {
    public class ParameterBindingMetadata : IMetadataProvider<ParameterBinding> {
        public void BuildMetadata(MetadataBuilder<ParameterBinding> builder) {
            builder.Property(x => x.ParameterName).
                PropertyGridEditor(new PropertyGridEditorThemeKeyExtension("DevExpress_Xpf_Reports_UserDesigner_PropertyGrid_PropertyDefinitions_ParameterName_PropertyGridEditor"));
        }
    }
}
