/*
 * Registers property grid editors for the chart script set in the report designer. BuildMetadata
 * receives a builder typed to XRChartScripts. It first assigns an editor to the type as a whole,
 * then assigns one shared script editor to each of eleven script properties. Each editor is picked
 * by a theme resource key string rather than by a direct type reference.
 */
using DevExpress.Mvvm.DataAnnotations;
using DevExpress.Xpf.Reports.UserDesigner;
using DevExpress.Xpf.Reports.UserDesigner.Themes;
using DevExpress.XtraReports.UI;
namespace DevExpress.Xpf.Reports.UserDesigner.Native.Metadata {
    /// <summary>
    /// The generic argument ties this provider to XRChartScripts, so the builder's lambdas can only
    /// name members of that type, and a renamed property fails at compile time.
    /// </summary>
    public class XRChartScriptsMetadata : IMetadataProvider<XRChartScripts> {
        public void BuildMetadata(MetadataBuilder<XRChartScripts> builder) {
            // This applies to the XRChartScripts value itself, not to its members. The key must
            // match the theme resource name exactly, because a string key gets no compile-time
            // check.
            builder.PropertyGridEditor(new PropertyGridEditorThemeKeyExtension("DevExpress_Xpf_Reports_UserDesigner_PropertyGrid_PropertyDefinitions_UseTypeConverterToStringConversion_PropertyGridEditor"));
            // Every script property below reuses the same Scripts key, so changing that resource
            // changes all eleven editors at once. A script property left off this list gets no
            // editor from this provider.
            builder.Property(x => x.OnCustomDrawSeries).PropertyGridEditor(new PropertyGridEditorThemeKeyExtension("DevExpress_Xpf_Reports_UserDesigner_PropertyGrid_PropertyDefinitions_Scripts_PropertyGridEditor"));
            builder.Property(x => x.OnCustomDrawSeriesPoint).PropertyGridEditor(new PropertyGridEditorThemeKeyExtension("DevExpress_Xpf_Reports_UserDesigner_PropertyGrid_PropertyDefinitions_Scripts_PropertyGridEditor"));
            builder.Property(x => x.OnCustomDrawCrosshair).PropertyGridEditor(new PropertyGridEditorThemeKeyExtension("DevExpress_Xpf_Reports_UserDesigner_PropertyGrid_PropertyDefinitions_Scripts_PropertyGridEditor"));
            builder.Property(x => x.OnCustomDrawAxisLabel).PropertyGridEditor(new PropertyGridEditorThemeKeyExtension("DevExpress_Xpf_Reports_UserDesigner_PropertyGrid_PropertyDefinitions_Scripts_PropertyGridEditor"));
            builder.Property(x => x.OnCustomPaint).PropertyGridEditor(new PropertyGridEditorThemeKeyExtension("DevExpress_Xpf_Reports_UserDesigner_PropertyGrid_PropertyDefinitions_Scripts_PropertyGridEditor"));
            builder.Property(x => x.OnBoundDataChanged).PropertyGridEditor(new PropertyGridEditorThemeKeyExtension("DevExpress_Xpf_Reports_UserDesigner_PropertyGrid_PropertyDefinitions_Scripts_PropertyGridEditor"));
            builder.Property(x => x.OnPieSeriesPointExploded).PropertyGridEditor(new PropertyGridEditorThemeKeyExtension("DevExpress_Xpf_Reports_UserDesigner_PropertyGrid_PropertyDefinitions_Scripts_PropertyGridEditor"));
            builder.Property(x => x.OnAxisScaleChanged).PropertyGridEditor(new PropertyGridEditorThemeKeyExtension("DevExpress_Xpf_Reports_UserDesigner_PropertyGrid_PropertyDefinitions_Scripts_PropertyGridEditor"));
            builder.Property(x => x.OnAxisVisualRangeChanged).PropertyGridEditor(new PropertyGridEditorThemeKeyExtension("DevExpress_Xpf_Reports_UserDesigner_PropertyGrid_PropertyDefinitions_Scripts_PropertyGridEditor"));
            builder.Property(x => x.OnAxisWholeRangeChanged).PropertyGridEditor(new PropertyGridEditorThemeKeyExtension("DevExpress_Xpf_Reports_UserDesigner_PropertyGrid_PropertyDefinitions_Scripts_PropertyGridEditor"));
            builder.Property(x => x.OnSmallChartTextShowing).PropertyGridEditor(new PropertyGridEditorThemeKeyExtension("DevExpress_Xpf_Reports_UserDesigner_PropertyGrid_PropertyDefinitions_Scripts_PropertyGridEditor"));
        }
    }
}
