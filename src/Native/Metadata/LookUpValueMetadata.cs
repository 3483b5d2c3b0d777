using DevExpress.Mvvm.DataAnnotations;
using DevExpress.XtraReports.Parameters;
using DevExpress.Xpf.Reports.UserDesigner.Themes;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram.Native;

namespace DevExpress.Xpf.Reports.UserDesigner.Native.Metadata {
    // A static list's value is edited as the parameter's Value is, in the parameter's type.
    public class LookUpValueMetadata : IMetadataProvider<LookUpValue> {
        public void BuildMetadata(MetadataBuilder<LookUpValue> builder) {
            builder.Property(x => x.Value).CustomAction(typeof(SetLookUpValueAction)).
                PropertyGridEditor(new PropertyGridEditorThemeKeyExtension("DevExpress_Xpf_Reports_UserDesigner_PropertyGrid_PropertyDefinitions_ParameterValue_PropertyGridEditor"));
        }
    }
}
