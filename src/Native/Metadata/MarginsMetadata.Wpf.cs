/*
 * Sets the type-level property grid editor for System.Drawing.Printing.Margins through a theme
 * resource key that many other types in this folder also use.
 */
using DevExpress.Mvvm;
using DevExpress.Mvvm.DataAnnotations;
using DevExpress.Utils;
using DevExpress.Utils.Design;
using DevExpress.Utils.Design.CodedUISupport;
using System.Linq.Expressions;
using System.Drawing.Printing;
using DevExpress.Xpf.PropertyGrid;
using DevExpress.Xpf.PropertyGrid.Internal;
using DevExpress.Xpf.Reports.UserDesigner.Themes;
using DevExpress.Xpf.Reports.UserDesigner.Native.Metadata;

namespace DevExpress.Xpf.Reports.UserDesigner.Native.Metadata {
    public class MarginsMetadata : IMetadataProvider<Margins> {
        public void BuildMetadata(MetadataBuilder<Margins> builder) {
            // The same key is used by the PaddingInfo, PointFloat, Size, SizeF, SubBand and
            // several options providers, so changing its resource alters all of them together.
            builder.PropertyGridEditor(new PropertyGridEditorThemeKeyExtension("DevExpress_Xpf_Reports_UserDesigner_PropertyGrid_PropertyDefinitions_UseTypeConverterToStringConversion_PropertyGridEditor"));
        }
    }
}
