/*
 * Gives the Lines property of XRLabel the themed editor under the StringCollection key.
 */
#pragma warning disable 1591

namespace DevExpress.Xpf.Reports.UserDesigner.Native.Metadata {
	using System.Linq.Expressions;
	using DevExpress.XtraCharts;
	using DevExpress.XtraReports.UI;
	using DevExpress.Mvvm.DataAnnotations;
	using DevExpress.Utils;
	using DevExpress.Xpf.Diagram;
	using DevExpress.Xpf.Diagram.Native;
	using DevExpress.Xpf.Data.Native;
	using DevExpress.XtraPrinting;
	using DevExpress.Xpf.Reports.UserDesigner.ChartDesigner.Native;
	using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;
	using DevExpress.Xpf.Reports.UserDesigner.Native;

	public class XRLabelMetadata : IMetadataProvider<DevExpress.XtraReports.UI.XRLabel> {
		public void BuildMetadata(MetadataBuilder<DevExpress.XtraReports.UI.XRLabel> builder) {
			// XRLabel and the editor extension are both written with full namespaces. This file
			// has no using directive for the Themes namespace that holds
			// PropertyGridEditorThemeKeyExtension.
			builder.Property(x => x.Lines)
				.PropertyGridEditor(new DevExpress.Xpf.Reports.UserDesigner.Themes.PropertyGridEditorThemeKeyExtension("DevExpress_Xpf_Reports_UserDesigner_PropertyGrid_PropertyDefinitions_StringCollection_PropertyGridEditor"));
		}
	}
}
