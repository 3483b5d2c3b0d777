/*
 * Sets up how the property grid shows XRBindingCollection. Like SubreportBaseScripts, it attaches
 * one themed editor to the type itself instead of to a named property.
 */
using DevExpress.Mvvm.DataAnnotations;
using DevExpress.Xpf.Printing;
using DevExpress.Xpf.Reports.UserDesigner.Themes;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram.Native;
using DevExpress.XtraCharts;
using DevExpress.XtraReports.UI;

namespace DevExpress.Xpf.Reports.UserDesigner.Native.Metadata {
	public class XRBindingCollectionMetadata : IMetadataProvider<XRBindingCollection> {
	    public void BuildMetadata(MetadataBuilder<XRBindingCollection> builder) {
			// SubreportBaseScripts and XRChart's DataAdapter share this theme key, so changing
			// that theme resource changes all three.
			builder.PropertyGridEditor(new PropertyGridEditorThemeKeyExtension("DevExpress_Xpf_Reports_UserDesigner_PropertyGrid_PropertyDefinitions_UseTypeConverterToStringConversion_PropertyGridEditor"));
	    }
	}
}
