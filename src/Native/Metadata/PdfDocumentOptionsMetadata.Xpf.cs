/*
 * Gives PdfDocumentOptions a type-level property grid editor through the shared type-converter
 * key. The nested document options then use the same editor template as Margins, Size and similar
 * types.
 */
using DevExpress.Mvvm;
using DevExpress.Mvvm.DataAnnotations;
using DevExpress.Utils;
using DevExpress.Utils.Design;
using DevExpress.Utils.Design.CodedUISupport;
using System.Linq.Expressions;
using Windows = System.Windows;
using DevExpress.XtraPrinting;
using DevExpress.Xpf.PropertyGrid;
using DevExpress.Xpf.PropertyGrid.Internal;
using DevExpress.Xpf.Reports.UserDesigner.Themes;
using DevExpress.Xpf.Reports.UserDesigner.Native.Metadata;

namespace DevExpress.Xpf.Reports.UserDesigner.Native.Metadata {
    public class PdfDocumentOptionsMetadata : IMetadataProvider<PdfDocumentOptions> {
        public void BuildMetadata(MetadataBuilder<PdfDocumentOptions> builder) {
            // No individual PdfDocumentOptions property is configured, only the type as a whole.
            builder.PropertyGridEditor(new PropertyGridEditorThemeKeyExtension("DevExpress_Xpf_Reports_UserDesigner_PropertyGrid_PropertyDefinitions_UseTypeConverterToStringConversion_PropertyGridEditor"));
        }
    }
}
