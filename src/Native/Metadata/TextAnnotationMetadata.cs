/*
 * Sets up property-grid metadata for text annotations: Font, AutoSize and Lines are each hidden
 * from the chart designer's options tab.
 */
using System.Drawing;
using DevExpress.Mvvm.DataAnnotations;
using DevExpress.XtraCharts;
using DevExpress.Xpf.Reports.UserDesigner.ChartDesigner.Native;
using DevExpress.Xpf.Reports.UserDesigner.Themes;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;

namespace DevExpress.Xpf.Reports.UserDesigner.Native.Metadata {
    public class TextAnnotationMetadata : IMetadataProvider<TextAnnotation> {
        public void BuildMetadata(MetadataBuilder<TextAnnotation> builder) {
            builder.Property(x => x.Font)
                .PropertyGridKey(PropertyGridKey.HideInChartDesignerOptionsTab);
            builder.Property(x => x.AutoSize)
                .PropertyGridKey(PropertyGridKey.HideInChartDesignerOptionsTab);
            // Both calls chain on the same property builder, so Lines gets the themed
            // string-collection editor and the hide key together.
            builder.Property(x => x.Lines)
                .PropertyGridEditor(new PropertyGridEditorThemeKeyExtension("DevExpress_Xpf_Reports_UserDesigner_PropertyGrid_PropertyDefinitions_StringCollection_PropertyGridEditor"))
                .PropertyGridKey(PropertyGridKey.HideInChartDesignerOptionsTab);
        }
    }
}
