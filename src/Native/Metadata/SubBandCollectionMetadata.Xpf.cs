/*
 * Configures SubBandCollection for the grid. UseCollectionEditor is called on the builder, then a
 * dedicated themed editor key for sub-band collections is assigned to the type as a whole.
 */
using DevExpress.Mvvm;
using DevExpress.Mvvm.DataAnnotations;
using DevExpress.Utils;
using DevExpress.Utils.Design;
using DevExpress.Utils.Design.CodedUISupport;
using System.Linq.Expressions;
using DevExpress.XtraReports.UI;
using DevExpress.Xpf.PropertyGrid;
using DevExpress.Xpf.PropertyGrid.Internal;
using DevExpress.Xpf.Diagram.Native;
using DevExpress.Xpf.Reports.UserDesigner.Themes;
using DevExpress.Xpf.Reports.UserDesigner.Native.Metadata;

namespace DevExpress.Xpf.Reports.UserDesigner.Native.Metadata {
    public class SubBandCollectionMetadata : IMetadataProvider<SubBandCollection> {
        public void BuildMetadata(MetadataBuilder<SubBandCollection> builder) {
			// This is called before the editor key is set, in the same order as the other
			// collection providers.
			builder.UseCollectionEditor();
            // The key names a SubBandCollection resource, distinct from the shared type-converter
            // key used by the SubBand item type itself.
            builder.PropertyGridEditor(new PropertyGridEditorThemeKeyExtension("DevExpress_Xpf_Reports_UserDesigner_PropertyGrid_PropertyDefinitions_SubBandCollection_PropertyGridEditor"));
        }
    }
}
