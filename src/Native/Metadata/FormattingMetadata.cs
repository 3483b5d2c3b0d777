/*
 * Assigns one property grid editor, chosen by theme key, to the formatting type itself; the
 * setting sits on the type, not on any one of its properties.
 */
using DevExpress.Mvvm.DataAnnotations;
using DevExpress.Xpf.Reports.UserDesigner.Themes;
using DevExpress.XtraReports.UI;

namespace DevExpress.Xpf.Reports.UserDesigner.Native.Metadata {
    public class FormattingMetadata : IMetadataProvider<Formatting> {
        public void BuildMetadata(MetadataBuilder<Formatting> builder) {
            builder.PropertyGridEditor(new PropertyGridEditorThemeKeyExtension("DevExpress_Xpf_Reports_UserDesigner_PropertyGrid_PropertyDefinitions_Formatting_PropertyGridEditor"));
        }
    }
}
