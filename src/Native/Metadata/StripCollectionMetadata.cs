/*
 * Registers designer metadata for chart strip collections, giving the collection type a collection
 * editor and a property grid editor found by theme key.
 */
using DevExpress.Mvvm.DataAnnotations;
using DevExpress.Xpf.Diagram.Native;
using DevExpress.XtraCharts;

namespace DevExpress.Xpf.Reports.UserDesigner.Native.Metadata {
    public class StripCollectionMetadata : IMetadataProvider<StripCollection> {
        public void BuildMetadata(MetadataBuilder<StripCollection> builder) {
            // These calls go to the type builder, so they cover the whole collection rather than
            // one property.
            builder.UseCollectionEditor();
            builder.PropertyGridEditor(new Themes.PropertyGridEditorThemeKeyExtension("DevExpress_Xpf_Reports_UserDesigner_PropertyGrid_PropertyDefinitions_StripCollection_PropertyGridEditor"));
        }
    }
}
