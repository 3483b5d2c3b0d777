/*
 * Drop-down style for the tree picker, overriding base-class hooks so the popup takes focus and
 * shows a resize grip without footer buttons.
 */
using System.Windows;

namespace DevExpress.Xpf.Reports.UserDesigner.Editors {
	public class PopupTreeListEditStyleSettings : DevExpress.Xpf.Editors.PopupBaseEditStyleSettings {
		public PopupTreeListEditStyleSettings() { }
		protected override bool ShouldFocusPopup { get { return true; } }
		public override DevExpress.Xpf.Editors.PopupFooterButtons GetPopupFooterButtons(DevExpress.Xpf.Editors.PopupBaseEdit editor) {
			return DevExpress.Xpf.Editors.PopupFooterButtons.None;
		}
		protected override bool GetShowSizeGrip(DevExpress.Xpf.Editors.PopupBaseEdit editor) {
			return true;
		}
		/// <summary>
		/// Blocking typed text means a value can change only by picking a tree item.
		/// </summary>
		public override bool GetIsTextEditable(DevExpress.Xpf.Editors.ButtonEdit editor) {
			return false;
		}
	}
}
