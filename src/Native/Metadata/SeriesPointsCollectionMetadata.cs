/*
 * Marks chart series point collections to be edited through a collection editor and adds no other
 * property grid settings.
 */
using DevExpress.Mvvm.DataAnnotations;
using DevExpress.Xpf.Diagram.Native;
using DevExpress.XtraCharts;

namespace DevExpress.Xpf.Reports.UserDesigner.Native.Metadata {
    public class SeriesPointsCollectionMetadata : IMetadataProvider<XtraCharts.SeriesPointCollection> {
        public void BuildMetadata(MetadataBuilder<XtraCharts.SeriesPointCollection> builder) {
            builder.UseCollectionEditor();
        }
    }
}
