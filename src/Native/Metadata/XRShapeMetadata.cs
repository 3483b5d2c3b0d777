/*
 * Assigns a dedicated theme-keyed grid editor to the Shape property of the shape control; no other
 * property of the control is configured here.
 */
using DevExpress.Mvvm.DataAnnotations;
using DevExpress.Xpf.Reports.UserDesigner.Themes;
using DevExpress.XtraPrinting.Shape;
using DevExpress.XtraReports.UI;

namespace DevExpress.Xpf.Reports.UserDesigner.Native.Metadata {
    public class XRShapeMetadata : IMetadataProvider<XRShape> {
        public void BuildMetadata(MetadataBuilder<XRShape> builder) {
            builder.Property(x => x.Shape).PropertyGridEditor(new PropertyGridEditorThemeKeyExtension("DevExpress_Xpf_Reports_UserDesigner_PropertyGrid_PropertyDefinitions_Shape_PropertyGridEditor"));
        }
    }
}
