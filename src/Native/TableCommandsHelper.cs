/*
 * Edits report tables through the diagram by inserting and deleting cells, rows and columns, each
 * inside one transaction handed to the diagram. Every public command starts from the primary
 * selection, which must be a table cell or row item; GetBaseCell and GetBaseRow turn it into the
 * cell or row the edit is anchored to. Report objects are mapped to their diagram items with
 * report.Factory.GetModel, and changes go through AddRemoveDiagramItemActions and
 * DiagramPropertyActions with that transaction. Row and column edits also resize the table so the
 * other rows and cells keep their size.
 */
namespace DevExpress.Xpf.Reports.UserDesigner.Native {
	using System;
	using System.Drawing;
	using System.Windows;
	using Point = System.Windows.Point;
	using DevExpress.Diagram.Core;
	using DevExpress.Diagram.Core.InteractiveLayout;
	using DevExpress.Diagram.Core.Native;
	using DevExpress.Mvvm.Native;
	using DevExpress.Utils;
	using DevExpress.Xpf.Diagram;
	using DevExpress.Xpf.Diagram.Native;
	using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;
	using DevExpress.XtraReports.Native;
	using DevExpress.XtraReports.UI;

	public class TableCommandsHelper {
		/// <summary>
		/// Report diagram item whose Factory and Diagram every command uses.
		/// </summary>
		readonly XtraReportDiagramItem report;
		public TableCommandsHelper(XtraReportDiagramItem report) {
			this.report = report;
		}
		/// <summary>
		/// Splits the base cell in two. AdjustCellsWeight halves the base cell's weight and gives
		/// the new cell that same weight and the base cell's style. The new cell goes in at the
		/// base cell's index. Example: a cell of weight 1 becomes two cells of weight 0.5, so the
		/// row's total weight is unchanged.
		/// </summary>
		public void InsertTableCell(XRComponentDiagramItemBase primarySelection) {
			XRTableCell baseCell = GetBaseCell(primarySelection);
			XRTableRowDiagramItem tableRowDiagramItem = (XRTableRowDiagramItem)report.Factory.GetModel(baseCell.Row);
			XRTableCell newCell = new XRTableCell();
			report.Diagram.UndoManager.Execute(transaction => {
				// This changes the XRTableCell objects directly. The halved base weight is then
				// set again below through its diagram item property inside the transaction.
				AdjustCellsWeight(baseCell, newCell, false, true);
				// Inserting at baseCell.Index puts the new cell before the base cell and shifts
				// the base cell right.
				AddRemoveDiagramItemActions.AddItem(transaction, report.Diagram.ItemFactory(newCell), tableRowDiagramItem, baseCell.Index);
				XRTableCellDiagramItem source = (XRTableCellDiagramItem)report.Factory.GetModel(baseCell);
				DiagramPropertyActions.SetItemProperty(transaction, source, baseCell.Weight, XRDiagramItemProperties.WeightProperty);
			}, true);
		}
		/// <summary>
		/// Adds a row above or below the base row. The row is built from clones of the base row's
		/// cells and takes its weight. The table grows by the base row's height so the existing
		/// rows keep their height.
		/// </summary>
		public void InsertTableRow(XRComponentDiagramItemBase primarySelection, RowInsertPosition insertPosition) {
			XRTableRow baseRowOriginal = GetBaseRow(primarySelection);
			XRTable table = baseRowOriginal.Table;
			XRTableDiagramItem tableDiagramItem = (XRTableDiagramItem)report.Factory.GetModel(table);
			XRTableRow newRow = table.CreateRow();
			XRTableCell[] cellsCloned = baseRowOriginal.CloneCells();
			newRow.SetCellRange(cellsCloned);
			DiagramItem newRowDiagramItem = report.Diagram.ItemFactory(newRow);
			newRowDiagramItem.Weight = baseRowOriginal.Weight;
			int index = (table.Rows).IndexOf(baseRowOriginal);
			// Converts the row height from report units to diagram units at the table's DPI, the
			// units ActualDiagramBounds works in.
			double newRowSize = BoundsConverter.ToDouble(baseRowOriginal.SizeF.Height, (double)XRDiagramItemBase.GetDpi(tableDiagramItem));
			bool insertNewRowBelow = insertPosition == RowInsertPosition.Below;
			report.Diagram.ExecuteWithDisabledLiveLayoutAndBeginEndUpdateAndSelectionRestore(transaction => {
				// Inserting below pushes the bottom edge down by newRowSize. Inserting above moves
				// the top edge up by newRowSize instead. So for a 20-unit row the bounds gain 20
				// at either the bottom or the top.
				Rect source = tableDiagramItem.ActualDiagramBounds().InflateRect(new Point(0, insertNewRowBelow ? 0 : -newRowSize), new Point(0, insertNewRowBelow ? newRowSize : 0));
				ItemMoveInfo info = ItemMoveInfo.Resize(tableDiagramItem, tableDiagramItem.ParentItem(), new Rect_Angle(source, 0));
				// The table is resized first, with live layout disabled, and only then is the row
				// added.
				MoveHelper.DoMoveItems(report.Diagram, transaction, new[] { info }, false, false);
				// index + 1 places the row after the base row; index places it before.
				AddRemoveDiagramItemActions.AddItem(transaction, newRowDiagramItem, tableDiagramItem, insertNewRowBelow ? index + 1 : index);
			}, null, true);
		}
		/// <summary>
		/// Removes the base row and shrinks the table by that row's height. If the table has only
		/// one row, the whole table is removed instead.
		/// </summary>
		public void DeleteTableRow(XRComponentDiagramItemBase primarySelection) {
			XRTableRowDiagramItem baseRowDiagramItem = (XRTableRowDiagramItem)report.Factory.GetModel(GetBaseRow(primarySelection));
			XRTableDiagramItem tableDiagramItem = (XRTableDiagramItem)report.Factory.GetModel(TableHelper.GetTable(primarySelection.XRObject));
			report.Diagram.ExecuteWithSelectionRestore(transaction => {
				if(tableDiagramItem.Items.Count == 1) {
					AddRemoveDiagramItemActions.RemoveItem(transaction, tableDiagramItem);
					return;
				}
				// Both sizes are read before the row is removed.
				SizeF tableSize = tableDiagramItem.XRObject.SizeF;
				float rowSize = baseRowDiagramItem.XRObject.HeightF;
				AddRemoveDiagramItemActions.RemoveItem(transaction, baseRowDiagramItem);
				DiagramPropertyActions.SetItemProperty(transaction, tableDiagramItem, new SizeF(tableSize.Width, tableSize.Height - rowSize), XRDiagramItemProperties.ControlSizeFProperty);
			}, null, true, null);
		}
		/// <summary>
		/// Inserts a new cell beside every cell that GetAlignedCells returns for the base cell and
		/// side. Each new cell gets the base cell's weight. The table then widens by the base
		/// cell's width. Example: a 300-wide table with a 100-wide base cell becomes 400 wide.
		/// </summary>
		public void InsertTableColumn(XRComponentDiagramItemBase primarySelection, CellInsertPosition position) {
			XRTableCell baseCellOriginal = GetBaseCell(primarySelection);
			XRTableCellDiagramItem baseCellDiagramItem = (XRTableCellDiagramItem)report.Factory.GetModel(baseCellOriginal);
			XRTableDiagramItem tableDiagramItem = (XRTableDiagramItem)report.Factory.GetModel(baseCellOriginal.Row.Table);
			SizeF origSize = tableDiagramItem.XRObject.SizeF;
			float baseCellWidth = baseCellOriginal.SizeF.Width;
			report.Diagram.UndoManager.Execute(transaction => {
				foreach(XRTableCell tableCell in tableDiagramItem.XRObject.GetAlignedCells(baseCellOriginal, position)) {
					XRTableRowDiagramItem tableRowDiagramItem = (XRTableRowDiagramItem)report.Factory.GetModel(tableCell.Row);
					DiagramItem newCellDiagramItem = report.Diagram.ItemFactory(tableCell.Row.CreateCell());
					newCellDiagramItem.Weight = baseCellDiagramItem.Weight;
					// Left inserts at the aligned cell's index; Right inserts at the index after
					// it.
					AddRemoveDiagramItemActions.AddItem(transaction, newCellDiagramItem, tableRowDiagramItem, position == CellInsertPosition.Left ? tableCell.Index : tableCell.Index + 1);
				}
				DiagramPropertyActions.SetItemProperty(transaction, tableDiagramItem, new SizeF(origSize.Width + baseCellWidth, origSize.Height), XRDiagramItemProperties.ControlSizeFProperty);
			}, true);
		}
		/// <summary>
		/// Removes every cell aligned with the base cell. A row that holds only that cell is
		/// removed whole. If that row is also the table's only row, the whole table is removed and
		/// the loop stops. Afterwards the table narrows by the smallest width among the base cell
		/// and the removed cells.
		/// </summary>
		public void DeleteTableColumn(XRComponentDiagramItemBase primarySelection) {
			XRTableCell baseCellOriginal = GetBaseCell(primarySelection);
			XRTableDiagramItem tableDiagramItem = (XRTableDiagramItem)report.Factory.GetModel(baseCellOriginal.Row.Table);
			var cells = tableDiagramItem.XRObject.GetAlignedCells(baseCellOriginal, CellInsertPosition.Left);
			SizeF tableOriginalSize = tableDiagramItem.XRObject.SizeF;
			float lowestWidth = baseCellOriginal.SizeF.Width;
			report.Diagram.ExecuteWithSelectionRestore(transaction => {
				foreach(XRTableCell tableCell in cells) {
					XRTableCellDiagramItem cellDiagramItem = (XRTableCellDiagramItem)report.Factory.GetModel(tableCell);
					XRTableRowDiagramItem rowDiagramItem = (XRTableRowDiagramItem)report.Factory.GetModel(tableCell.Row);
					if(rowDiagramItem.Items.Count == 1) {
						if(tableDiagramItem.Items.Count == 1) {
							AddRemoveDiagramItemActions.RemoveItem(transaction, tableDiagramItem);
							// Returning here also skips the width update below, since no table
							// remains.
							return;
						}
						AddRemoveDiagramItemActions.RemoveItem(transaction, rowDiagramItem);
					}
					else AddRemoveDiagramItemActions.RemoveItem(transaction, cellDiagramItem);
					// Example: base cell 80 wide, aligned cells 80 and 60 wide, table 300 wide:
					// lowestWidth ends at 60 and the table becomes 240 wide.
					if(tableCell.WidthF < lowestWidth) lowestWidth = tableCell.WidthF;
				}
				DiagramPropertyActions.SetItemProperty(transaction, tableDiagramItem, new SizeF(tableOriginalSize.Width - lowestWidth, tableOriginalSize.Height), XRDiagramItemProperties.ControlSizeFProperty);
			}, null, true, null);
		}
		/// <summary>
		/// When autoExpandTable is false, the base cell gives up half its weight. The new cell
		/// always ends with the base cell's resulting weight. It takes the base cell's style only
		/// if inheritBaseCellAppearance is true.
		/// </summary>
		static void AdjustCellsWeight(XRTableCell baseCell, XRTableCell newCell, bool autoExpandTable, bool inheritBaseCellAppearance) {
			if(!autoExpandTable)
				baseCell.Weight /= 2;
			if(inheritBaseCellAppearance)
				newCell.AssignStyle(baseCell.InnerStyle);
			newCell.Weight = baseCell.Weight;
		}
		/// <summary>
		/// A cell item yields its own cell. Any other item is cast to a row item and yields that
		/// row's first cell, so a selection of another type throws InvalidCastException.
		/// </summary>
		XRTableCell GetBaseCell(IDiagramItem xrControl) {
			return (xrControl as XRTableCellDiagramItem).Return(x => x.XRObject, () => ((XRTableRowDiagramItem)xrControl).XRObject.Cells[0]);
		}
		/// <summary>
		/// A cell item yields its row; any other item is cast to a row item and yields that row.
		/// </summary>
		XRTableRow GetBaseRow(IDiagramItem xrControl) {
			return (xrControl as XRTableCellDiagramItem).Return(x => x.XRObject.Row, () => ((XRTableRowDiagramItem)xrControl).XRObject);
		}
	}
}
