using DevExpress.Xpf.Diagram.Native;
using DevExpress.Mvvm.DataAnnotations;
using DevExpress.XtraCharts;
namespace DevExpress.Xpf.Reports.UserDesigner.Native.Metadata {
    public class PaletteCollectionMetadata : IMetadataProvider<PaletteCollection> {
        public void BuildMetadata(MetadataBuilder<PaletteCollection> builder) {
            builder.UseCollectionEditor();
        }
    }
}
