/*
 * Tags the Image property of image annotations so that the chart designer's options tab does not
 * show it.
 */
using DevExpress.Mvvm.DataAnnotations;
using DevExpress.XtraCharts;
using DevExpress.Xpf.Reports.UserDesigner.ChartDesigner.Native;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;

namespace DevExpress.Xpf.Reports.UserDesigner.Native.Metadata {
    public class ImageAnnotationMetadata : IMetadataProvider<ImageAnnotation> {
        public void BuildMetadata(MetadataBuilder<ImageAnnotation> builder) {
            builder.Property(x => x.Image)
                .PropertyGridKey(PropertyGridKey.HideInChartDesignerOptionsTab);
        }
    }
}
