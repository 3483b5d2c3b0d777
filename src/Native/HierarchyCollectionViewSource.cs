/*
 * A view over a hierarchy of items for tree-like lists: the root items come from ItemsSource, the
 * children of an item from its property named by ChildrenPath, and FilterPredicate, when set,
 * hides the items it rejects on every level.
 */
using System;
using System.Collections;
using System.Linq;
using System.Windows;

namespace DevExpress.Xpf.Reports.UserDesigner.Native {
	public class HierarchyCollectionViewSource : Freezable {
		public static readonly DependencyProperty ItemsSourceProperty = DependencyProperty.Register("ItemsSource", typeof(IEnumerable), typeof(HierarchyCollectionViewSource),
			new PropertyMetadata(null, (d, e) => ((HierarchyCollectionViewSource)d).RaiseChanged()));
		public static readonly DependencyProperty ChildrenPathProperty = DependencyProperty.Register("ChildrenPath", typeof(string), typeof(HierarchyCollectionViewSource),
			new PropertyMetadata(null, (d, e) => ((HierarchyCollectionViewSource)d).RaiseChanged()));
		public static readonly DependencyProperty FilterPredicateProperty = DependencyProperty.Register("FilterPredicate", typeof(Predicate<object>), typeof(HierarchyCollectionViewSource),
			new PropertyMetadata(null, (d, e) => ((HierarchyCollectionViewSource)d).RaiseChanged()));
		public IEnumerable ItemsSource {
			get { return (IEnumerable)GetValue(ItemsSourceProperty); }
			set { SetValue(ItemsSourceProperty, value); }
		}
		public string ChildrenPath {
			get { return (string)GetValue(ChildrenPathProperty); }
			set { SetValue(ChildrenPathProperty, value); }
		}
		public Predicate<object> FilterPredicate {
			get { return (Predicate<object>)GetValue(FilterPredicateProperty); }
			set { SetValue(FilterPredicateProperty, value); }
		}
		/// <summary>
		/// Raised when the items, the children path or the filter change, so the lists rebuild.
		/// </summary>
		public event EventHandler Changed;
		void RaiseChanged() {
			if(Changed != null)
				Changed(this, EventArgs.Empty);
		}
		public IEnumerable Items { get { return Filter(ItemsSource); } }
		public IEnumerable GetChildren(object item) {
			if(item == null || string.IsNullOrEmpty(ChildrenPath))
				return Enumerable.Empty<object>();
			var property = item.GetType().GetProperty(ChildrenPath);
			return Filter(property == null ? null : property.GetValue(item, null) as IEnumerable);
		}
		IEnumerable Filter(IEnumerable items) {
			if(items == null)
				return Enumerable.Empty<object>();
			var predicate = FilterPredicate;
			return predicate == null ? items : items.Cast<object>().Where(x => predicate(x)).ToArray();
		}
		protected override Freezable CreateInstanceCore() {
			return new HierarchyCollectionViewSource();
		}
	}
}
