/*
 * Chooses property grid editors for a spreadsheet data source. The file name gets its own editor
 * key. The source options object gets the editor key named for type-converter-to-string
 * conversion, which other files here also use for nested option objects.
 */
using DevExpress.Mvvm.DataAnnotations;
using DevExpress.Xpf.Reports.UserDesigner.Themes;

namespace DevExpress.Xpf.Reports.UserDesigner.Native.Metadata {
    public class ExcelDataSourceMetadata : IMetadataProvider<DevExpress.DataAccess.Excel.ExcelDataSource> {
        public void BuildMetadata(MetadataBuilder<DevExpress.DataAccess.Excel.ExcelDataSource> builder) {
            // The editor is identified only by this key string, so renaming it changes which
            // editor is looked up.
            builder.Property(x => x.FileName).PropertyGridEditor(new PropertyGridEditorThemeKeyExtension("DevExpress_Xpf_Reports_UserDesigner_PropertyGrid_PropertyDefinitions_ExcelDataSourceFileName_PropertyGridEditor"));
            builder.Property(x => x.SourceOptions).PropertyGridEditor(new PropertyGridEditorThemeKeyExtension("DevExpress_Xpf_Reports_UserDesigner_PropertyGrid_PropertyDefinitions_UseTypeConverterToStringConversion_PropertyGridEditor"));
        }
    }
}
