/*
 * Provides a report designer collection editor with extended selection whose added items are new
 * Recipient objects, and registers its default style key.
 */
using DevExpress.Diagram.Core.Native;
using DevExpress.Mvvm.UI.Native;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;
using DevExpress.XtraPrinting;

namespace DevExpress.Xpf.Reports.UserDesigner.Editors{
	public class RecipientCollectionUITypeEditor : ReportDesignerExtendedSelectionCollectionEditor {
		static RecipientCollectionUITypeEditor() {
			DependencyPropertyRegistrator<RecipientCollectionUITypeEditor>.New()
				.OverrideDefaultStyleKey();
		}

		public override object CreateItem() {
			return new Recipient();
		}
	}
}
