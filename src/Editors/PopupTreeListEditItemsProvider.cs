/*
 * Maps between tree items and their stored values for a drop-down picker, reading every setting
 * from the owner on each call. GetItemByValue searches the item hierarchy by value, while
 * GetDisplayValue and GetValue read a named public instance property, falling back to the item
 * itself when no member name is set.
 */
using System;
using System.Collections.Generic;
using DevExpress.Utils;
using System.Reflection;
using DevExpress.Xpf.Core.Internal;
using DevExpress.Utils.Async.Internal;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Editors.Services;
using DevExpress.Utils.Extensions;

namespace DevExpress.Xpf.Reports.UserDesigner.Editors {
	public class PopupTreeListEditItemsProvider {
		readonly IPopupTreeListEditItemsProviderOwner owner;
		/// <summary>
		/// Each thread gets its own helper, created lazily by the property below, because a
		/// thread-static field's value is never shared across threads.
		/// </summary>
		[ThreadStatic]
		static ReflectionHelper reflectionHelper;
		static ReflectionHelper ReflectionHelper {
			get {
				return reflectionHelper ?? (reflectionHelper = new ReflectionHelper());
			}
		}
		public PopupTreeListEditItemsProvider(IPopupTreeListEditItemsProviderOwner owner) {
			Guard.ArgumentNotNull(owner, "owner");
			this.owner = owner;
		}
		public object GetItemByValue(object value) {
			// A fresh locator per call means changes to the owner's items, value member or child
			// path apply at once; the cast throws if ItemsSource isn't an IEnumerable<object>.
			HierarchicalDataLocator locator = new HierarchicalDataLocator((IEnumerable<object>)owner.ItemsSource, owner.ValueMember, owner.ChildNodesPath, null, owner.HierarchicalPathProvider);
			object item = locator.FindItemByValue(value);
			return item;
		}
		public object GetDisplayValue(object item) {
			if (item == null) {
				return null;
			}
			if (string.IsNullOrEmpty(owner.DisplayMember)) {
				return item;
			}
			return ReflectionHelper.GetPropertyValue(item, owner.DisplayMember, BindingFlags.Instance | BindingFlags.Public);
		}
		public object GetValue(object item) {
			if (item == null) {
				return null;
			}
			if (string.IsNullOrEmpty(owner.ValueMember)) {
				return item;
			}
			return ReflectionHelper.GetPropertyValue(item, owner.ValueMember, BindingFlags.Instance | BindingFlags.Public);
		}
	}
}
