/*
 * Configures how the indicator collection appears in the property grid. The type gets its own
 * editor key, and the chained call then marks it for editing through a collection editor. Both
 * calls act on the same builder and the same type.
 */
using DevExpress.Mvvm.DataAnnotations;
using DevExpress.Xpf.Diagram.Native;
using DevExpress.Xpf.Reports.UserDesigner.Themes;
using DevExpress.XtraCharts;

namespace DevExpress.Xpf.Reports.UserDesigner.Native.Metadata {
    public class IndicatorCollectionMetadata : IMetadataProvider<IndicatorCollection> {
        public void BuildMetadata(MetadataBuilder<IndicatorCollection> builder) {
            builder
                .PropertyGridEditor(new PropertyGridEditorThemeKeyExtension("DevExpress_Xpf_Reports_UserDesigner_PropertyGrid_PropertyDefinitions_IndicatorCollection_PropertyGridEditor"))
                .UseCollectionEditor();
        }
    }
}
