/*
 * Sets separate theme-keyed property-grid editors on the StartBand and EndBand properties of
 * XRCrossBandControl, each with its own key, so either editor can be changed in the theme without
 * affecting the other.
 */
using DevExpress.Mvvm.DataAnnotations;
using DevExpress.Xpf.Reports.UserDesigner.Themes;
using DevExpress.XtraReports.UI;

namespace DevExpress.Xpf.Reports.UserDesigner.Native.Metadata {
    public class XRCrossBandControlMetadata : IMetadataProvider<XRCrossBandControl>  {
        public void BuildMetadata(MetadataBuilder<XRCrossBandControl> builder) {
            builder.Property(x => x.StartBand).PropertyGridEditor(new PropertyGridEditorThemeKeyExtension("DevExpress_Xpf_Reports_UserDesigner_PropertyGrid_PropertyDefinitions_StartBand_PropertyGridEditor"));
            builder.Property(x => x.EndBand).PropertyGridEditor(new PropertyGridEditorThemeKeyExtension("DevExpress_Xpf_Reports_UserDesigner_PropertyGrid_PropertyDefinitions_EndBand_PropertyGridEditor"));
        }
    }
}
