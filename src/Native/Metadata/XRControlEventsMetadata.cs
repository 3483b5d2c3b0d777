/*
 * Registers the same theme-keyed script editor on each of fifteen event script properties of
 * XRControlEvents. BuildMetadata receives a builder typed to XRControlEvents and makes one
 * Property call per script. Each call chooses its editor by the same theme resource key string.
 * Unlike the chart script metadata, it sets no editor on the type as a whole, so only the listed
 * properties are customized.
 */
using DevExpress.Mvvm.DataAnnotations;
using DevExpress.Xpf.Reports.UserDesigner;
using DevExpress.Xpf.Reports.UserDesigner.Themes;
using DevExpress.XtraReports.UI;
namespace DevExpress.Xpf.Reports.UserDesigner.Native.Metadata {
    /// <summary>
    /// The generic argument binds this provider to XRControlEvents, so the builder's lambdas are
    /// checked against that type when compiled.
    /// </summary>
    public class XRControlEventsMetadata : IMetadataProvider<XRControlEvents> {
        /// <summary>
        /// Each call targets a different property, so no entry overrides another's editor.
        /// </summary>
        public void BuildMetadata(MetadataBuilder<XRControlEvents> builder) {
            // The key string must match the theme resource name exactly, because the compiler does
            // not catch a misspelling. A new event script property needs its own line here to get
            // this editor.
            builder.Property(x => x.OnAfterPrint).PropertyGridEditor(new PropertyGridEditorThemeKeyExtension("DevExpress_Xpf_Reports_UserDesigner_PropertyGrid_PropertyDefinitions_Scripts_PropertyGridEditor"));
            builder.Property(x => x.OnBeforePrint).PropertyGridEditor(new PropertyGridEditorThemeKeyExtension("DevExpress_Xpf_Reports_UserDesigner_PropertyGrid_PropertyDefinitions_Scripts_PropertyGridEditor"));
            builder.Property(x => x.OnDraw).PropertyGridEditor(new PropertyGridEditorThemeKeyExtension("DevExpress_Xpf_Reports_UserDesigner_PropertyGrid_PropertyDefinitions_Scripts_PropertyGridEditor"));
            builder.Property(x => x.OnEvaluateBinding).PropertyGridEditor(new PropertyGridEditorThemeKeyExtension("DevExpress_Xpf_Reports_UserDesigner_PropertyGrid_PropertyDefinitions_Scripts_PropertyGridEditor"));
            builder.Property(x => x.OnHtmlItemCreated).PropertyGridEditor(new PropertyGridEditorThemeKeyExtension("DevExpress_Xpf_Reports_UserDesigner_PropertyGrid_PropertyDefinitions_Scripts_PropertyGridEditor"));
            builder.Property(x => x.OnLocationChanged).PropertyGridEditor(new PropertyGridEditorThemeKeyExtension("DevExpress_Xpf_Reports_UserDesigner_PropertyGrid_PropertyDefinitions_Scripts_PropertyGridEditor"));
            builder.Property(x => x.OnParentChanged).PropertyGridEditor(new PropertyGridEditorThemeKeyExtension("DevExpress_Xpf_Reports_UserDesigner_PropertyGrid_PropertyDefinitions_Scripts_PropertyGridEditor"));
            builder.Property(x => x.OnPreviewClick).PropertyGridEditor(new PropertyGridEditorThemeKeyExtension("DevExpress_Xpf_Reports_UserDesigner_PropertyGrid_PropertyDefinitions_Scripts_PropertyGridEditor"));
            builder.Property(x => x.OnPreviewDoubleClick).PropertyGridEditor(new PropertyGridEditorThemeKeyExtension("DevExpress_Xpf_Reports_UserDesigner_PropertyGrid_PropertyDefinitions_Scripts_PropertyGridEditor"));
            builder.Property(x => x.OnPreviewMouseDown).PropertyGridEditor(new PropertyGridEditorThemeKeyExtension("DevExpress_Xpf_Reports_UserDesigner_PropertyGrid_PropertyDefinitions_Scripts_PropertyGridEditor"));
            builder.Property(x => x.OnPreviewMouseMove).PropertyGridEditor(new PropertyGridEditorThemeKeyExtension("DevExpress_Xpf_Reports_UserDesigner_PropertyGrid_PropertyDefinitions_Scripts_PropertyGridEditor"));
            builder.Property(x => x.OnPreviewMouseUp).PropertyGridEditor(new PropertyGridEditorThemeKeyExtension("DevExpress_Xpf_Reports_UserDesigner_PropertyGrid_PropertyDefinitions_Scripts_PropertyGridEditor"));
            builder.Property(x => x.OnPrintOnPage).PropertyGridEditor(new PropertyGridEditorThemeKeyExtension("DevExpress_Xpf_Reports_UserDesigner_PropertyGrid_PropertyDefinitions_Scripts_PropertyGridEditor"));
            builder.Property(x => x.OnSizeChanged).PropertyGridEditor(new PropertyGridEditorThemeKeyExtension("DevExpress_Xpf_Reports_UserDesigner_PropertyGrid_PropertyDefinitions_Scripts_PropertyGridEditor"));
            // The entries run in alphabetical order by property name, which makes a missing or
            // duplicated event easy to spot when the list changes.
            builder.Property(x => x.OnTextChanged).PropertyGridEditor(new PropertyGridEditorThemeKeyExtension("DevExpress_Xpf_Reports_UserDesigner_PropertyGrid_PropertyDefinitions_Scripts_PropertyGridEditor"));
        }
    }
}
