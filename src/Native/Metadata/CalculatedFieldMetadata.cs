/*
 * Leaves the CalculatedField type itself without a type-level editor and gives only its Expression
 * property a dedicated themed property grid editor, selected by resource key.
 */
using DevExpress.Mvvm.DataAnnotations;
using DevExpress.Xpf.Reports.UserDesigner.Themes;
using DevExpress.XtraReports.UI;

namespace DevExpress.Xpf.Reports.UserDesigner.Native.Metadata {
    public class CalculatedFieldMetadata : IMetadataProvider<CalculatedField> {
        public void BuildMetadata(MetadataBuilder<CalculatedField> builder) {
            builder.Property(x => x.Expression).PropertyGridEditor(new PropertyGridEditorThemeKeyExtension("DevExpress_Xpf_Reports_UserDesigner_PropertyGrid_PropertyDefinitions_CalculatedFieldExpression_PropertyGridEditor"));
        }
    }
}
