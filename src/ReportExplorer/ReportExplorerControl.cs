/*
 * The report explorer panel's tree: the report, its bands with their controls, the cross-band
 * controls, the style and formatting-rule groups and the other components (IReportExplorerItem,
 * children from IReportExplorerContainerItem.ChildItems). Choosing an element selects it on the
 * design surface, and so does a right click, before the row's context menu; the Delete key deletes it.
 * Selecting on the surface selects the element's row.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using DevExpress.Diagram.Core;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;

namespace DevExpress.Xpf.Reports.UserDesigner.ReportExplorer {
	/// <summary>
	/// Tree selection and surface selection are kept in step in both directions, with the mirroring
	/// flag keeping each change from echoing back.
	/// </summary>
	public class ReportExplorerControl : Control {
		public static readonly DependencyProperty ReportModelProperty = DependencyProperty.Register("ReportModel", typeof(XtraReportDiagramItem), typeof(ReportExplorerControl),
			new PropertyMetadata(null, (d, e) => ((ReportExplorerControl)d).OnReportModelChanged((XtraReportDiagramItem)e.OldValue, (XtraReportDiagramItem)e.NewValue)));
		/// <summary>
		/// Only OnReportModelChanged writes Items, through this key; to everyone else the property
		/// is read-only.
		/// </summary>
		static readonly DependencyPropertyKey ItemsPropertyKey = DependencyProperty.RegisterReadOnly("Items", typeof(IEnumerable<IReportExplorerItem>), typeof(ReportExplorerControl), new PropertyMetadata(null));
		public static readonly DependencyProperty ItemsProperty = ItemsPropertyKey.DependencyProperty;
		public static readonly DependencyProperty SelectedItemProperty = DependencyProperty.Register("SelectedItem", typeof(IReportExplorerItem), typeof(ReportExplorerControl),
			new PropertyMetadata(null, (d, e) => ((ReportExplorerControl)d).OnSelectedItemChanged()));
		/// <summary>
		/// The template's PART_Tree, or null when the template has none; SelectedItem still follows
		/// the surface then, but no row gets selected.
		/// </summary>
		TreeView tree;
		public XtraReportDiagramItem ReportModel {
			get { return (XtraReportDiagramItem)GetValue(ReportModelProperty); }
			set { SetValue(ReportModelProperty, value); }
		}
		/// <summary>
		/// The tree's root: the report.
		/// </summary>
		public IEnumerable<IReportExplorerItem> Items {
			get { return (IEnumerable<IReportExplorerItem>)GetValue(ItemsProperty); }
		}
		public IReportExplorerItem SelectedItem {
			get { return (IReportExplorerItem)GetValue(SelectedItemProperty); }
			set { SetValue(SelectedItemProperty, value); }
		}
		/// <summary>
		/// The handler is detached from the previous template's tree first, so a replaced template
		/// stops pushing its selections into SelectedItem.
		/// </summary>
		public override void OnApplyTemplate() {
			if(tree != null)
				tree.SelectedItemChanged -= OnTreeSelectedItemChanged;
			base.OnApplyTemplate();
			tree = GetTemplateChild("PART_Tree") as TreeView;
			if(tree != null)
				tree.SelectedItemChanged += OnTreeSelectedItemChanged;
		}
		void OnTreeSelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e) {
			SelectedItem = e.NewValue as IReportExplorerItem;
		}
		/// <summary>
		/// One static descriptor serves every instance; it adds and removes the per-model
		/// SelectedModel listener.
		/// </summary>
		static readonly DependencyPropertyDescriptor selectedModelDescriptor = DependencyPropertyDescriptor.FromProperty(XtraReportDiagramItem.SelectedModelProperty, typeof(XtraReportDiagramItem));
		/// <summary>
		/// True while a surface selection is being copied into SelectedItem, so
		/// OnSelectedItemChanged does not send the same item back to the surface.
		/// </summary>
		bool mirroring;
		/// <summary>
		/// Detaching from the old model first stops a replaced report from still driving this tree;
		/// a null new model clears Items and attaches nothing.
		/// </summary>
		void OnReportModelChanged(XtraReportDiagramItem oldValue, XtraReportDiagramItem newValue) {
			if(oldValue != null)
				selectedModelDescriptor.RemoveValueChanged(oldValue, OnSurfaceSelectionChanged);
			SetValue(ItemsPropertyKey, newValue == null ? null : new IReportExplorerItem[] { newValue });
			if(newValue != null)
				selectedModelDescriptor.AddValueChanged(newValue, OnSurfaceSelectionChanged);
		}
		/// <summary>
		/// The surface's primary selection selects its row (expanding the rows above it), leaving the surface's selection as is.
		/// </summary>
		void OnSurfaceSelectionChanged(object sender, EventArgs e) {
			var selected = ReportModel != null ? ReportModel.SelectedModel as IReportExplorerItem : null;
			// A primary selection that is not an explorer item, or that is already selected,
			// leaves the tree as it is.
			if(selected == null || selected == SelectedItem)
				return;
			mirroring = true;
			// The finally resets mirroring even if the row search throws, so later tree choices
			// still reach the surface.
			try {
				SelectedItem = selected;
				if(tree != null)
					SelectRow(tree, Items, selected);
			} finally {
				mirroring = false;
			}
		}
		/// <summary>
		/// Walks only realized containers, depth first, and expands just the branch whose subtree
		/// holds the target. UpdateLayout creates the children's containers before the recursion
		/// looks for them. A row without a container is skipped, so the result is false when the
		/// target cannot be reached. Example: for a label in the detail band, the report row holds
		/// it in its subtree and is expanded, then the detail band row is expanded, and the label's
		/// row is selected and scrolled into view.
		/// </summary>
		static bool SelectRow(ItemsControl parent, IEnumerable<IReportExplorerItem> items, IReportExplorerItem target) {
			foreach(var item in items) {
				var container = parent.ItemContainerGenerator.ContainerFromItem(item) as TreeViewItem;
				if(container == null)
					continue;
				if(item == target) {
					container.IsSelected = true;
					container.BringIntoView();
					return true;
				}
				// An item that is not a container has no children and cannot lead to the target.
				var children = item is IReportExplorerContainerItem ? ((IReportExplorerContainerItem)item).ChildItems : null;
				if(children != null && Contains(children, target)) {
					container.IsExpanded = true;
					container.UpdateLayout();
					return SelectRow(container, children, target);
				}
			}
			return false;
		}
		/// <summary>
		/// Recursive search of the whole subtree, by reference; SelectRow repeats it at each level
		/// it descends.
		/// </summary>
		static bool Contains(IEnumerable<IReportExplorerItem> items, IReportExplorerItem target) {
			return items.Any(x => x == target || x is IReportExplorerContainerItem && Contains(((IReportExplorerContainerItem)x).ChildItems, target));
		}
		/// <summary>
		/// A tree choice reaches the surface only when the item is also a diagram item and the
		/// model belongs to a diagram.
		/// </summary>
		void OnSelectedItemChanged() {
			var item = SelectedItem as IDiagramItem;
			if(!mirroring && item != null && ReportModel != null && ReportModel.Diagram != null)
				ReportModel.Diagram.SelectItem(item);
		}
		/// <summary>
		/// The preview (tunnelling) handler runs before the tree and its rows handle the press.
		/// </summary>
		protected override void OnPreviewMouseRightButtonDown(MouseButtonEventArgs e) {
			base.OnPreviewMouseRightButtonDown(e);
			Native.ReportExplorerHelper.SelectTreeViewItem(e);
		}
		protected override void OnPreviewKeyDown(KeyEventArgs e) {
			base.OnPreviewKeyDown(e);
			// The report row itself is never deleted this way; marking the key handled keeps it
			// from reaching the tree after the deletion.
			if(e.Key == Key.Delete && SelectedItem != null && SelectedItem != ReportModel) {
				SelectedItem.Delete();
				e.Handled = true;
			}
		}
	}
}
