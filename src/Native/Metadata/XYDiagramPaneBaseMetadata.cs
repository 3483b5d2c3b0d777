/*
 * Registers property-grid metadata for chart diagram and pane types from the charting library,
 * with one provider class per type, each implementing IMetadataProvider for that type. Every
 * BuildMetadata call selects properties through lambda expressions on the builder and then does
 * one of three things: it tags them with PropertyGridKey.HideInChartDesignerOptionsTab, it assigns
 * an editor found by a theme resource key, or, for one pane type, it marks the property hidden.
 * The providers share no state and need no call order among themselves, since each only configures
 * the builder it is given.
 */
using System.Linq.Expressions;
using DevExpress.Mvvm.DataAnnotations;
using DevExpress.Xpf.Reports.UserDesigner.ChartDesigner.Native;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;
using DevExpress.Xpf.Reports.UserDesigner.Themes;
using DevExpress.XtraCharts;

namespace DevExpress.Xpf.Reports.UserDesigner.Native.Metadata {
    /// <summary>
    /// Tags six pane-level appearance and layout properties of XYDiagramPaneBase with the
    /// options-tab key and assigns no custom editors.
    /// </summary>
    public class XYDiagramPaneBaseMetadata : IMetadataProvider<XYDiagramPaneBase> {
        public void BuildMetadata(MetadataBuilder<XYDiagramPaneBase> builder) {
            builder.Property(x => x.BackImage).PropertyGridKey(PropertyGridKey.HideInChartDesignerOptionsTab);
            builder.Property(x => x.Shadow).PropertyGridKey(PropertyGridKey.HideInChartDesignerOptionsTab);
            builder.Property(x => x.FillStyle).PropertyGridKey(PropertyGridKey.HideInChartDesignerOptionsTab);
            builder.Property(x => x.Annotations).PropertyGridKey(PropertyGridKey.HideInChartDesignerOptionsTab);
            builder.Property(x => x.SizeMode).PropertyGridKey(PropertyGridKey.HideInChartDesignerOptionsTab);
            builder.Property(x => x.Weight).PropertyGridKey(PropertyGridKey.HideInChartDesignerOptionsTab);
        }
    }
    public class SimpleDiagramMetadata : IMetadataProvider<SimpleDiagram> {
        public void BuildMetadata(MetadataBuilder<SimpleDiagram> builder) {
            // Dimension gets the Percent editor by its theme resource key. The same key string
            // appears for SimpleDiagram3D.Dimension and Diagram3D.ZoomPercent, so changing that
            // resource changes all three editors.
            builder.Property(x => x.Dimension).PropertyGridEditor(new PropertyGridEditorThemeKeyExtension("DevExpress_Xpf_Reports_UserDesigner_PropertyGrid_PropertyDefinitions_Percent_PropertyGridEditor"));
            builder.Property(x => x.Margins).PropertyGridKey(PropertyGridKey.HideInChartDesignerOptionsTab);
            builder.Property(x => x.EqualPieSize).PropertyGridKey(PropertyGridKey.HideInChartDesignerOptionsTab);
        }
    }
    public class SimpleDiagram3DMetadata : IMetadataProvider<SimpleDiagram3D> {
        public void BuildMetadata(MetadataBuilder<SimpleDiagram3D> builder) {
            // Only Dimension is configured for SimpleDiagram3D, and it reuses the Percent editor
            // key.
            builder.Property(x => x.Dimension).PropertyGridEditor(new PropertyGridEditorThemeKeyExtension("DevExpress_Xpf_Reports_UserDesigner_PropertyGrid_PropertyDefinitions_Percent_PropertyGridEditor"));
        }
    }
    public class Diagram3DMetadata : IMetadataProvider<Diagram3D> {
        public void BuildMetadata(MetadataBuilder<Diagram3D> builder) {
            // PerspectiveAngle uses its own editor key rather than the Angle key given to
            // RadarDiagram.StartAngleInDegrees, while ZoomPercent shares the Percent key.
            builder.Property(x => x.PerspectiveAngle).PropertyGridEditor(new PropertyGridEditorThemeKeyExtension("DevExpress_Xpf_Reports_UserDesigner_PropertyGrid_PropertyDefinitions_PerspectiveAngle_PropertyGridEditor"));
            builder.Property(x => x.ZoomPercent).PropertyGridEditor(new PropertyGridEditorThemeKeyExtension("DevExpress_Xpf_Reports_UserDesigner_PropertyGrid_PropertyDefinitions_Percent_PropertyGridEditor"));
            // The two scroll percents, the perspective switch and the rotation type get only the
            // options-tab key and no editor.
            builder.Property(x => x.HorizontalScrollPercent).PropertyGridKey(PropertyGridKey.HideInChartDesignerOptionsTab);
            builder.Property(x => x.PerspectiveEnabled).PropertyGridKey(PropertyGridKey.HideInChartDesignerOptionsTab);
            builder.Property(x => x.RotationType).PropertyGridKey(PropertyGridKey.HideInChartDesignerOptionsTab);
            builder.Property(x => x.VerticalScrollPercent).PropertyGridKey(PropertyGridKey.HideInChartDesignerOptionsTab);
        }
    }
    public class XYDiagram3DMetadata : IMetadataProvider<XYDiagram3D> {
        public void BuildMetadata(MetadataBuilder<XYDiagram3D> builder) {
            // All eight XYDiagram3D entries are key tags only, and no editor resource is assigned
            // for this type.
            builder.Property(x => x.FillStyle).PropertyGridKey(PropertyGridKey.HideInChartDesignerOptionsTab);
            builder.Property(x => x.BackImage).PropertyGridKey(PropertyGridKey.HideInChartDesignerOptionsTab);
            builder.Property(x => x.PlaneDepthFixed).PropertyGridKey(PropertyGridKey.HideInChartDesignerOptionsTab);
            builder.Property(x => x.AxisX).PropertyGridKey(PropertyGridKey.HideInChartDesignerOptionsTab);
            builder.Property(x => x.AxisY).PropertyGridKey(PropertyGridKey.HideInChartDesignerOptionsTab);
            builder.Property(x => x.SeriesDistance).PropertyGridKey(PropertyGridKey.HideInChartDesignerOptionsTab);
            builder.Property(x => x.SeriesDistanceFixed).PropertyGridKey(PropertyGridKey.HideInChartDesignerOptionsTab);
            builder.Property(x => x.SeriesIndentFixed).PropertyGridKey(PropertyGridKey.HideInChartDesignerOptionsTab);
        }
    }
    public class SwiftPlotDiagramMetadata : IMetadataProvider<SwiftPlotDiagram> {
        public void BuildMetadata(MetadataBuilder<SwiftPlotDiagram> builder) {
            // SwiftPlotDiagram tags just its two axes.
            builder.Property(x => x.AxisX).PropertyGridKey(PropertyGridKey.HideInChartDesignerOptionsTab);
            builder.Property(x => x.AxisY).PropertyGridKey(PropertyGridKey.HideInChartDesignerOptionsTab);
        }
    }
    public class RadarDiagramMetadata : IMetadataProvider<RadarDiagram> {
        public void BuildMetadata(MetadataBuilder<RadarDiagram> builder) {
            // StartAngleInDegrees is the only RadarDiagram property given an editor, the Angle
            // editor key, and the nine properties after it are only tagged.
            builder.Property(x => x.StartAngleInDegrees).PropertyGridEditor(new PropertyGridEditorThemeKeyExtension("DevExpress_Xpf_Reports_UserDesigner_PropertyGrid_PropertyDefinitions_Angle_PropertyGridEditor"));
            builder.Property(x => x.BackColor).PropertyGridKey(PropertyGridKey.HideInChartDesignerOptionsTab);
            builder.Property(x => x.BackImage).PropertyGridKey(PropertyGridKey.HideInChartDesignerOptionsTab);
            builder.Property(x => x.BorderColor).PropertyGridKey(PropertyGridKey.HideInChartDesignerOptionsTab);
            builder.Property(x => x.BorderVisible).PropertyGridKey(PropertyGridKey.HideInChartDesignerOptionsTab);
            builder.Property(x => x.FillStyle).PropertyGridKey(PropertyGridKey.HideInChartDesignerOptionsTab);
            builder.Property(x => x.Margins).PropertyGridKey(PropertyGridKey.HideInChartDesignerOptionsTab);
            builder.Property(x => x.Shadow).PropertyGridKey(PropertyGridKey.HideInChartDesignerOptionsTab);
            builder.Property(x => x.AxisX).PropertyGridKey(PropertyGridKey.HideInChartDesignerOptionsTab);
            builder.Property(x => x.AxisY).PropertyGridKey(PropertyGridKey.HideInChartDesignerOptionsTab);
        }
    }
    public class XYDiagramPaneMetadata : IMetadataProvider<XYDiagramPane> {
        public void BuildMetadata(MetadataBuilder<XYDiagramPane> builder) {
            // Annotations on XYDiagramPane is marked Hidden(true) instead of being tagged with the
            // key that XYDiagramPaneBaseMetadata applies to the same property, which makes it the
            // only property in these providers configured through Hidden.
            builder.Property(x => x.Annotations).Hidden(true);
        }
    }
}
