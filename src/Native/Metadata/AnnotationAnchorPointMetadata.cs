/*
 * Gives chart annotation anchor points a themed property-grid editor found by resource key,
 * attaches ChangeAnnotationAnchorPointAction as their custom action, and marks the value to be
 * stored as cloneable.
 */
using DevExpress.Mvvm.DataAnnotations;
using DevExpress.XtraCharts;
using DevExpress.Xpf.Diagram.Native;
using DevExpress.Xpf.Reports.UserDesigner.ChartDesigner.Native;
using DevExpress.Xpf.Reports.UserDesigner.Themes;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram.Native;
namespace DevExpress.Xpf.Reports.UserDesigner.Native.Metadata {
    public class AnnotationAnchorPointMetadata : IMetadataProvider<AnnotationAnchorPoint> {
        public void BuildMetadata(MetadataBuilder<AnnotationAnchorPoint> builder) {
            builder
                .PropertyGridEditor(new PropertyGridEditorThemeKeyExtension("DevExpress_Xpf_Reports_UserDesigner_PropertyGrid_PropertyDefinitions_AnchorPoint_PropertyGridEditor"))
                .CustomAction(typeof(ChangeAnnotationAnchorPointAction))
                .StoreAsCloneable();
        }
    }
}
