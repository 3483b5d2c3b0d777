/*
 * Configures how the report designer's property grid edits HtmlExportOptionsBase. Two of its
 * properties each get an editor looked up through a theme resource key. The type as a whole gets
 * no editor setting here.
 */
using DevExpress.Mvvm;
using DevExpress.Mvvm.DataAnnotations;
using DevExpress.Utils;
using DevExpress.Utils.Design;
using DevExpress.Utils.Design.CodedUISupport;
using System.Linq.Expressions;
using DevExpress.XtraPrinting;
using DevExpress.Xpf.PropertyGrid;
using DevExpress.Xpf.PropertyGrid.Internal;
using DevExpress.Xpf.Reports.UserDesigner.Themes;
using DevExpress.Xpf.Reports.UserDesigner.Native.Metadata;

namespace DevExpress.Xpf.Reports.UserDesigner.Native.Metadata {
    public class HtmlExportOptionsBaseMetadata : IMetadataProvider<HtmlExportOptionsBase> {
        public void BuildMetadata(MetadataBuilder<HtmlExportOptionsBase> builder) {
            // Applies only to PageBorderWidth. The image export options provider uses the same key
            // string, so changing that theme resource changes both grids.
            builder.Property(x => x.PageBorderWidth)
                .PropertyGridEditor(new PropertyGridEditorThemeKeyExtension("DevExpress_Xpf_Reports_UserDesigner_PropertyGrid_PropertyDefinitions_PageBorderWidth_PropertyGridEditor"));
            // CharacterSet has its own dedicated key, separate from the PageBorderWidth one.
            builder.Property(x => x.CharacterSet)
                .PropertyGridEditor(new PropertyGridEditorThemeKeyExtension("DevExpress_Xpf_Reports_UserDesigner_PropertyGrid_PropertyDefinitions_CharacterSet_PropertyGridEditor"));
        }
    }
}
