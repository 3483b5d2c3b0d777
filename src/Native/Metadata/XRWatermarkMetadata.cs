/*
 * Assigns the watermark object a dedicated property-grid editor, found by its theme key. The
 * editor applies to the whole XRWatermark rather than to any single property.
 */
using DevExpress.Mvvm.DataAnnotations;
using DevExpress.Xpf.Reports.UserDesigner.Themes;
using DevExpress.XtraReports.UI;

namespace DevExpress.Xpf.Reports.UserDesigner.Native.Metadata {
    public class XRWatermarkMetadata : IMetadataProvider<XRWatermark> {
        public void BuildMetadata(MetadataBuilder<XRWatermark> builder) {
            builder.PropertyGridEditor(new PropertyGridEditorThemeKeyExtension("DevExpress_Xpf_Reports_UserDesigner_PropertyGrid_PropertyDefinitions_XRWatermark_PropertyGridEditor"));
        }
    }
}
