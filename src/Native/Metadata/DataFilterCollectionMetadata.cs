/*
 * Registers the charting library's DataFilterCollection for collection editing in the property
 * grid and binds it to the themed editor whose key names that collection.
 */
using DevExpress.Mvvm.DataAnnotations;
using DevExpress.Xpf.Diagram.Native;
using DevExpress.Xpf.Reports.UserDesigner.Themes;
using DevExpress.XtraCharts;

namespace DevExpress.Xpf.Reports.UserDesigner.Native.Metadata {
    public class DataFilterCollectionMetadata : IMetadataProvider<DataFilterCollection> {
        public void BuildMetadata(MetadataBuilder<DataFilterCollection> builder) {
            builder.UseCollectionEditor();
            builder.PropertyGridEditor(new PropertyGridEditorThemeKeyExtension("DevExpress_Xpf_Reports_UserDesigner_PropertyGrid_PropertyDefinitions_DataFilterCollection_PropertyGridEditor"));
        }
    }
}
