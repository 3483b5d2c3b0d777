/*
 * Shows an error message box when writing a BaseEdit's EditValue back to its binding source
 * throws, instead of leaving the editor in a validation-error state. When the behavior is
 * attached, it waits until the editor is initialized. It then hooks an exception filter onto the
 * Binding behind EditValue and pushes the current value once. Each later failing write goes
 * through the nested filter to OnUpdateSourceException. That method reports the message through
 * DesignerUI and reloads the editor from the source.
 */
using System;
using System.Windows;
using DevExpress.Mvvm;
using DevExpress.Mvvm.UI;
using DevExpress.Mvvm.UI.Native;
using DevExpress.Xpf.Editors;
using ExpressionHelper = DevExpress.Mvvm.Native.ExpressionHelper;
using Binding = System.Windows.Data.Binding;
using UpdateSourceExceptionFilterCallback = System.Windows.Data.UpdateSourceExceptionFilterCallback;
using BindingExpression = System.Windows.Data.BindingExpression;
using DevExpress.Xpf.Reports.UserDesigner.Localization;
using DevExpress.XtraReports.Localization;

namespace DevExpress.Xpf.Reports.UserDesigner.Native {
	public class EditValueErrorMessageBehavior : DevExpress.Mvvm.UI.Interactivity.Behavior<DevExpress.Xpf.Editors.BaseEdit> {
		/// <summary>
		/// Registered in the static constructor with a null default; while it stays null, failures
		/// are still swallowed and the editor is reset, but no message is shown.
		/// </summary>
		public static readonly DependencyProperty DesignerUIProperty;
		static EditValueErrorMessageBehavior() {
			DependencyPropertyRegistrator<EditValueErrorMessageBehavior>.New()
				.Register(d => d.DesignerUI, out DesignerUIProperty, default(IReportDesignerUI));
		}
		public IReportDesignerUI DesignerUI {
			get { return (IReportDesignerUI)GetValue(DesignerUIProperty); }
			set { SetValue(DesignerUIProperty, value); }
		}
		protected override void OnAttached() {
			base.OnAttached();
			// The binding expression for EditValue is looked up in SetExceptionFilter, so this
			// waits for Initialized if the editor is not yet initialized.
			if(AssociatedObject.IsInitialized)
				SetExceptionFilter(AssociatedObject);
			else
				AssociatedObject.Initialized += AssociatedObject_Initialized;
		}
		void AssociatedObject_Initialized(object sender, EventArgs e) {
			SetExceptionFilter((BaseEdit)sender);
		}
		protected override void OnDetaching() {
			// Only the Initialized subscription is removed here; the filter added to the binding
			// is not touched.
			AssociatedObject.Initialized -= AssociatedObject_Initialized;
			base.OnDetaching();
		}
		void SetExceptionFilter(BaseEdit editor) {
			var bindingExpression = editor.GetBindingExpression(BaseEdit.EditValueProperty);
			// The filter is attached to the shared Binding object, so it applies to every
			// expression created from that Binding.
			new UpdateSourceExceptionFilter(this).Attach(bindingExpression.ParentBinding);
			// Pushing the current value right away runs it through the new filter, so an invalid
			// initial value is reported at once.
			bindingExpression.UpdateSource();
		}
		object OnUpdateSourceException(object bindExpression, Exception exception) {
			// Restoring the target makes the editor show the source's value again rather than the
			// rejected input. Returning null tells WPF to record no validation error for the
			// exception.
			if(DesignerUI != null)
				DesignerUI.DoWithMessageBoxService(dialog => dialog.ShowMessage(exception.Message, ReportStringId.Msg_ErrorCaption.GetString(), MessageButton.OK, MessageIcon.Error));
			((BindingExpression)bindExpression).UpdateTarget();
			return null;
		}
		class UpdateSourceExceptionFilter {
			/// <summary>
			/// Holds the behavior through a WeakReference, so the binding's handler does not keep
			/// the behavior reachable.
			/// </summary>
			readonly WeakReference wrBehavior;
			public UpdateSourceExceptionFilter(EditValueErrorMessageBehavior behavior) {
				this.wrBehavior = new System.WeakReference(behavior);
			}
			public void Attach(Binding binding) {
				binding.UpdateSourceExceptionFilter += new UpdateSourceExceptionFilterCallback(OnException);
			}
			void Detach(Binding binding) {
				// A newly created delegate with the same target and method compares equal, so this
				// removes the handler added in Attach.
				binding.UpdateSourceExceptionFilter -= new UpdateSourceExceptionFilterCallback(OnException);
			}
			object OnException(object bindExpression, Exception exception) {
				var behavior = (EditValueErrorMessageBehavior)wrBehavior.Target;
				if(behavior != null) return behavior.OnUpdateSourceException(bindExpression, exception);
				// Once the behavior has been collected, the filter removes itself from the
				// binding. It then returns the exception, so WPF handles it as it would by
				// default.
				var expression = bindExpression as BindingExpression;
				if(expression != null && expression.ParentBinding != null)
					Detach(expression.ParentBinding);
				return exception;
			}
		}
	}
}
