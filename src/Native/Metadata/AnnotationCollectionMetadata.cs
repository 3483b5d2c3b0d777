/*
 * Makes an annotation collection appear in the property grid through a themed editor found by
 * resource key and edited with the collection editor.
 */
using DevExpress.Mvvm.DataAnnotations;
using DevExpress.XtraCharts;
using DevExpress.Xpf.Diagram.Native;
using DevExpress.Xpf.Reports.UserDesigner.Themes;

namespace DevExpress.Xpf.Reports.UserDesigner.Native.Metadata {
    public class AnnotationCollectionMetadata : IMetadataProvider<AnnotationCollection> {
        public void BuildMetadata(MetadataBuilder<AnnotationCollection> builder) {
            builder
                .PropertyGridEditor(new PropertyGridEditorThemeKeyExtension("DevExpress_Xpf_Reports_UserDesigner_PropertyGrid_PropertyDefinitions_AnnotationCollection_PropertyGridEditor"))
                .UseCollectionEditor();
        }
    }
}
