/*
 * Gives the property grid the same editor for both axes of a swift plot diagram. Each provider
 * looks up a theme resource by one identical key when its BuildMetadata runs.
 */
namespace DevExpress.Xpf.Reports.UserDesigner.Native.Metadata {
	using DevExpress.Mvvm.DataAnnotations;
	using DevExpress.XtraCharts;
	using DevExpress.Xpf.Reports.UserDesigner.Metadata;
	using DevExpress.Xpf.Reports.UserDesigner.Native;
	using DevExpress.Xpf.Reports.UserDesigner.Themes;

	/// <summary>
	/// The key string appears in both providers. If only one of them is changed, the two axes get
	/// different editors.
	/// </summary>
	public class SwiftPlotDiagramAxisXMetadata : IMetadataProvider<SwiftPlotDiagramAxisX> {
		public void BuildMetadata(MetadataBuilder<SwiftPlotDiagramAxisX> builder) {
			builder.PropertyGridEditor(new PropertyGridEditorThemeKeyExtension("DevExpress_Xpf_Reports_UserDesigner_PropertyGrid_PropertyDefinitions_UseTypeConverterToStringConversion_PropertyGridEditor"));
		}
	}
    public class SwiftPlotDiagramAxisYMetadata : IMetadataProvider<SwiftPlotDiagramAxisY> {
        public void BuildMetadata(MetadataBuilder<SwiftPlotDiagramAxisY> builder) {
            builder.PropertyGridEditor(new PropertyGridEditorThemeKeyExtension("DevExpress_Xpf_Reports_UserDesigner_PropertyGrid_PropertyDefinitions_UseTypeConverterToStringConversion_PropertyGridEditor"));
        }
    }
    
}
