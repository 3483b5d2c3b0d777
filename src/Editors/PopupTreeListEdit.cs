/*
 * A drop-down editor whose popup shows a tree of items (ItemsSource, children by ChildNodesPath)
 * and whose value is the picked item's ValueMember, shown by its DisplayMember. A selection
 * validator, when set, decides which items may be picked. PopupTreeListEditSettings carries the
 * same settings for editors made from settings, such as property grid cells. Nodes are the tree
 * the popup shows (children by the ChildNodesSelector when set); picking a node the validator
 * accepts sets the value and closes the popup; DisplayText shows the value's item.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Editors.Settings;
using DevExpress.Xpf.Grid;

namespace DevExpress.Xpf.Reports.UserDesigner.Editors {
	/// <summary>
	/// Changing ItemsSource, ChildNodesPath, ChildNodesSelector or IsPopupOpen rebuilds Nodes and
	/// DisplayText through Update. Changing EditValue refreshes only DisplayText. DisplayMember,
	/// ValueMember and PopupSelectionValidator have no change callback, so changing them refreshes
	/// nothing until one of those other properties changes or a node is read again.
	/// </summary>
	public class PopupTreeListEdit : PopupBaseEdit, IPopupTreeListEditItemsProviderOwner {
		public static readonly DependencyProperty ItemsSourceProperty = DependencyProperty.Register("ItemsSource", typeof(object), typeof(PopupTreeListEdit), new PropertyMetadata(null, (d, e) => ((PopupTreeListEdit)d).Update()));
		public static readonly DependencyProperty DisplayMemberProperty = DependencyProperty.Register("DisplayMember", typeof(string), typeof(PopupTreeListEdit), new PropertyMetadata(null));
		public static readonly DependencyProperty ValueMemberProperty = DependencyProperty.Register("ValueMember", typeof(string), typeof(PopupTreeListEdit), new PropertyMetadata(null));
		public static readonly DependencyProperty ChildNodesPathProperty = DependencyProperty.Register("ChildNodesPath", typeof(string), typeof(PopupTreeListEdit), new PropertyMetadata(null, (d, e) => ((PopupTreeListEdit)d).Update()));
		public static readonly DependencyProperty HierarchicalPathProviderProperty = DependencyProperty.Register("HierarchicalPathProvider", typeof(IHierarchicalPathProvider), typeof(PopupTreeListEdit), new PropertyMetadata(null));
		public static readonly DependencyProperty PopupSelectionValidatorProperty = DependencyProperty.Register("PopupSelectionValidator", typeof(IPopupSelectionValidator), typeof(PopupTreeListEdit), new PropertyMetadata(null));
		public static readonly DependencyProperty ChildNodesSelectorProperty = DependencyProperty.Register("ChildNodesSelector", typeof(IChildNodesSelector), typeof(PopupTreeListEdit), new PropertyMetadata(null, (d, e) => ((PopupTreeListEdit)d).Update()));
		/// <summary>
		/// Read-only: only Update sets Nodes, through this key, so a binding cannot assign the
		/// tree.
		/// </summary>
		static readonly DependencyPropertyKey NodesPropertyKey = DependencyProperty.RegisterReadOnly("Nodes", typeof(IEnumerable<PopupTreeListEditNode>), typeof(PopupTreeListEdit), new PropertyMetadata(null));
		public static readonly DependencyProperty NodesProperty = NodesPropertyKey.DependencyProperty;
		static readonly DependencyPropertyKey DisplayTextPropertyKey = DependencyProperty.RegisterReadOnly("DisplayText", typeof(object), typeof(PopupTreeListEdit), new PropertyMetadata(null));
		public static readonly DependencyProperty DisplayTextProperty = DisplayTextPropertyKey.DependencyProperty;
		static PopupTreeListEdit() {
			// Every open or close of the popup runs Update, so each opening gets freshly built
			// nodes whose children are read again from the items.
			IsPopupOpenProperty.OverrideMetadata(typeof(PopupTreeListEdit), new FrameworkPropertyMetadata((d, e) => ((PopupTreeListEdit)d).Update()));
			// A new EditValue, whether picked in the tree or set from outside, only looks up the
			// matching item's display text; Nodes stay as they are.
			EditValueProperty.OverrideMetadata(typeof(PopupTreeListEdit), new FrameworkPropertyMetadata((d, e) => ((PopupTreeListEdit)d).UpdateDisplayText()));
		}
		readonly PopupTreeListEditItemsProvider itemsProvider;
		public PopupTreeListEdit() {
			itemsProvider = new PopupTreeListEditItemsProvider(this);
		}
		public IChildNodesSelector ChildNodesSelector { get { return (IChildNodesSelector)GetValue(ChildNodesSelectorProperty); } set { SetValue(ChildNodesSelectorProperty, value); } }
		public IEnumerable<PopupTreeListEditNode> Nodes { get { return (IEnumerable<PopupTreeListEditNode>)GetValue(NodesProperty); } }
		public object DisplayText { get { return GetValue(DisplayTextProperty); } }
		void Update() {
			// Wraps only the top-level items. Child nodes are built when a node's Children is
			// read. If ItemsSource is not an IEnumerable, Nodes is null.
			SetValue(NodesPropertyKey, ItemsSource is IEnumerable ? ((IEnumerable)ItemsSource).Cast<object>().Select(x => new PopupTreeListEditNode(this, x)).ToList() : null);
			UpdateDisplayText();
		}
		void UpdateDisplayText() {
			// Filled only when ItemsSource is an IEnumerable<object>, that is a sequence of
			// reference-type items; otherwise DisplayText is null. The provider finds the item
			// whose value equals EditValue, then reads that item's display value.
			SetValue(DisplayTextPropertyKey, ItemsSource is IEnumerable<object> ? ItemsProvider.GetDisplayValue(ItemsProvider.GetItemByValue(EditValue)) : null);
		}
		internal IEnumerable GetChildren(object item) {
			// A selector, when set, takes precedence and ChildNodesPath is ignored.
			if(ChildNodesSelector != null)
				return ChildNodesSelector.SelectChildren(item);
			// Looks up a public property by that name on the item's runtime type. If
			// ChildNodesPath is empty, the property is missing or its value is not an IEnumerable,
			// the result is null, and the node then has no children.
			var property = string.IsNullOrEmpty(ChildNodesPath) ? null : item.GetType().GetProperty(ChildNodesPath);
			return property == null ? null : property.GetValue(item, null) as IEnumerable;
		}
		public override void OnApplyTemplate() {
			base.OnApplyTemplate();
			// Picking works only if the template has a TreeView named PART_Tree. Each run of
			// OnApplyTemplate adds another handler.
			var tree = GetTemplateChild("PART_Tree") as TreeView;
			if(tree != null)
				tree.SelectedItemChanged += (s, e) => Pick(e.NewValue as PopupTreeListEditNode);
		}
		void Pick(PopupTreeListEditNode node) {
			// A cleared selection or a node the validator rejects changes nothing, and the popup
			// stays open.
			if(node == null || !node.CanSelect)
				return;
			// Setting EditValue refreshes DisplayText through the metadata set in the static
			// constructor. ClosePopup then changes IsPopupOpen, which rebuilds Nodes.
			EditValue = ItemsProvider.GetValue(node.Item);
			ClosePopup();
		}
		public object ItemsSource { get { return GetValue(ItemsSourceProperty); } set { SetValue(ItemsSourceProperty, value); } }
		public string DisplayMember { get { return (string)GetValue(DisplayMemberProperty); } set { SetValue(DisplayMemberProperty, value); } }
		public string ValueMember { get { return (string)GetValue(ValueMemberProperty); } set { SetValue(ValueMemberProperty, value); } }
		public string ChildNodesPath { get { return (string)GetValue(ChildNodesPathProperty); } set { SetValue(ChildNodesPathProperty, value); } }
		public IHierarchicalPathProvider HierarchicalPathProvider { get { return (IHierarchicalPathProvider)GetValue(HierarchicalPathProviderProperty); } set { SetValue(HierarchicalPathProviderProperty, value); } }
		public IPopupSelectionValidator PopupSelectionValidator { get { return (IPopupSelectionValidator)GetValue(PopupSelectionValidatorProperty); } set { SetValue(PopupSelectionValidatorProperty, value); } }
		/// <summary>
		/// Created once in the constructor with this editor as its owner. The editor and its nodes
		/// read values and display text through it.
		/// </summary>
		public PopupTreeListEditItemsProvider ItemsProvider { get { return itemsProvider; } }
		/// <summary>
		/// Without a validator every item may be picked.
		/// </summary>
		public bool CanSelectItem(object item) {
			return PopupSelectionValidator == null || PopupSelectionValidator.CanSelectItem(item);
		}
	}
	/// <summary>
	/// Holds only the owner and the item. DisplayText and CanSelect are computed again on each
	/// read, so they follow the owner's current provider and validator.
	/// </summary>
	public class PopupTreeListEditNode {
		readonly PopupTreeListEdit owner;
		public PopupTreeListEditNode(PopupTreeListEdit owner, object item) {
			this.owner = owner;
			Item = item;
		}
		public object Item { get; private set; }
		public object DisplayText { get { return owner.ItemsProvider.GetDisplayValue(Item); } }
		public bool CanSelect { get { return owner.CanSelectItem(Item); } }
		public IEnumerable<PopupTreeListEditNode> Children {
			// Builds a new list of nodes on every read, with no caching. Null children, such as
			// from a missing ChildNodesPath property, become an empty list.
			get { return (owner.GetChildren(Item) ?? new object[0]).Cast<object>().Select(x => new PopupTreeListEditNode(owner, x)).ToList(); }
		}
	}
	/// <summary>
	/// These properties have no change callbacks; they only hold the values.
	/// </summary>
	public class PopupTreeListEditSettings : PopupBaseEditSettings {
		public static readonly DependencyProperty ItemsSourceProperty = DependencyProperty.Register("ItemsSource", typeof(object), typeof(PopupTreeListEditSettings), new PropertyMetadata(null));
		public static readonly DependencyProperty DisplayMemberProperty = DependencyProperty.Register("DisplayMember", typeof(string), typeof(PopupTreeListEditSettings), new PropertyMetadata(null));
		public static readonly DependencyProperty ValueMemberProperty = DependencyProperty.Register("ValueMember", typeof(string), typeof(PopupTreeListEditSettings), new PropertyMetadata(null));
		public static readonly DependencyProperty ChildNodesPathProperty = DependencyProperty.Register("ChildNodesPath", typeof(string), typeof(PopupTreeListEditSettings), new PropertyMetadata(null));
		public static readonly DependencyProperty HierarchicalPathProviderProperty = DependencyProperty.Register("HierarchicalPathProvider", typeof(IHierarchicalPathProvider), typeof(PopupTreeListEditSettings), new PropertyMetadata(null));
		public static readonly DependencyProperty PopupSelectionValidatorProperty = DependencyProperty.Register("PopupSelectionValidator", typeof(IPopupSelectionValidator), typeof(PopupTreeListEditSettings), new PropertyMetadata(null));
		public object ItemsSource { get { return GetValue(ItemsSourceProperty); } set { SetValue(ItemsSourceProperty, value); } }
		public string DisplayMember { get { return (string)GetValue(DisplayMemberProperty); } set { SetValue(DisplayMemberProperty, value); } }
		public string ValueMember { get { return (string)GetValue(ValueMemberProperty); } set { SetValue(ValueMemberProperty, value); } }
		public string ChildNodesPath { get { return (string)GetValue(ChildNodesPathProperty); } set { SetValue(ChildNodesPathProperty, value); } }
		public IHierarchicalPathProvider HierarchicalPathProvider { get { return (IHierarchicalPathProvider)GetValue(HierarchicalPathProviderProperty); } set { SetValue(HierarchicalPathProviderProperty, value); } }
		public IPopupSelectionValidator PopupSelectionValidator { get { return (IPopupSelectionValidator)GetValue(PopupSelectionValidatorProperty); } set { SetValue(PopupSelectionValidatorProperty, value); } }
	}
}
