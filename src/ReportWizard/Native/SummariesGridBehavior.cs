/*
 * Table view behavior for a summaries grid that validates rows typed into the new-item row and
 * reports updated rows. A new ColumnSummaries row is valid only when its column name is non-empty
 * and matches an entry in AvailableColumns. An invalid row gets an error, and the view's
 * invalid-row exception is suppressed. Each updated ColumnSummaries row is passed to
 * NewSummariesAddedCommand.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using DevExpress.Data.XtraReports.DataProviders;
using DevExpress.Mvvm.Native;
using DevExpress.Mvvm.UI.Interactivity;
using DevExpress.Mvvm.UI.Native;
using DevExpress.Xpf.Grid;
using DevExpress.XtraReports.Wizards;
namespace DevExpress.Xpf.Reports.UserDesigner.ReportWizard.Native {
    public class SummariesGridBehavior : Behavior<TableView> {
        public static readonly DependencyProperty AvailableColumnsProperty;
        public static readonly DependencyProperty NewSummariesAddedCommandProperty;
        static SummariesGridBehavior() {
            var registrator = DependencyPropertyRegistrator<SummariesGridBehavior>.New();
            registrator.Register(d => d.AvailableColumns, out AvailableColumnsProperty, null);
            registrator.Register(d => d.NewSummariesAddedCommand, out NewSummariesAddedCommandProperty, null);
        }
        public IEnumerable<ColumnInfo> AvailableColumns {
            get { return (IEnumerable<ColumnInfo>)GetValue(AvailableColumnsProperty); }
            set { SetValue(AvailableColumnsProperty, value); }
        }
        public ICommand NewSummariesAddedCommand {
            get { return (ICommand)GetValue(NewSummariesAddedCommandProperty); }
            set { SetValue(NewSummariesAddedCommandProperty, value); }
        }
        protected override void OnAttached() {
            base.OnAttached();
            // Posted to the dispatcher so the best fit of the column named PART_ServiceColumn runs
            // after the current call returns.
            Dispatcher.BeginInvoke(new System.Action(() => {
                AssociatedObject.BestFitColumn(AssociatedObject.Columns.GetColumnByName("PART_ServiceColumn"));
            }));
            AssociatedObject.ValidateRow += ValidateRow;
            AssociatedObject.InvalidRowException += AssociatedObject_InvalidRowException;
            AssociatedObject.RowUpdated += AssociatedObject_RowUpdated;
        }
        protected override void OnDetaching() {
            AssociatedObject.ValidateRow -= ValidateRow;
            AssociatedObject.InvalidRowException -= AssociatedObject_InvalidRowException;
            AssociatedObject.RowUpdated -= AssociatedObject_RowUpdated;
            base.OnDetaching();
        }
        /// <summary>
        /// Setting Handled with ExceptionMode.NoAction means the grid takes no action of its own on
        /// an invalid row, so the error set in ValidateRow is the only feedback.
        /// </summary>
        void AssociatedObject_InvalidRowException(object sender, InvalidRowExceptionEventArgs e) {
            e.Handled = true;
            e.ExceptionMode = ExceptionMode.NoAction;
        }
        void AssociatedObject_RowUpdated(object sender, RowEventArgs e) {
            // There is no row-handle check here, so every updated ColumnSummaries row runs the
            // command, and other row types are skipped by Do.
            var summaries = e.Row as ColumnSummaries;
            summaries.Do(x => {
                NewSummariesAddedCommand.Execute(summaries);
            });
        }
        void ValidateRow(object sender, GridRowValidationEventArgs e) {
            // Only the new-item row is validated, so edits to existing rows pass through this
            // handler unchecked.
            if(e.RowHandle == DevExpress.Xpf.Grid.GridControl.NewItemRowHandle) {
                e.Handled = true;
                var summaries = e.Row as ColumnSummaries;
                if(summaries == null) {
                    e.IsValid = false;
                }
                // Names are compared case-sensitively. For example, a column named "Price" is
                // valid only if some entry in AvailableColumns has the Name "Price" exactly.
                if(string.IsNullOrEmpty(summaries.Column.Name) ||
                    !AvailableColumns.Any(x => x.Name == summaries.Column.Name)) {
                    e.IsValid = false;
                    e.SetError("Wrong column name.");
                }
            }
        }
    }
}
