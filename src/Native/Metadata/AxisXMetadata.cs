/*
 * Assigns AxisX a property-grid editor for the whole type, found by theme key; AxisY,
 * ConnectionOptions, EditOptions and two EF types use the same key.
 */
using DevExpress.Mvvm.DataAnnotations;
using DevExpress.Xpf.Reports.UserDesigner.Themes;
using DevExpress.XtraCharts;

namespace DevExpress.Xpf.Reports.UserDesigner.Native.Metadata {
    public class AxisXMetadata : IMetadataProvider<AxisX>  {
        public void BuildMetadata(MetadataBuilder<AxisX> builder) {
            builder.PropertyGridEditor(new PropertyGridEditorThemeKeyExtension("DevExpress_Xpf_Reports_UserDesigner_PropertyGrid_PropertyDefinitions_UseTypeConverterToStringConversion_PropertyGridEditor"));
        }
    }
}
