/*
 * Sets the property-grid editor for the Symbology property of XRBarCode only, through a theme key
 * named for Symbology; this provider registers nothing else for XRBarCode.
 */
using DevExpress.Mvvm.DataAnnotations;
using DevExpress.Xpf.Reports.UserDesigner.Themes;
using DevExpress.XtraPrinting.BarCode;
using DevExpress.XtraReports.UI;

namespace DevExpress.Xpf.Reports.UserDesigner.Native.Metadata {
    public class BarCodeSymbologyMetadata : IMetadataProvider<XRBarCode>  {
        public void BuildMetadata(MetadataBuilder<XRBarCode> builder) {
            builder.Property(x => x.Symbology).PropertyGridEditor(new PropertyGridEditorThemeKeyExtension("DevExpress_Xpf_Reports_UserDesigner_PropertyGrid_PropertyDefinitions_Symbology_PropertyGridEditor"));
        }
    }
}
