/*
 * Gives the DataSource and DataMember properties of DataContainerComponent separate themed
 * editors, leaving the component type itself without a type-level editor.
 */
using DevExpress.Mvvm.DataAnnotations;
using DevExpress.Xpf.Reports.UserDesigner.Themes;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;

namespace DevExpress.Xpf.Reports.UserDesigner.Native.Metadata {
    public class DataContainerComponentMetadata : IMetadataProvider<DataContainerComponent> {
        public void BuildMetadata(MetadataBuilder<DataContainerComponent> builder) {
            builder.Property(x => x.DataSource).PropertyGridEditor(new PropertyGridEditorThemeKeyExtension("DevExpress_Xpf_Reports_UserDesigner_PropertyGrid_PropertyDefinitions_DataSource_PropertyGridEditor"));
            // DataMember is registered under its own key, distinct from the DataSource key set
            // just above.
            builder.Property(x => x.DataMember).PropertyGridEditor(new PropertyGridEditorThemeKeyExtension("DevExpress_Xpf_Reports_UserDesigner_PropertyGrid_PropertyDefinitions_DataMember_PropertyGridEditor"));
        }
    }
}
