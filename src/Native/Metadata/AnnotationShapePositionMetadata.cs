/*
 * Gives annotation shape positions a themed property-grid editor found by its resource key.
 */
using DevExpress.Mvvm.DataAnnotations;
using DevExpress.XtraCharts;
using DevExpress.Xpf.Reports.UserDesigner.Themes;

namespace DevExpress.Xpf.Reports.UserDesigner.Native.Metadata {
    public class AnnotationShapePositionMetadata : IMetadataProvider<AnnotationShapePosition> {
        public void BuildMetadata(MetadataBuilder<AnnotationShapePosition> builder) {
            builder.PropertyGridEditor(new PropertyGridEditorThemeKeyExtension("DevExpress_Xpf_Reports_UserDesigner_PropertyGrid_PropertyDefinitions_ShapePosition_PropertyGridEditor"));
        }
    }
}
