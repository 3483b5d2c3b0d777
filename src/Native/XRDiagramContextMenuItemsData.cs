/*
 * Base data for diagram context menus. It offers commands to insert and delete table rows and
 * columns and to insert cells. They act on the diagram's primary selection when that is a table
 * cell or row. Each command is enabled only while such a selection exists.
 */
namespace DevExpress.Xpf.Reports.UserDesigner.Native {
	using System.Windows.Input;
	using DevExpress.Mvvm;
	using DevExpress.Utils;
	using DevExpress.XtraReports.UI;
	using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;

	public class XRDiagramContextMenuItemsData : ImmutableObject {
		readonly XRDiagramControl diagram;

		public XRDiagramContextMenuItemsData(XRDiagramControl diagram) {
			this.diagram = diagram;
			// Row and column inserts take their position from the command parameter; the other
			// commands take none.
			InsertTableRowCommand = new DelegateCommand<RowInsertPosition>(x => Table.InsertTableRow(TableSelection, x), x => TableSelection != null);
			InsertTableColumnCommand = new DelegateCommand<CellInsertPosition>(x => Table.InsertTableColumn(TableSelection, x), x => TableSelection != null);
			InsertTableCellCommand = new DelegateCommand(() => Table.InsertTableCell(TableSelection), () => TableSelection != null);
			DeleteTableRowCommand = new DelegateCommand(() => Table.DeleteTableRow(TableSelection), () => TableSelection != null);
			DeleteTableColumnCommand = new DelegateCommand(() => Table.DeleteTableColumn(TableSelection), () => TableSelection != null);
		}
		public XRDiagramControl Diagram { get { return diagram; } }
		/// <summary>
		/// The table commands of the menus: they act on the selected table cell or row (a row stands for its first cell).
		/// </summary>
		public ICommand InsertTableRowCommand { get; private set; }
		public ICommand InsertTableColumnCommand { get; private set; }
		public ICommand InsertTableCellCommand { get; private set; }
		public ICommand DeleteTableRowCommand { get; private set; }
		public ICommand DeleteTableColumnCommand { get; private set; }
		/// <summary>
		/// Builds a new helper over the current root item on each use.
		/// </summary>
		TableCommandsHelper Table { get { return new TableCommandsHelper(diagram.RootItem); } }
		XRComponentDiagramItemBase TableSelection {
			get {
				// A null diagram, or a selection that is neither a table cell nor a row, gives
				// null, which disables every table command.
				var item = diagram == null ? null : diagram.PrimarySelection;
				return item is XRTableCellDiagramItem || item is XRTableRowDiagramItem ? (XRComponentDiagramItemBase)item : null;
			}
		}
	}
}
