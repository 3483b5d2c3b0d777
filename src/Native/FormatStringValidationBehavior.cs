/*
 * Attached to an editor, validates its value as a format string on each Validate event. An
 * ArgumentNullException or FormatException from the check marks the value invalid, with the
 * exception's message as the error.
 */
namespace DevExpress.Xpf.Reports.UserDesigner.Native {
	using DevExpress.Mvvm.UI.Interactivity;
	using DevExpress.Xpf.Editors;
	using DevExpress.Xpf.Editors.Validation;
	using DevExpress.XtraPrinting.Native;
	using System;
	using System.Windows;

	public class FormatStringValidationBehavior : Behavior<BaseEdit> {
		public bool AllowNull { get { return (bool)GetValue(AllowNullProperty); } set { SetValue(AllowNullProperty, value); } }
		public static readonly DependencyProperty AllowNullProperty = DependencyProperty.Register("AllowNull", typeof(bool), typeof(FormatStringValidationBehavior), new PropertyMetadata(false));

		protected override void OnAttached() {
			base.OnAttached();
			// Subscribed on attach and removed on detach, so a detached behavior no longer
			// validates.
			AssociatedObject.Validate += OnValidate;
		}

		protected override void OnDetaching() {
			AssociatedObject.Validate -= OnValidate;
			base.OnDetaching();
		}
		internal void OnValidate(object sender, ValidationEventArgs e) {
			// With AllowNull set, null passes. A value that is not a string becomes null through
			// the as-cast and is checked as null.
			if(e.Value == null && AllowNull) return;
			try {
				StringHelper.ValidateFormatString(e.Value as string);
			}
			catch(ArgumentNullException exception) {
				FailValidation(e, exception);
			}
			catch(FormatException exception) {
				FailValidation(e, exception);
			}
		}
		void FailValidation(ValidationEventArgs e, Exception exception) {
			e.IsValid = false;
			e.ErrorContent = exception.Message;
		}
	}
}
