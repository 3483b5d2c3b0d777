/*
 * The property grid panel's joints: the grid edits the diagram's selection model, taken again each
 * time the report's selected item changes, shows the values again after an undo or a redo, and
 * answers the designer's PropertiesRequested by showing the properties of the current selection and
 * taking the focus.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using DevExpress.Mvvm.UI.Interactivity;
using DevExpress.Xpf.Diagram;
using DevExpress.Xpf.PropertyGrid;

namespace DevExpress.Xpf.Reports.UserDesigner.PropertyGrid {
	/// <summary>
	/// The first value is the diagram; the others only tell when its selection changed.
	/// </summary>
	public class DiagramSelectionModelConverter : IMultiValueConverter {
		public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture) {
			var diagram = values.Length > 0 ? values[0] as DiagramControl : null;
			return diagram != null ? diagram.SelectionModel : null;
		}
		public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture) {
			throw new NotSupportedException();
		}
	}
	/// <summary>
	/// Attached to the panel's grid, whose data context is the designer.
	/// </summary>
	public class PropertiesRequestedBehavior : Behavior<PropertyGridControl> {
		ReportDesigner designer;
		DevExpress.Diagram.Core.UndoManager undoManager;
		protected override void OnAttached() {
			base.OnAttached();
			AssociatedObject.DataContextChanged += OnDataContextChanged;
			Subscribe(AssociatedObject.DataContext as ReportDesigner);
		}
		protected override void OnDetaching() {
			AssociatedObject.DataContextChanged -= OnDataContextChanged;
			Subscribe(null);
			base.OnDetaching();
		}
		void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e) {
			Subscribe(e.NewValue as ReportDesigner);
		}
		void Subscribe(ReportDesigner newDesigner) {
			if(designer != null) {
				designer.PropertiesRequested -= OnPropertiesRequested;
				designer.ActiveDocumentChanged -= OnActiveDocumentChanged;
			}
			designer = newDesigner;
			if(designer != null) {
				designer.PropertiesRequested += OnPropertiesRequested;
				designer.ActiveDocumentChanged += OnActiveDocumentChanged;
			}
			TrackUndo(designer != null ? designer.ActiveDocument : null);
		}
		void OnActiveDocumentChanged(object sender, DependencyPropertyChangedEventArgs e) {
			TrackUndo(e.NewValue as ReportDesignerDocument);
		}
		/// <summary>
		/// An undo or a redo in the active document changes the values the grid shows.
		/// </summary>
		void TrackUndo(ReportDesignerDocument document) {
			if(undoManager != null)
				undoManager.StateChanged -= OnUndoStateChanged;
			undoManager = document != null ? document.Diagram.UndoManager : null;
			if(undoManager != null)
				undoManager.StateChanged += OnUndoStateChanged;
		}
		void OnUndoStateChanged(object sender, EventArgs e) {
			AssociatedObject.RefreshRows();
		}
		void OnPropertiesRequested(object sender, ReportDesignerDocumentEventArgs e) {
			AssociatedObject.UpdateRows();
			AssociatedObject.Focus();
		}
	}
}
