/*
 * Tags XYDiagram's primary axes AxisX and AxisY and its secondary axis collections SecondaryAxesX
 * and SecondaryAxesY with the HideInChartDesignerOptionsTab property grid key. None of them is
 * given an editor.
 */
#pragma warning disable 1591

namespace DevExpress.Xpf.Reports.UserDesigner.Native.Metadata {
	using System.Linq.Expressions;
	using DevExpress.XtraCharts;
	using DevExpress.XtraReports.UI;
	using DevExpress.Mvvm.DataAnnotations;
	using DevExpress.Utils;
	using DevExpress.Xpf.Diagram;
	using DevExpress.Xpf.Diagram.Native;
	using DevExpress.Xpf.Data.Native;
	using DevExpress.XtraPrinting;
	using DevExpress.Xpf.Reports.UserDesigner.ChartDesigner.Native;
	using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;
	using DevExpress.Xpf.Reports.UserDesigner.Native;
	using DevExpress.Xpf.Reports.UserDesigner.Themes;

	public class XYDiagramMetadata : IMetadataProvider<XYDiagram> {
		public void BuildMetadata(MetadataBuilder<XYDiagram> builder) {
			// Each of the four calls uses the same key and differs only in the property picked by
			// its lambda.
			builder.Property(x => x.AxisX).PropertyGridKey(PropertyGridKey.HideInChartDesignerOptionsTab);
			builder.Property(x => x.AxisY).PropertyGridKey(PropertyGridKey.HideInChartDesignerOptionsTab);
			builder.Property(x => x.SecondaryAxesX).PropertyGridKey(PropertyGridKey.HideInChartDesignerOptionsTab);
			builder.Property(x => x.SecondaryAxesY).PropertyGridKey(PropertyGridKey.HideInChartDesignerOptionsTab);
		}
	}
}
