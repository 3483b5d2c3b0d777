/*
 * Gives the rich text control's Text and Lines properties their grid editors and attaches the same
 * custom action type to both, so edits through either property go through ChangeRichTextRtfAction.
 */
using DevExpress.Mvvm.DataAnnotations;
using DevExpress.Xpf.Diagram.Native;
using DevExpress.Xpf.Reports.UserDesigner.Themes;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram.Native;
using DevExpress.XtraReports.UI;

namespace DevExpress.Xpf.Reports.UserDesigner.Native.Metadata {
    public class XRRichTextMetadata : IMetadataProvider<XRRichText> {
        public void BuildMetadata(MetadataBuilder<XRRichText> builder) {
            // Text reuses the generic UseTypeConverterToStringConversion key, while Lines below
            // uses the string collection key.
            builder.Property(x => x.Text).PropertyGridEditor(new PropertyGridEditorThemeKeyExtension("DevExpress_Xpf_Reports_UserDesigner_PropertyGrid_PropertyDefinitions_UseTypeConverterToStringConversion_PropertyGridEditor")).CustomAction(typeof(ChangeRichTextRtfAction));
            builder.Property(x => x.Lines).PropertyGridEditor(new PropertyGridEditorThemeKeyExtension("DevExpress_Xpf_Reports_UserDesigner_PropertyGrid_PropertyDefinitions_StringCollection_PropertyGridEditor")).CustomAction(typeof(ChangeRichTextRtfAction));
        }
    }
}
