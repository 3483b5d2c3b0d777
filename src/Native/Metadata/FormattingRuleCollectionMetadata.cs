/*
 * Configures FormattingRuleCollection for collection editing with a themed editor and tags it with
 * PropertyGridKey.HideInChartDesigner, making it the only class in these files that sets a
 * property grid key.
 */
using DevExpress.Mvvm.DataAnnotations;
using DevExpress.Xpf.Diagram.Native;
using DevExpress.Xpf.Reports.UserDesigner.ChartDesigner.Native;
using DevExpress.Xpf.Reports.UserDesigner.Themes;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;
using DevExpress.XtraReports.UI;

namespace DevExpress.Xpf.Reports.UserDesigner.Native.Metadata {
    public class FormattingRuleCollectionMetadata : IMetadataProvider<FormattingRuleCollection> {
        public void BuildMetadata(MetadataBuilder<FormattingRuleCollection> builder) {
            builder.UseCollectionEditor();
            // Among the collection types configured here, only this one carries this key; the
            // chart title, data filter and group field collections do not.
            builder.PropertyGridKey(PropertyGridKey.HideInChartDesigner);
            builder.PropertyGridEditor(new PropertyGridEditorThemeKeyExtension("DevExpress_Xpf_Reports_UserDesigner_PropertyGrid_PropertyDefinitions_FormattingRuleCollection_PropertyGridEditor"));
        }
    }
}
