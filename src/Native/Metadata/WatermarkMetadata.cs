/*
 * Sets up how the property grid shows Watermark. Only its PageRange property gets a themed editor,
 * which is looked up by theme key.
 */
using DevExpress.Mvvm.DataAnnotations;
using DevExpress.Xpf.Printing;
using DevExpress.Xpf.Reports.UserDesigner.Themes;
using DevExpress.XtraPrinting.Drawing;
using DevExpress.XtraReports.UI;

namespace DevExpress.Xpf.Reports.UserDesigner.Native.Metadata {
	public class WatermarkMetadata : IMetadataProvider<Watermark> {
		public void BuildMetadata(MetadataBuilder<Watermark> builder) {
				// The editor is attached to PageRange alone, not to the Watermark type.
				builder.Property(x => x.PageRange).PropertyGridEditor(new PropertyGridEditorThemeKeyExtension("DevExpress_Xpf_Reports_UserDesigner_PropertyGrid_PropertyDefinitions_PageRange_PropertyGridEditor"));
		}
	}
}
