/*
 * Edits a sequence of strings as a single multi-line text. Each change to EditValue rebuilds
 * AllText by joining the items with Environment.NewLine. SaveCommand splits AllText back into
 * EditValue, and because EditValue binds two-way by default, the split lines reach the bound
 * source.
 */
namespace DevExpress.Xpf.Reports.UserDesigner.Editors {
    using System;
    using System.Collections.Generic;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;

    using DevExpress.Mvvm.Native;
    using DevExpress.Mvvm.UI.Native;

    using System.Linq;

    public class StringCollectionEditor : Control {
        static StringCollectionEditor() {
            DependencyPropertyRegistrator<StringCollectionEditor>.New()
                .Register(d => d.EditValue, out EditValueProperty, default(IEnumerable<string>), d => d.OnEditValueChanged(), FrameworkPropertyMetadataOptions.BindsTwoWayByDefault)
                .Register(d => d.AllText, out AllTextProperty, default(string))
                .OverrideDefaultStyleKey();
        }
        public static readonly DependencyProperty EditValueProperty;
        public static readonly DependencyProperty AllTextProperty;

        readonly ICommand saveCommand;

        public StringCollectionEditor() {
            // No can-execute predicate is given, so saving is always enabled.
            this.saveCommand = DelegateCommandFactory.Create(this.Save);
        }
        
        public ICommand SaveCommand { get { return this.saveCommand; } }

        void OnEditValueChanged() {
            // With yields null for a null EditValue, which leaves AllText null; for example, the
            // items "a" and "b" become "a", a newline, then "b".
            this.SetCurrentValue(AllTextProperty, this.EditValue.With(x => string.Join(Environment.NewLine, x)));
        }

        void Save() {
            // StringSplitOptions.None keeps empty entries, so a trailing newline produces a final
            // empty string. Setting EditValue also fires OnEditValueChanged, which rejoins the
            // saved lines into AllText.
            this.SetCurrentValue(EditValueProperty, this.AllText.With(x => x.Split(new[] {Environment.NewLine}, StringSplitOptions.None)));
        }

        public IEnumerable<string> EditValue { get { return (IEnumerable<string>)this.GetValue(EditValueProperty); } set { this.SetValue(EditValueProperty, value); } }
        public string AllText { get { return (string)this.GetValue(AllTextProperty); } set { this.SetValue(AllTextProperty, value); } }
    }
}
