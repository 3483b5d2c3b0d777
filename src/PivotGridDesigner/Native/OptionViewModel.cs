/*
 * Wraps one boolean option and its read-only description for binding, and reports each change of
 * the value to a callback given by the creator. Instances are made through Create, which goes
 * through ViewModelSource so the generated POCO proxy can override the virtual Value and call
 * OnValueChanged after it is set.
 */
using System;
using System.ComponentModel.DataAnnotations;
using DevExpress.Mvvm.DataAnnotations;
using DevExpress.Mvvm.POCO;
using DevExpress.Mvvm.UI;

namespace DevExpress.Xpf.Reports.UserDesigner.PivotGridDesigner.Native {
    [POCOViewModel]
    public class OptionViewModel {
        readonly Action<bool> valueChangedCallback;
        readonly string description;
        public static OptionViewModel Create(Action<bool> valueChangedCallback, string description,
            bool originalValue) {
            return ViewModelSource.Create(() => new OptionViewModel(valueChangedCallback, description, originalValue));
        }
        protected OptionViewModel(Action<bool> valueChangedCallback, string description, bool originalValue) {
            this.valueChangedCallback = valueChangedCallback;
            this.description = description;
            Value = originalValue;
        }
        public string Description {
            get { return description; }
        }
        public virtual bool Value { get; set; }
        /// <summary>
        /// Found by the POCO naming convention for Value and passes the new value on to the
        /// callback.
        /// </summary>
        protected void OnValueChanged() {
            valueChangedCallback(Value);
        }
    }
}
