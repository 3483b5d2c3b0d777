/*
 * Makes CalculatedFieldCollection editable as a collection in the property grid and assigns it a
 * themed editor key; the same two calls appear for the chart title, data filter, group field and
 * formatting rule collections.
 */
using DevExpress.Mvvm.DataAnnotations;
using DevExpress.Xpf.Diagram.Native;
using DevExpress.Xpf.Reports.UserDesigner.Themes;
using DevExpress.XtraReports.UI;

namespace DevExpress.Xpf.Reports.UserDesigner.Native.Metadata {
    public class CalculatedFieldCollectionMetadata : IMetadataProvider<CalculatedFieldCollection> {
        public void BuildMetadata(MetadataBuilder<CalculatedFieldCollection> builder) {
            builder.UseCollectionEditor();
            builder.PropertyGridEditor(new PropertyGridEditorThemeKeyExtension("DevExpress_Xpf_Reports_UserDesigner_PropertyGrid_PropertyDefinitions_CalculatedFieldCollection_PropertyGridEditor"));
        }
    }
}
