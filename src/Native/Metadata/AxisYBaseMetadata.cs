/*
 * Gives AxisYBase its own whole-type property-grid editor through an AxisY-named theme key, unlike
 * AxisY, which uses the shared type-converter key.
 */
using DevExpress.Mvvm.DataAnnotations;
using DevExpress.Xpf.Reports.UserDesigner.Themes;
using DevExpress.XtraCharts;

namespace DevExpress.Xpf.Reports.UserDesigner.Native.Metadata {
    public class AxisYBaseMetadata : IMetadataProvider<AxisYBase>  {
        public void BuildMetadata(MetadataBuilder<AxisYBase> builder) {
            builder.PropertyGridEditor(new PropertyGridEditorThemeKeyExtension("DevExpress_Xpf_Reports_UserDesigner_PropertyGrid_PropertyDefinitions_AxisY_PropertyGridEditor"));
        }
    }
}
