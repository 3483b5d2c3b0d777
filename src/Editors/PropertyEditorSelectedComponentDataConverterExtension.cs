/*
 * A markup extension that exposes a PropertyEditorSelectedComponentDataConverter to XAML; the
 * class adds nothing to its generic base.
 */
using DevExpress.Xpf.Reports.UserDesigner.Native;

namespace DevExpress.Xpf.Reports.UserDesigner.Editors {
    public class PropertyEditorSelectedComponentDataConverterExtension : MarkupExtension<PropertyEditorSelectedComponentDataConverter> {
    }
}
