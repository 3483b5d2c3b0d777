/*
 * Gives the Legend property of a chart Strip a themed Legend editor in the property grid. No other
 * Strip property is configured.
 */
using System.Linq.Expressions;
using DevExpress.Mvvm.DataAnnotations;
using DevExpress.XtraCharts;
using DevExpress.Xpf.Reports.UserDesigner.Themes;

namespace DevExpress.Xpf.Reports.UserDesigner.Native.Metadata {
	public class StripMetadata : IMetadataProvider<Strip> {
		public void BuildMetadata(MetadataBuilder<Strip> builder) {
			builder.Property(x => x.Legend).
				PropertyGridEditor(new PropertyGridEditorThemeKeyExtension("DevExpress_Xpf_Reports_UserDesigner_PropertyGrid_PropertyDefinitions_Legend_PropertyGridEditor"));
		}
	}
}
