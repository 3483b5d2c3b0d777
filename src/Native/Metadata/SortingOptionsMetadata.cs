/*
 * Sets how SortingOptions appear in the report designer's property grid. It assigns a themed
 * editor to the whole object, then its own editor to TargetBand, and fixes the display order of
 * the two properties.
 */
using System.Linq.Expressions;
using DevExpress.Mvvm.DataAnnotations;
using DevExpress.XtraReports.UI;
using DevExpress.Xpf.Reports.UserDesigner.Themes;

namespace DevExpress.Xpf.Reports.UserDesigner.Native.Metadata {
	public class SortingOptionsMetadata : IMetadataProvider<SortingOptions> {
		public void BuildMetadata(MetadataBuilder<SortingOptions> builder) {
			builder.PropertyGridEditor(new PropertyGridEditorThemeKeyExtension("DevExpress_Xpf_Reports_UserDesigner_PropertyGrid_PropertyDefinitions_SortingOptions_PropertyGridEditor"));
			// LocatedAt places TargetBand at position 0, ahead of FieldName at position 1.
			builder.Property(x => x.TargetBand)
				.PropertyGridEditor(new PropertyGridEditorThemeKeyExtension("DevExpress_Xpf_Reports_UserDesigner_PropertyGrid_PropertyDefinitions_TargetBand_PropertyGridEditor")).LocatedAt(0);
			builder.Property(x => x.FieldName).LocatedAt(1);
		}
	}
}
