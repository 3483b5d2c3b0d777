/*
 * Configures the property grid for report parameters. Four members get editors resolved from theme
 * keys. Type and MultiValue also carry RefreshPropertiesAttribute.All, so the grid re-queries
 * every property after either one changes, which for example lets the Value editor follow a newly
 * chosen Type.
 */
using DevExpress.XtraReports.Parameters;
using DevExpress.Mvvm.DataAnnotations;
using DevExpress.Mvvm.Native;
using System.ComponentModel;
using DevExpress.Xpf.Reports.UserDesigner.Themes;
using DevExpress.Xpf.Core.Native;
namespace DevExpress.Xpf.Reports.UserDesigner.Native.Metadata {
    public class ParameterMetadata : IMetadataProvider<Parameter> {
        public void BuildMetadata(MetadataBuilder<Parameter> builder) {
            builder.Property(x => x.LookUpSettings).
                PropertyGridEditor(new PropertyGridEditorThemeKeyExtension("DevExpress_Xpf_Reports_UserDesigner_PropertyGrid_PropertyDefinitions_LookUpSettings_PropertyGridEditor"));
            builder.Property(x => x.Description).
                PropertyGridEditor(new PropertyGridEditorThemeKeyExtension("DevExpress_Xpf_Reports_UserDesigner_PropertyGrid_PropertyDefinitions_Description_PropertyGridEditor"));
            // Type gets its RefreshProperties attribute through AddAttribute, while MultiValue
            // below gets it through AddOrReplaceAttribute.
            builder.Property(x => x.Type).
                PropertyGridEditor(new PropertyGridEditorThemeKeyExtension("DevExpress_Xpf_Reports_UserDesigner_PropertyGrid_PropertyDefinitions_ParameterType_PropertyGridEditor")).
                AddAttribute(RefreshPropertiesAttribute.All);
            builder.Property(x => x.Value).
                PropertyGridEditor(new PropertyGridEditorThemeKeyExtension("DevExpress_Xpf_Reports_UserDesigner_PropertyGrid_PropertyDefinitions_ParameterValue_PropertyGridEditor"));
            // The Property result is held through the internal builder interface because
            // AddOrReplaceAttribute is reached through that interface. That call leaves one
            // RefreshProperties attribute on MultiValue rather than stacking another.
            IAttributeBuilderInternal<PropertyMetadataBuilder<Parameter, bool>> multiValueBuilder = builder.Property(x => x.MultiValue);
            multiValueBuilder.AddOrReplaceAttribute(RefreshPropertiesAttribute.All);
        }
    }
}
