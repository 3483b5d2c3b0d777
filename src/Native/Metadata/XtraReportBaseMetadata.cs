/*
 * Sets property-grid editors for the data-binding properties of XtraReportBase: data source, data
 * member, filter string and data adapter. Each property is mapped to its own themed editor key.
 */
using DevExpress.Mvvm.DataAnnotations;
using DevExpress.Xpf.Reports.UserDesigner.Themes;
using DevExpress.XtraReports.UI;

namespace DevExpress.Xpf.Reports.UserDesigner.Native.Metadata {
    public class XtraReportBaseMetadata : IMetadataProvider<XtraReportBase> {
        public void BuildMetadata(MetadataBuilder<XtraReportBase> builder) {
            builder.Property(x => x.DataSource).PropertyGridEditor(new PropertyGridEditorThemeKeyExtension("DevExpress_Xpf_Reports_UserDesigner_PropertyGrid_PropertyDefinitions_DataSource_PropertyGridEditor"));
            builder.Property(x => x.DataMember).PropertyGridEditor(new PropertyGridEditorThemeKeyExtension("DevExpress_Xpf_Reports_UserDesigner_PropertyGrid_PropertyDefinitions_DataMember_PropertyGridEditor"));
            // FilterString uses a report-specific filter editor key rather than a generic string
            // editor.
            builder.Property(x => x.FilterString).PropertyGridEditor(new PropertyGridEditorThemeKeyExtension("DevExpress_Xpf_Reports_UserDesigner_PropertyGrid_PropertyDefinitions_ReportFilterString_PropertyGridEditor"));
            // DataAdapter gets no dedicated editor and reuses the type-converter-to-string
            // template that is also applied to whole objects elsewhere.
            builder.Property(x => x.DataAdapter).PropertyGridEditor(new PropertyGridEditorThemeKeyExtension("DevExpress_Xpf_Reports_UserDesigner_PropertyGrid_PropertyDefinitions_UseTypeConverterToStringConversion_PropertyGridEditor"));
        }
    }
}
