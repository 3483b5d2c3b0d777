/*
 * Represents a report table on the design surface as a list of row items kept in their natural
 * order. Location, size and anchor properties are injected into the editable property set. After
 * each components change, the base handles the change before the rows are rearranged. A new table
 * with no rows receives one row of three cells, and all row and cell weights are then set to 1.
 * The nested controller adds a topmost selection adorner and permits copying only when the whole
 * nested item tree is copyable, with cells excused from their own flag.
 */
using DevExpress.Diagram.Core;
using DevExpress.Diagram.Core.Native;
using DevExpress.Diagram.Core.InteractiveLayout;
using DevExpress.Xpf.Diagram;
using DevExpress.Diagram.Core.Native.ChangeHistory;
using DevExpress.Xpf.Reports.UserDesigner.Native;
using DevExpress.Utils;
using DevExpress.XtraReports.Native;
using DevExpress.XtraReports.UI;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;
using System.Collections.Specialized;
using DevExpress.Mvvm.UI.Native;
using DevExpress.Internal;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram.Native;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram.Layout;
namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram {
	public class XRTableDiagramItem : XRDiagramList, IReportElementDiagramItem {
		static XRTableDiagramItem() {
			DependencyPropertyRegistrator<XRTableDiagramItem>.New()
			.OverrideDefaultStyleKey();
		}
		/// <summary>
		/// Attached to this item in the constructor and bound to the XRTable in InitializeCore.
		/// </summary>
		public readonly ReportElementLayoutProperties LayoutProperties;
		public XRTableDiagramItem() {
			LayoutProperties = new ReportElementLayoutProperties(this);
			SetLayoutProperties(this, LayoutProperties);
		}
		#region IReportElementDiagramItem implementation
		ReportElementLayoutProperties IReportElementDiagramItem.LayoutProperties {
			get { return LayoutProperties; }
		}
		#endregion
		protected override XRDiagramItemControllerBase CreateXRItemController() {
			return new XRTableDiagramItemController(this);
		}
		#region XRDiagramItem
		public override System.Windows.Media.ImageSource Icon { get { return ReportDesignerImageLoader.GetImageSource("ReportExplorer16x16/XRTable"); } }
		#endregion
		protected override IEnumerable<PropertyDescriptor> GetEditableProperties() {
			// Each property name comes from a lambda over XRControl, so the injected descriptors
			// follow the report control's property names.
			return base.GetEditableProperties()
				.InjectProperty(XRDiagramItemProperties.ControlLocationFProperty, ExpressionHelper.GetPropertyName<XRControl, PointFloat>(x => x.LocationFloat))
				.InjectProperty(XRDiagramItemProperties.ControlSizeFProperty, ExpressionHelper.GetPropertyName<XRControl, System.Drawing.SizeF>(x => x.SizeF))
				.InjectProperty(XRDiagramItemProperties.AnchorVerticalProperty, ExpressionHelper.GetPropertyName<XRControl, VerticalAnchorStyles>(x => x.AnchorVertical))
				.InjectProperty(XRDiagramItemProperties.AnchorHorizontalProperty, ExpressionHelper.GetPropertyName<XRControl, HorizontalAnchorStyles>(x => x.AnchorHorizontal));
		}
		/// <summary>
		/// Hides the base property with a cast; an object that is not an XRTable would throw
		/// InvalidCastException.
		/// </summary>
		public XRTable XRObject { get { return (XRTable)base.XRObject; } }
		protected override void InitializeCore() {
			base.InitializeCore();
			LayoutProperties.Bind(XRObject);
		}
		protected override void OnComponentsCollectionChanged(NotifyCollectionChangedEventArgs e) {
			base.OnComponentsCollectionChanged(e);
			// Runs after the base has processed the change, so the arrangement sees the updated
			// components.
			TableHelper.ArrangeRows(XRObject);
		}
		protected override bool ReverseItemsOrder { get { return false; } }
		protected override void InitializeNewXRControl() {
			base.InitializeNewXRControl();
			// Only an empty table gets the default row; tables that already have rows keep their
			// structure.
			if(XRObject.Rows.Count == 0) {
				var row = new XRTableRow();
				// Each new row and cell is marked as new through the report factory before it is
				// added.
				Report.Factory.MarkAsNew(row);
				XRObject.Rows.Add(row);
				AddNewCell(row);
				AddNewCell(row);
				AddNewCell(row);
			}
			// Covers every row and cell, including existing ones. A table with one row of three
			// cells ends with four weights, all equal to 1.
			foreach(XRTableRow row in XRObject) {
				row.Weight = 1;
				foreach(XRTableCell cell in row.Cells)
					cell.Weight = 1;
			}
		}
		void AddNewCell(XRTableRow row) {
			// Helper for the default row; each call adds exactly one marked cell.
			var cell = new XRTableCell();
			Report.Factory.MarkAsNew(cell);
			row.Controls.Add(cell);
		}
		protected class XRTableDiagramItemController : XRDiagramListController {
			public XRTableDiagramItemController(XRTableDiagramItem item)
				: base(item) {
			}
			protected XRTableDiagramItem Item { get { return (XRTableDiagramItem)base.Item; } }
			protected internal override IEnumerable<IAdorner> CreateAdorners() {
				IEnumerable<IAdorner> adorners = base.CreateAdorners().Concat(new IAdorner[] {
					Diagram.CreateAdorner(new XRAdorner(Item))
				});
				// The selection adorner is made topmost and appended after the base and XRAdorner
				// entries.
				adorners = adorners.Concat(Diagram.CreateAdorner(new TableSelectionAdorner(Item)).MakeTopmostEx().Yield());
				return adorners;
			}
			internal override IAdjustment CreateLayoutAdjustment(Rect_Angle diagramBounds, IActualPaddingInfo actualPadding, IMeasuredDiagram measuredDiagram) {
				return ReportElementDiagramItemHelper.CreateControlAdjustment(Item, diagramBounds, base.CreateLayoutAdjustment(diagramBounds, actualPadding, measuredDiagram));
			}
			protected override void UpdateLayout() {
				ReportElementDiagramItemHelper.UpdateControlLayout(Item);
				base.UpdateLayout();
			}
			internal override bool CanCopyCore() {
				return CanCopyTableItem(Item);
			}
			/// <summary>
			/// Recurses through NestedItems. A cell whose own CanCopy is false still passes if all
			/// of its descendants pass, while a row with CanCopy false fails the whole table.
			/// </summary>
			bool CanCopyTableItem(IDiagramItem diagramItem) {
				if(diagramItem is XRTableCellDiagramItem)
					return diagramItem.NestedItems.All(x => CanCopyTableItem(x));
				return diagramItem.CanCopy && diagramItem.NestedItems.All(x => CanCopyTableItem(x));
			}
		}
		protected internal class TableDiagramItemInputElement : DiagramItemInputElement {
			private readonly XRTableDiagramItem item;
			/// <summary>
			/// The base receives a lambda that returns the same item, together with the input
			/// element kind.
			/// </summary>
			public TableDiagramItemInputElement(XRTableDiagramItem item, ItemInputElementKind kind) : base(() => item, kind) { this.item = item; }
		}
	}
}
