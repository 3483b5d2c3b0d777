/*
 * Attaches ChangeBandHeightAction as the custom action for a band's HeightF property, passed as a
 * type rather than as an instance.
 */
using DevExpress.Mvvm.DataAnnotations;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram.Native;
using DevExpress.XtraReports.UI;

namespace DevExpress.Xpf.Reports.UserDesigner.Native.Metadata {
    public class BandMetadata : IMetadataProvider<Band>  {
        public void BuildMetadata(MetadataBuilder<Band> builder) {
            builder.Property(x => x.HeightF).CustomAction(typeof(ChangeBandHeightAction));
        }
    }
}
