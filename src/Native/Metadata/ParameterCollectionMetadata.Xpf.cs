/*
 * Prepares ParameterCollection for the designer grid. UseCollectionEditor is applied first, then a
 * themed editor key dedicated to ParameterCollection is assigned at the type level.
 */
using DevExpress.Mvvm;
using DevExpress.Mvvm.DataAnnotations;
using DevExpress.Utils;
using DevExpress.Utils.Design;
using DevExpress.Utils.Design.CodedUISupport;
using DevExpress.XtraReports.Parameters;
using System.Linq.Expressions;
using DevExpress.Xpf.PropertyGrid;
using DevExpress.Xpf.PropertyGrid.Internal;
using DevExpress.Xpf.Diagram.Native;
using DevExpress.Xpf.Reports.UserDesigner.Themes;
using DevExpress.Xpf.Reports.UserDesigner.Native.Metadata;

namespace DevExpress.Xpf.Reports.UserDesigner.Native.Metadata {
    public class ParameterCollectionMetadata : IMetadataProvider<ParameterCollection> {
        public void BuildMetadata(MetadataBuilder<ParameterCollection> builder) {
			// The builder step runs first, ahead of the editor key, in the same order as the other
			// collection providers in this folder.
			builder.UseCollectionEditor();
            // This key is used only for ParameterCollection, unlike the shared type-converter key
            // used by the value types.
            builder.PropertyGridEditor(new PropertyGridEditorThemeKeyExtension("DevExpress_Xpf_Reports_UserDesigner_PropertyGrid_PropertyDefinitions_ParameterCollection_PropertyGridEditor"));
        }
    }
}
