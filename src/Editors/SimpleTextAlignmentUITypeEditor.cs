/*
 * Alignment editor that hides the three justify alignments, one for each vertical position, and
 * keeps every other choice of the base editor.
 */
namespace DevExpress.Xpf.Reports.UserDesigner.Editors {
    using DevExpress.XtraPrinting;

    public class SimpleTextAlignmentUITypeEditor : TextAlignmentUITypeEditor {
        protected override TextAlignment[] GetHiddenTextAlignments() {
            return new[] {
                TextAlignment.TopJustify,
                TextAlignment.MiddleJustify,
                TextAlignment.BottomJustify
            };
        }
    }
}
