/*
 * Offers text alignment choices as a WPF control and writes the picked value to EditValue, which
 * binds two-way by default. Subclasses name the alignments to hide by overriding
 * GetHiddenTextAlignments. The constructor copies that list into the read-only
 * HiddenTextAlignments set. Choosing an alignment through SetTextAlignmentCommand stores the value
 * and then closes whichever popup hosts the control.
 */
namespace DevExpress.Xpf.Reports.UserDesigner.Editors {
    using System.Collections.Generic;
    using DevExpress.Mvvm;
    using DevExpress.Mvvm.Native;
    using DevExpress.Mvvm.UI;
    using DevExpress.Mvvm.UI.Native;
    using DevExpress.Xpf.Bars;
    using DevExpress.Xpf.Core;
    using DevExpress.Xpf.Core.Native;
    using DevExpress.Xpf.Editors;
    using DevExpress.XtraPrinting;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using DevExpress.Xpf.Ribbon;
    using TextAlignment = DevExpress.XtraPrinting.TextAlignment;
    public class TextAlignmentUITypeEditor : System.Windows.Controls.Control {
        readonly ICommand<TextAlignment> setTextAlignmentCommand;

        static TextAlignmentUITypeEditor() {
            var dPRegistrator = DependencyPropertyRegistrator<TextAlignmentUITypeEditor>.New();
            var dependencyPropertyRegistrator = dPRegistrator
                .Register(d => d.EditValue, out EditValueProperty, default(TextAlignment),
                    FrameworkPropertyMetadataOptions.BindsTwoWayByDefault);
            var dependencyPropertyRegistrator1 = dependencyPropertyRegistrator
                .RegisterReadOnly(d => d.HiddenTextAlignments, out HiddenTextAlignmentsPropertyKey, out HiddenTextAlignmentsProperty, default(IEnumerable<TextAlignment>));
            dependencyPropertyRegistrator1
                .OverrideDefaultStyleKey();
        }

        /// <summary>
        /// HiddenTextAlignments must hold a HashSet before FillHiddenTextAlignments runs, because
        /// that method casts it to ICollection and adds to it; the set also drops duplicate
        /// entries. GetHiddenTextAlignments is virtual and is called here, so an override runs
        /// before the derived constructor body and must not depend on state that body sets.
        /// </summary>
        public TextAlignmentUITypeEditor() {
            HiddenTextAlignments = new HashSet<TextAlignment>();
            // The command calls SetTextAlignment with the alignment passed as its parameter.
            setTextAlignmentCommand = DevExpress.Mvvm.Native.DelegateCommandFactory.Create<XtraPrinting.TextAlignment>(SetTextAlignment);
            FillHiddenTextAlignments(GetHiddenTextAlignments());
        }

        readonly static DependencyPropertyKey HiddenTextAlignmentsPropertyKey;

        public TextAlignment EditValue {
            get { return (TextAlignment)GetValue(EditValueProperty); }
            set { SetValue(EditValueProperty, value); }
        }
        public static readonly DependencyProperty EditValueProperty;

        public IEnumerable<TextAlignment> HiddenTextAlignments {
            get { return (IEnumerable<TextAlignment>)GetValue(HiddenTextAlignmentsProperty); }
            private set { SetValue(HiddenTextAlignmentsPropertyKey, value); }
        }
        public static readonly DependencyProperty HiddenTextAlignmentsProperty;

        public ICommand<TextAlignment> SetTextAlignmentCommand { get { return setTextAlignmentCommand; } }

        /// <summary>
        /// The base editor hides nothing, and an empty array leaves HiddenTextAlignments empty.
        /// </summary>
        protected virtual TextAlignment[] GetHiddenTextAlignments() {
            return new TextAlignment[0];
        }

        void FillHiddenTextAlignments(IEnumerable<TextAlignment> textAlignments) {
            foreach (TextAlignment textAlignment in textAlignments) {
                ((ICollection<TextAlignment>)HiddenTextAlignments).Add(textAlignment);
            }
        }

        private void SetTextAlignment(TextAlignment textAlignment) {
            // SetCurrentValue changes the value without replacing a binding set on EditValue, so
            // the two-way binding still carries the choice to its source.
            SetCurrentValue(EditValueProperty, textAlignment);
            FindOwnedPopupAndClose();
        }

        void FindOwnedPopupAndClose() {
            // First looks for an ancestor whose owning editor is a popup editor; if one is found,
            // focus moves to that editor before its popup is closed.
            PopupBaseEdit popupBaseEdit = LayoutHelper.FindLayoutOrVisualParentObject(this, x => BaseEdit.GetOwnerEdit(x) is PopupBaseEdit, false, null)
                               .With(x => BaseEdit.GetOwnerEdit(x) as PopupBaseEdit);
            if (popupBaseEdit != null) {
                popupBaseEdit.Focus();
                popupBaseEdit.ClosePopup();
                return;
            }
            // Otherwise walks up through layout or visual parents and closes the first Popup
            // found; if there is none, nothing is closed.
            for(DependencyObject owner = this; owner != null; owner = LayoutHelper.GetParent(owner, true)) {
                Popup popup = owner as Popup;
                if(popup != null) {
                    // Bar popups are closed through the menu manager so that the popup's branch is
                    // closed, not only this one popup.
                    if(popup is BarPopupBase) {
                        PopupMenuManager.ClosePopupBranch((BarPopupBase)popup);
                    } else {
                        popup.IsOpen = false;
                    }
                    return;
                }
            }
        }
    }
}
