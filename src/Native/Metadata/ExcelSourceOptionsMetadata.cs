/*
 * Gives the import settings of spreadsheet source options the same type-converter-to-string editor
 * key that the data source uses for its source options, so both nested objects are set up alike in
 * the grid.
 */
using DevExpress.Mvvm.DataAnnotations;
using DevExpress.Xpf.Reports.UserDesigner.Themes;

namespace DevExpress.Xpf.Reports.UserDesigner.Native.Metadata {
    public class ExcelSourceOptionsMetadata : IMetadataProvider<DevExpress.DataAccess.Excel.ExcelSourceOptions> {
        public void BuildMetadata(MetadataBuilder<DevExpress.DataAccess.Excel.ExcelSourceOptions> builder) {
            builder.Property(x => x.ImportSettings).PropertyGridEditor(new PropertyGridEditorThemeKeyExtension("DevExpress_Xpf_Reports_UserDesigner_PropertyGrid_PropertyDefinitions_UseTypeConverterToStringConversion_PropertyGridEditor"));
        }
    }
}
