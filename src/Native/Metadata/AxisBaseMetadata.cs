/*
 * Tags chart axis properties with PropertyGridKey.HideInChartDesignerOptionsTab through the
 * DevExpress MVVM fluent metadata API, with one provider per axis type. Each provider's
 * BuildMetadata receives a builder typed to its own axis class, selects a member with a lambda
 * through Property, and sets the key on that result. The providers share no state, and the calls
 * inside each method are independent, so their order does not matter.
 */
using System.ComponentModel.DataAnnotations;
using System.Drawing;
using DevExpress.Mvvm.DataAnnotations;
using DevExpress.Xpf.Reports.UserDesigner.ChartDesigner.Native;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;
using DevExpress.XtraCharts;

namespace DevExpress.Xpf.Reports.UserDesigner.Native.Metadata {
    public class AxisBaseMetadata : IMetadataProvider<AxisBase> {
        public void BuildMetadata(MetadataBuilder<AxisBase> builder) {
            builder.Property(x => x.InterlacedColor).PropertyGridKey(PropertyGridKey.HideInChartDesignerOptionsTab);
            builder.Property(x => x.NumericScaleOptions).PropertyGridKey(PropertyGridKey.HideInChartDesignerOptionsTab);
            builder.Property(x => x.GridLines).PropertyGridKey(PropertyGridKey.HideInChartDesignerOptionsTab);
            builder.Property(x => x.MinorCount).PropertyGridKey(PropertyGridKey.HideInChartDesignerOptionsTab);
            builder.Property(x => x.Label).PropertyGridKey(PropertyGridKey.HideInChartDesignerOptionsTab);
        }
    }
    /// <summary>
    /// InterlacedFillStyle is keyed here for Axis and again in Axis3DMetadata, because each
    /// provider's lambdas select members of its own builder's type.
    /// </summary>
    public class AxisMetadata : IMetadataProvider<Axis> {
        public void BuildMetadata(MetadataBuilder<Axis> builder) {
            builder.Property(x => x.ScaleBreaks).PropertyGridKey(PropertyGridKey.HideInChartDesignerOptionsTab);
            builder.Property(x => x.ScaleBreakOptions).PropertyGridKey(PropertyGridKey.HideInChartDesignerOptionsTab);
            builder.Property(x => x.AutoScaleBreaks).PropertyGridKey(PropertyGridKey.HideInChartDesignerOptionsTab);
            builder.Property(x => x.CustomLabels).PropertyGridKey(PropertyGridKey.HideInChartDesignerOptionsTab);
            builder.Property(x => x.Color).PropertyGridKey(PropertyGridKey.HideInChartDesignerOptionsTab);
            builder.Property(x => x.Thickness).PropertyGridKey(PropertyGridKey.HideInChartDesignerOptionsTab);
            builder.Property(x => x.InterlacedFillStyle).PropertyGridKey(PropertyGridKey.HideInChartDesignerOptionsTab);
        }
    }
    /// <summary>
    /// Axis3D gets only the InterlacedFillStyle key, through a separate provider whose builder is
    /// typed to Axis3D.
    /// </summary>
    public class Axis3DMetadata : IMetadataProvider<Axis3D>  {
        public void BuildMetadata(MetadataBuilder<Axis3D> builder) {
            builder.Property(x => x.InterlacedFillStyle).PropertyGridKey(PropertyGridKey.HideInChartDesignerOptionsTab);
        }
    }
}
