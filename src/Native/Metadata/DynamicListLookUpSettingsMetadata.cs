/*
 * Sets up how the property grid shows a parameter's dynamic list look-up settings. Each of the
 * four binding properties gets a themed editor that is chosen by resource key. Data source and
 * data member are also tied to custom action types, which the two value properties lack.
 */
using DevExpress.Mvvm.DataAnnotations;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram.Native;
using DevExpress.XtraReports.Parameters;
using DevExpress.Xpf.Reports.UserDesigner.Themes;

namespace DevExpress.Xpf.Reports.UserDesigner.Native.Metadata {
    public class DynamicListLookUpSettingsMetadata : IMetadataProvider<DynamicListLookUpSettings> {
        public void BuildMetadata(MetadataBuilder<DynamicListLookUpSettings> builder) {
            builder.Property(x => x.DataSource)
                .CustomAction(typeof(DynamicLookUpSettingsAffectDataSourceAction))
                .PropertyGridEditor(new PropertyGridEditorThemeKeyExtension("DevExpress_Xpf_Reports_UserDesigner_PropertyGrid_PropertyDefinitions_DataSource_PropertyGridEditor"));
            builder.Property(x => x.DataMember)
                .CustomAction(typeof(DynamicLookUpSettingsAffectDataMemberAction))
                .PropertyGridEditor(new PropertyGridEditorThemeKeyExtension("DevExpress_Xpf_Reports_UserDesigner_PropertyGrid_PropertyDefinitions_DataMember_PropertyGridEditor"));
            // Value member and display member share one editor resource key, which is different
            // from the key that data member uses.
            builder.Property(x => x.ValueMember)
                .PropertyGridEditor(new PropertyGridEditorThemeKeyExtension("DevExpress_Xpf_Reports_UserDesigner_PropertyGrid_PropertyDefinitions_BindingDataWithoutParameters_PropertyGridEditor"));
            builder.Property(x => x.DisplayMember)
                .PropertyGridEditor(new PropertyGridEditorThemeKeyExtension("DevExpress_Xpf_Reports_UserDesigner_PropertyGrid_PropertyDefinitions_BindingDataWithoutParameters_PropertyGridEditor"));
        }
    }
}
