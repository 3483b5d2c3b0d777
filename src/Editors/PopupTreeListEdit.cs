/*
 * A drop-down editor whose popup shows a tree of items (ItemsSource, children by ChildNodesPath)
 * and whose value is the picked item's ValueMember, shown by its DisplayMember. A selection
 * validator, when set, decides which items may be picked. PopupTreeListEditSettings carries the
 * same settings for editors made from settings, such as property grid cells.
 */
using System.Windows;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Editors.Settings;

namespace DevExpress.Xpf.Reports.UserDesigner.Editors {
	public class PopupTreeListEdit : PopupBaseEdit, IPopupTreeListEditItemsProviderOwner {
		public static readonly DependencyProperty ItemsSourceProperty = DependencyProperty.Register("ItemsSource", typeof(object), typeof(PopupTreeListEdit), new PropertyMetadata(null));
		public static readonly DependencyProperty DisplayMemberProperty = DependencyProperty.Register("DisplayMember", typeof(string), typeof(PopupTreeListEdit), new PropertyMetadata(null));
		public static readonly DependencyProperty ValueMemberProperty = DependencyProperty.Register("ValueMember", typeof(string), typeof(PopupTreeListEdit), new PropertyMetadata(null));
		public static readonly DependencyProperty ChildNodesPathProperty = DependencyProperty.Register("ChildNodesPath", typeof(string), typeof(PopupTreeListEdit), new PropertyMetadata(null));
		public static readonly DependencyProperty HierarchicalPathProviderProperty = DependencyProperty.Register("HierarchicalPathProvider", typeof(IHierarchicalPathProvider), typeof(PopupTreeListEdit), new PropertyMetadata(null));
		public static readonly DependencyProperty PopupSelectionValidatorProperty = DependencyProperty.Register("PopupSelectionValidator", typeof(IPopupSelectionValidator), typeof(PopupTreeListEdit), new PropertyMetadata(null));
		readonly PopupTreeListEditItemsProvider itemsProvider;
		public PopupTreeListEdit() {
			itemsProvider = new PopupTreeListEditItemsProvider(this);
		}
		public object ItemsSource { get { return GetValue(ItemsSourceProperty); } set { SetValue(ItemsSourceProperty, value); } }
		public string DisplayMember { get { return (string)GetValue(DisplayMemberProperty); } set { SetValue(DisplayMemberProperty, value); } }
		public string ValueMember { get { return (string)GetValue(ValueMemberProperty); } set { SetValue(ValueMemberProperty, value); } }
		public string ChildNodesPath { get { return (string)GetValue(ChildNodesPathProperty); } set { SetValue(ChildNodesPathProperty, value); } }
		public IHierarchicalPathProvider HierarchicalPathProvider { get { return (IHierarchicalPathProvider)GetValue(HierarchicalPathProviderProperty); } set { SetValue(HierarchicalPathProviderProperty, value); } }
		public IPopupSelectionValidator PopupSelectionValidator { get { return (IPopupSelectionValidator)GetValue(PopupSelectionValidatorProperty); } set { SetValue(PopupSelectionValidatorProperty, value); } }
		public PopupTreeListEditItemsProvider ItemsProvider { get { return itemsProvider; } }
		/// <summary>
		/// Without a validator every item may be picked.
		/// </summary>
		public bool CanSelectItem(object item) {
			return PopupSelectionValidator == null || PopupSelectionValidator.CanSelectItem(item);
		}
	}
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
