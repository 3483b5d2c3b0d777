/*
 * Configures ParameterBindingCollection for the property grid. It first calls UseCollectionEditor
 * on the builder, then attaches a collection-specific themed editor key to the type as a whole.
 */
using DevExpress.Mvvm;
using DevExpress.Mvvm.DataAnnotations;
using DevExpress.Utils;
using DevExpress.Utils.Design;
using DevExpress.Utils.Design.CodedUISupport;
using DevExpress.XtraReports.UI;
using System.Linq.Expressions;
using DevExpress.Xpf.PropertyGrid;
using DevExpress.Xpf.PropertyGrid.Internal;
using DevExpress.Xpf.Diagram.Native;
using DevExpress.Xpf.Reports.UserDesigner.Themes;
using DevExpress.Xpf.Reports.UserDesigner.Native.Metadata;

namespace DevExpress.Xpf.Reports.UserDesigner.Native.Metadata {
    public class ParameterBindingCollectionMetadata : IMetadataProvider<ParameterBindingCollection> {
        public void BuildMetadata(MetadataBuilder<ParameterBindingCollection> builder) {
			// UseCollectionEditor is called before the editor key is set, so both settings are
			// recorded on the same builder for this type.
			builder.UseCollectionEditor();
            // The key is specific to ParameterBindingCollection and is not shared with the other
            // collection providers.
            builder.PropertyGridEditor(new PropertyGridEditorThemeKeyExtension("DevExpress_Xpf_Reports_UserDesigner_PropertyGrid_PropertyDefinitions_ParameterBindingCollection_PropertyGridEditor"));
        }
    }
}
