/*
 * A templated control that shows one relation: a caption, its join conditions and a validity flag,
 * all exposed as dependency properties so the theme template can bind to them.
 */
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using DevExpress.Xpf.DataAccess.Native.Editors;
using DevExpress.Mvvm.UI.Native;

namespace DevExpress.Xpf.Reports.UserDesigner.Editors.Native {
    public class RelationControl : Control {
        public static readonly DependencyProperty CaptionProperty;
        public static readonly DependencyProperty ConditionsProperty;
        public static readonly DependencyProperty IsValidProperty;

        /// <summary>
        /// Registers the three properties with defaults of null, null and false. It also overrides
        /// the default style key, so the look comes from a theme style keyed to this control type.
        /// </summary>
        static RelationControl() {
            DependencyPropertyRegistrator<RelationControl>.New()
                .Register(d => d.Caption, out CaptionProperty, null)
                .Register(d => d.Conditions, out ConditionsProperty, null)
                .Register(d => d.IsValid, out IsValidProperty, false)
                .OverrideDefaultStyleKey();
        }

        public string Caption {
            get { return (string)GetValue(CaptionProperty); }
            set { SetValue(CaptionProperty, value); }
        }

        /// <summary>
        /// Typed as `ObservableCollection`, so the template sees conditions being added, removed or
        /// moved after binding.
        /// </summary>
        public ObservableCollection<JoinEditorItem> Conditions {
            get { return (ObservableCollection<JoinEditorItem>)GetValue(ConditionsProperty); }
            set { SetValue(ConditionsProperty, value); }
        }

        public bool IsValid {
            get { return (bool)GetValue(IsValidProperty); }
            set { SetValue(IsValidProperty, value); }
        }
    }
}
