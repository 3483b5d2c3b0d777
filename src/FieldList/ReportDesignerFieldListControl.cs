/*
 * Templated control that shows field-list nodes in the tree its template provides and copies the
 * tree's selected node into SelectedItem. ShowBorder defaults to false, while Nodes and
 * SelectedItem start null. Setting SelectedItem to null deselects every realized tree item.
 * Derived controls extend this through OnSelectedItemChanged.
 */
namespace DevExpress.Xpf.Reports.UserDesigner.FieldList {
	using System.Collections.Generic;
	using System.Windows;
	using System.Windows.Controls;
	using DevExpress.Mvvm.UI.Native;
	using DevExpress.Xpf.Core;

	public class ReportDesignerFieldListControl : Control {
		public static readonly DependencyProperty ShowBorderProperty;
		public static readonly DependencyProperty SelectedItemProperty;
		public static readonly DependencyProperty NodesProperty;
		static ReportDesignerFieldListControl() {
			var dProp = DependencyPropertyRegistrator<ReportDesignerFieldListControl>.New();
			dProp.Register(d => d.ShowBorder, out ShowBorderProperty, false);
			dProp.Register(d => d.SelectedItem, out SelectedItemProperty, null, d => d.OnSelectedItemChanged());
			dProp.Register(d => d.Nodes, out NodesProperty, null).OverrideDefaultStyleKey();
		}

		public bool ShowBorder {
			get { return (bool)GetValue(ShowBorderProperty); }
			set { SetValue(ShowBorderProperty, value); }
		}
		public FieldListNodeBase SelectedItem {
			get { return (FieldListNodeBase)GetValue(SelectedItemProperty); }
			set { SetValue(SelectedItemProperty, value); }
		}
		public IEnumerable<FieldListNodeBase> Nodes {
			get { return (IEnumerable<FieldListNodeBase>)GetValue(NodesProperty); }
			set { SetValue(NodesProperty, value); }
		}

		/// <summary>
		/// Only a null value changes the tree here; a non-null value is not pushed into the tree.
		/// </summary>
		protected virtual void OnSelectedItemChanged() {
			if(SelectedItem == null && tree != null)
				ClearSelection(tree);
		}
		/// <summary>
		/// A cleared selected item clears the tree's, so that the same node can be picked again.
		/// </summary>
		static void ClearSelection(ItemsControl items) {
			// Items with no generated container, such as nodes never realized, are skipped, so
			// only realized nodes are deselected before recursing into each one.
			foreach(var item in items.Items) {
				var container = items.ItemContainerGenerator.ContainerFromItem(item) as TreeViewItem;
				if(container == null)
					continue;
				container.IsSelected = false;
				ClearSelection(container);
			}
		}
		TreeView tree;
		/// <summary>
		/// The template's tree (PART_Tree) chooses the selected node.
		/// </summary>
		public override void OnApplyTemplate() {
			// Unhooks the old tree first, so a re-applied template does not leave the old tree
			// still setting SelectedItem.
			if(tree != null)
				tree.SelectedItemChanged -= OnTreeSelectedItemChanged;
			base.OnApplyTemplate();
			tree = GetTemplateChild("PART_Tree") as TreeView;
			if(tree != null)
				tree.SelectedItemChanged += OnTreeSelectedItemChanged;
		}
		void OnTreeSelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e) {
			// A selected object that is not a node sets SelectedItem to null.
			SelectedItem = e.NewValue as FieldListNodeBase;
		}
	}
}
