/*
 * Links a field-list tree to a report diagram. Selecting a node selects the matching diagram item.
 * Delete removes a deletable node through the diagram's primary selection. Dragging a field node
 * onto the design surface inserts a new control. Selection also flows the other way: when the
 * diagram selects an item that is not a parameter, calculated field or data source, the tree
 * selection is cleared. Every node's Owner is cast to XRDiagramControl, so all diagram work goes
 * through that owner.
 */
namespace DevExpress.Xpf.Reports.UserDesigner.FieldList {
	using System;
	using System.ComponentModel;
	using System.Linq;
	using System.Windows;
	using System.Windows.Input;
	using System.Windows.Media;
	using DevExpress.Diagram.Core;
	using DevExpress.Diagram.Core.Native;
	using DevExpress.Mvvm.UI.Native;
	using DevExpress.Utils;
	using DevExpress.XtraReports.Native.Parameters;
	using DevExpress.XtraReports.Parameters;
	using DevExpress.XtraReports.UI;
	using DevExpress.Xpf.Diagram;
	using DevExpress.Xpf.Reports.UserDesigner.FieldList.Native;
	using DevExpress.Xpf.Reports.UserDesigner.ReportExplorer;
	using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;

	public class InteractiveReportDesignerFieldListControl : ReportDesignerFieldListControl {
		public static readonly DependencyProperty ReportProperty;
		public static readonly DependencyProperty SelectedDiagramItemProperty;

		/// <summary>
		/// Report is a plain property; a change to SelectedDiagramItem runs
		/// OnSelectedDiagramItemChanged.
		/// </summary>
		static InteractiveReportDesignerFieldListControl() {
			var dProp = DependencyPropertyRegistrator<InteractiveReportDesignerFieldListControl>.New();
			dProp.Register(d => d.Report, out ReportProperty);
			dProp.Register(d => d.SelectedDiagramItem, out SelectedDiagramItemProperty, null, d => d.OnSelectedDiagramItemChanged()).OverrideDefaultStyleKey();
		}

		/// <summary>
		/// Maps the node to a diagram item in three ways. A parameter node with a member gives the
		/// parameter found by that name. A calculated-field node gives the report's calculated
		/// field named by the last segment of DataMember. A data source node, other than the
		/// parameter list, whose DataSource is an IComponent gives that component. A null selection
		/// returns at once.
		/// </summary>
		protected override void OnSelectedItemChanged() {
			if(SelectedItem == null)
				return;
			XRDiagramControl diagram = (XRDiagramControl) SelectedItem.Owner;
			
			DiagramItem item = null;
			ParametersDataSource dataSource;
			var bindingData = SelectedItem.BindingData;
			if(bindingData != null && (dataSource = bindingData.Source as ParametersDataSource) != null && !string.IsNullOrEmpty(bindingData.Member))
				item = diagram.ItemFactory(ParameterHelper.GetByName(dataSource.Parameters, bindingData.Member));
			else
				if(SelectedItem.IsCalculatedFieldNode())
					item = diagram.ItemFactory(Report.CalculatedFields[Report.CalculatedFields.FindIndex(x => x.Name == SelectedItem.DataMember.Split('.').Last())]);
				else
					if(SelectedItem.IsDataSourceNode && SelectedItem.TypeSpecifics != DevExpress.Data.Browsing.Design.TypeSpecifics.ListOfParameters && SelectedItem.DataSource is IComponent)
						item = diagram.ItemFactory((IComponent) SelectedItem.DataSource);
			// When no case matched, the diagram selection is left as it was.
			if(item != null)
				diagram.SelectItem(item);
		}
		protected override void OnPreviewKeyDown(KeyEventArgs e) {
			base.OnPreviewKeyDown(e);
			// Only calculated-field and parameter nodes can be deleted. The delete acts on the
			// primary selection, which selecting such a node sets through OnSelectedItemChanged.
			// Marking the event handled stops the key from going further.
			if(e.Key == Key.Delete && SelectedItem != null && SelectedItem.CanDeleteNode()) {
				XRDiagramControl diagram = (XRDiagramControl) SelectedItem.Owner;
				((IReportExplorerItem) diagram.PrimarySelection).Delete();
				e.Handled = true;
			}
		}

		/// <summary>
		/// A right click selects the node under the mouse before its row shows the node's context menu.
		/// </summary>
		protected override void OnPreviewMouseRightButtonDown(MouseButtonEventArgs e) {
			base.OnPreviewMouseRightButtonDown(e);
			ReportExplorer.Native.ReportExplorerHelper.SelectTreeViewItem(e);
		}

		readonly IDragDropHelper dragDropHelper = new FieldListDragDropHelper();
		/// <summary>
		/// Null means no drag is pending. A left press sets it, and starting a drag clears it, so
		/// one press starts at most one drag.
		/// </summary>
		Point? dragStart;
		protected override void OnPreviewMouseLeftButtonDown(MouseButtonEventArgs e) {
			base.OnPreviewMouseLeftButtonDown(e);
			dragStart = e.GetPosition(this);
		}
		/// <summary>
		/// Dragging a field onto the design surface creates a control bound to it in the container
		/// under the mouse.
		/// </summary>
		protected override void OnPreviewMouseMove(MouseEventArgs e) {
			base.OnPreviewMouseMove(e);
			// Data source and list nodes are never dragged, and nothing is dragged without a
			// pressed left button and a recorded press point.
			if(e.LeftButton != MouseButtonState.Pressed || dragStart == null || SelectedItem == null || SelectedItem.IsDataSourceNode || SelectedItem.IsListNode())
				return;
			var offset = e.GetPosition(this) - dragStart.Value;
			// The drag starts once either axis passes its system minimum. If both minimums were 4,
			// an offset of (3, 2) returns, while (5, 0) starts a drag.
			if(Math.Abs(offset.X) < SystemParameters.MinimumHorizontalDragDistance && Math.Abs(offset.Y) < SystemParameters.MinimumVerticalDragDistance)
				return;
			// Cleared before the modal drag so that later moves during the same press do not start
			// it again.
			dragStart = null;
			var diagram = (XRDiagramControl)SelectedItem.Owner;
			var tool = new FieldListNodeXRTool(diagram, SelectedItem);
			var data = new FieldListDragDropData(tool.CreateItem(diagram, ItemUsage.New), tool);
			// The diagram accepts drops and gets the Drop handler only for the duration of the
			// blocking DoDragDrop. The finally block detaches the handler and restores AllowDrop
			// even if the drag throws.
			bool allowDrop = diagram.AllowDrop;
			DragEventHandler drop = (s, args) => Drop(diagram, data, args);
			diagram.AllowDrop = true;
			diagram.Drop += drop;
			try {
				dragDropHelper.DoDragDrop(this, data, DragDropEffects.Copy, null, null);
			} finally {
				diagram.Drop -= drop;
				diagram.AllowDrop = allowDrop;
			}
		}
		/// <summary>
		/// Converts the mouse point into root coordinates, offset by the root's Position. It then
		/// walks up from the element under the mouse, through visual parents or logical parents for
		/// non-visuals, to the first DiagramItem of this diagram. The target stays null when no
		/// such item is found. The controller picks the owner, and the new item is drawn there at
		/// its own size.
		/// </summary>
		static void Drop(XRDiagramControl diagram, FieldListDragDropData data, DragEventArgs e) {
			var root = diagram.RootItem;
			var position = e.GetPosition(root) + (Vector)root.Position;
			IDiagramItem target = null;
			for(var element = e.OriginalSource as DependencyObject; element != null && target == null; element = element is Visual ? VisualTreeHelper.GetParent(element) : LogicalTreeHelper.GetParent(element))
				if(element is DiagramItem && ((IDiagramItem)element).Diagram == diagram)
					target = (IDiagramItem)element;
			diagram.Controller.DoCoercedInsertTargetAction(target, new[] { data.Item }, owner => diagram.DrawItem(data.Item, owner, new Rect(position, data.Item.Size)));
			e.Handled = true;
		}

		/// <summary>
		/// A null diagram item leaves the tree selection as it is.
		/// </summary>
		void OnSelectedDiagramItemChanged() {
			IXRDiagramItem item = (IXRDiagramItem) SelectedDiagramItem;
			if(item == null) return;
			if(!IsFieldListItem(item))
				SelectedItem = null;
		}
		/// <summary>
		/// True when the item's XRObject is a Parameter or CalculatedField, or is by reference the
		/// DataSource of one of the root's data sources.
		/// </summary>
		static bool IsFieldListItem(IXRDiagramItem item) {
			object component = item.XRObject;
			XRDiagramControl diagram = XRDiagramItemBase.GetDiagram((DiagramItem) item);
			bool isDataSource = diagram.RootItem.DataSources.Any(x => ReferenceEquals(x.DataSource, component));
			if(component is Parameter || component is CalculatedField) return true;
			return isDataSource;
		}

		public XtraReport Report {
			get { return (XtraReport)GetValue(ReportProperty); }
			set { SetValue(ReportProperty, value); }
		}
		public DiagramItem SelectedDiagramItem {
			get { return (DiagramItem)GetValue(SelectedDiagramItemProperty); }
			set { SetValue(SelectedDiagramItemProperty, value); }
		}
	}
}
