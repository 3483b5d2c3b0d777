/*
 * Sets property grid editors for two numeric properties of PageWatermark, TextTransparency and
 * ImageTransparency. Both are resolved through theme resource keys, and no type-level editor is
 * registered.
 */
using DevExpress.Mvvm;
using DevExpress.Mvvm.DataAnnotations;
using DevExpress.Utils;
using DevExpress.Utils.Design;
using DevExpress.Utils.Design.CodedUISupport;
using System.Linq.Expressions;
using DevExpress.XtraPrinting.Drawing;
using DevExpress.Xpf.PropertyGrid;
using DevExpress.Xpf.PropertyGrid.Internal;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Reports.UserDesigner.Themes;
using DevExpress.Xpf.Reports.UserDesigner.Native.Metadata;

namespace DevExpress.Xpf.Reports.UserDesigner.Native.Metadata {
    public class PageWatermarkMetadata : IMetadataProvider<PageWatermark> {
        public void BuildMetadata(MetadataBuilder<PageWatermark> builder) {
            // TextTransparency gets the editor named by its own key.
            builder.Property(x => x.TextTransparency)
                .PropertyGridEditor(new PropertyGridEditorThemeKeyExtension("DevExpress_Xpf_Reports_UserDesigner_PropertyGrid_PropertyDefinitions_TextTransparency_PropertyGridEditor"));
            // ImageTransparency deliberately points at the TextTransparency key rather than a
            // separate one. The two properties therefore share one editor template, and changing
            // that resource changes both.
            builder.Property(x => x.ImageTransparency)
                .PropertyGridEditor(new PropertyGridEditorThemeKeyExtension("DevExpress_Xpf_Reports_UserDesigner_PropertyGrid_PropertyDefinitions_TextTransparency_PropertyGridEditor"));
        }
    }
}
