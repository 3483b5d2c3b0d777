/*
 * Sets the whole-type property-grid editor for AxisY to the shared type-converter-conversion theme
 * key, the one AxisX uses, not the key AxisYBase uses.
 */
using DevExpress.Mvvm.DataAnnotations;
using DevExpress.Xpf.Reports.UserDesigner.Themes;
using DevExpress.XtraCharts;

namespace DevExpress.Xpf.Reports.UserDesigner.Native.Metadata {
    public class AxisYMetadata : IMetadataProvider<AxisY>  {
        public void BuildMetadata(MetadataBuilder<AxisY> builder) {
            builder.PropertyGridEditor(new PropertyGridEditorThemeKeyExtension("DevExpress_Xpf_Reports_UserDesigner_PropertyGrid_PropertyDefinitions_UseTypeConverterToStringConversion_PropertyGridEditor"));
        }
    }
}
