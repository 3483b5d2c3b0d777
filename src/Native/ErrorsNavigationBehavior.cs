/*
 * Forwards a double-click on a compiler error row in a grid to MoveToErrorCommand, together with
 * the attached code view's text and its selection models. The grid is supplied through
 * ErrorsGridControl, whose change callback moves the double-click handler from the old grid to the
 * new one. On attach, the behavior collects the selection models of the EditingBehavior instances
 * on the same view. Focus returns to the view only when the command actually ran.
 */
using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using DevExpress.Mvvm;
using DevExpress.Mvvm.Native;
using DevExpress.Mvvm.UI;
using DevExpress.Mvvm.UI.Interactivity;
using DevExpress.Mvvm.UI.Native;
using DevExpress.Xpf.CodeView.Editing;
using DevExpress.Xpf.CodeView.Selection;
using DevExpress.Xpf.CodeView.View;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Grid;

namespace DevExpress.Xpf.Reports.UserDesigner.Native {
    public class ErrorsNavigationBehavior : Behavior<ScrollableView> {
        public static readonly DependencyProperty ErrorsGridControlProperty;
        public static readonly DependencyProperty MoveToErrorCommandProperty;
        static ErrorsNavigationBehavior() {
            DependencyPropertyRegistrator<ErrorsNavigationBehavior>.New()
                .Register(x => x.ErrorsGridControl, out ErrorsGridControlProperty, null, (x, e) => x.ErrorsGridControlChanged(e))
                .Register(x => x.MoveToErrorCommand, out MoveToErrorCommandProperty);
        }
        public GridControl ErrorsGridControl {
            get { return (GridControl)GetValue(ErrorsGridControlProperty); }
            set { SetValue(ErrorsGridControlProperty, value); }
        }
        public ICommand MoveToErrorCommand {
            get { return (ICommand)GetValue(MoveToErrorCommandProperty); }
            set { SetValue(MoveToErrorCommandProperty, value); }
        }
        IEnumerable<ISelectionViewModel> selectionModels = EmptyArray<ISelectionViewModel>.Instance;

        protected override void OnAttached() {
            base.OnAttached();
            // This is a deferred query, so it is evaluated again over the view's current behaviors
            // each time it is enumerated.
            selectionModels = Interaction.GetBehaviors(AssociatedObject).OfType<EditingBehavior>().Select(x => x.SelectionModel);
        }
        protected override void OnDetaching() {
            base.OnDetaching();
            // Resetting to an empty sequence means a detached behavior holds no query over the old
            // view.
            selectionModels = EmptyArray<ISelectionViewModel>.Instance;
        }
        /// <summary>
        /// Unsubscribing from the old grid first means a replaced grid no longer triggers
        /// navigation.
        /// </summary>
        void ErrorsGridControlChanged(DependencyPropertyChangedEventArgs e) {
            (e.OldValue as GridControl).Do(x => x.MouseDoubleClick -= ErrorsGridControl_MouseDoubleClick);
            (e.NewValue as GridControl).Do(x => x.MouseDoubleClick += ErrorsGridControl_MouseDoubleClick);
        }
        void ErrorsGridControl_MouseDoubleClick(object sender, MouseButtonEventArgs e) {
            IEventArgsConverter eventArgsConverter = new EventArgsToDataRowConverter();
            
            // Double-clicks whose row data is not a CompilerError are ignored.
            var item = eventArgsConverter.Convert(sender, e) as CompilerError;
            if(item == null)
                return;
            // The associated view must be a DocumentView whose Content is a string, or these casts
            // throw.
            var documentText = (string)((DocumentView)AssociatedObject).Content;
            if(ExecuteCommand(MoveToErrorCommand, new MoveToErrorCommandParameter(selectionModels, documentText, item)))
                AssociatedObject.Focus();
        }
        bool ExecuteCommand(ICommand command, object parameter) {
            // Returns false without executing when no command is bound or when the command refuses
            // the parameter.
            if(command == null || !command.CanExecute(parameter))
                return false;
            command.Execute(parameter);
            return true;
        }
    }
}
