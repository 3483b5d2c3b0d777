/*
 * Finds an item in a tree of items by its value. The value of an item is its property named by
 * the value member (or the item itself); children come from the property named by the children
 * path, or from a child nodes selector. With a path provider the search follows the value's path
 * from the root level down, one level per path step; without one it searches the whole tree.
 * HierarchicalPath is such a path: the values of the items from the root down to the item.
 * BindingDataHierarchicalPathProvider gives the path of a field list binding: the data source, then
 * each member of the dotted member path in turn.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Reports.UserDesigner.Native.ReportExtensions;

namespace DevExpress.Xpf.Reports.UserDesigner.Editors {
	public class HierarchicalPath : IEnumerable<object> {
		readonly object[] values;
		public HierarchicalPath(IEnumerable<object> values) {
			this.values = values.ToArray();
		}
		public int Count { get { return values.Length; } }
		public object this[int index] { get { return values[index]; } }
		public IEnumerator<object> GetEnumerator() { return ((IEnumerable<object>)values).GetEnumerator(); }
		IEnumerator IEnumerable.GetEnumerator() { return values.GetEnumerator(); }
	}
	public class BindingDataHierarchicalPathProvider : IHierarchicalPathProvider {
		/// <summary>
		/// For example (source, "Orders.Customer") gives (source, ""), (source, "Orders"),
		/// (source, "Orders.Customer"). Anything but a binding has no path.
		/// </summary>
		public HierarchicalPath GetItemPath(object itemValue) {
			var bindingData = itemValue as BindingData;
			if(bindingData == null)
				return null;
			var steps = new List<object> { new BindingData(bindingData.Source, string.Empty) };
			if(!string.IsNullOrEmpty(bindingData.Member)) {
				string[] parts = bindingData.Member.Split('.');
				for(int i = 1; i <= parts.Length; i++)
					steps.Add(new BindingData(bindingData.Source, string.Join(".", parts, 0, i)));
			}
			return new HierarchicalPath(steps);
		}
	}
	public class HierarchicalDataLocator {
		readonly IEnumerable items;
		readonly string valueMember;
		readonly string childNodesPath;
		readonly IChildNodesSelector childNodesSelector;
		readonly IHierarchicalPathProvider pathProvider;
		public HierarchicalDataLocator(IEnumerable items, string valueMember, string childNodesPath, IChildNodesSelector childNodesSelector, IHierarchicalPathProvider pathProvider) {
			this.items = items;
			this.valueMember = valueMember;
			this.childNodesPath = childNodesPath;
			this.childNodesSelector = childNodesSelector;
			this.pathProvider = pathProvider;
		}
		/// <summary>
		/// Null when no item has the value.
		/// </summary>
		public object FindItemByValue(object value) {
			if(items == null)
				return null;
			var path = pathProvider != null ? pathProvider.GetItemPath(value) : null;
			return path != null ? FindByPath(path) : FindInTree(items, value);
		}
		object FindByPath(HierarchicalPath path) {
			IEnumerable level = items;
			object found = null;
			foreach(object step in path) {
				found = level == null ? null : level.Cast<object>().FirstOrDefault(x => Equals(GetValue(x), step));
				if(found == null)
					return null;
				level = GetChildren(found);
			}
			return found;
		}
		object FindInTree(IEnumerable level, object value) {
			foreach(object item in level) {
				if(Equals(GetValue(item), value))
					return item;
				var children = GetChildren(item);
				var found = children == null ? null : FindInTree(children, value);
				if(found != null)
					return found;
			}
			return null;
		}
		object GetValue(object item) {
			if(item == null || string.IsNullOrEmpty(valueMember))
				return item;
			var property = item.GetType().GetProperty(valueMember, BindingFlags.Instance | BindingFlags.Public);
			return property == null ? null : property.GetValue(item, null);
		}
		IEnumerable GetChildren(object item) {
			if(childNodesSelector != null)
				return childNodesSelector.SelectChildren(item);
			if(item == null || string.IsNullOrEmpty(childNodesPath))
				return null;
			var property = item.GetType().GetProperty(childNodesPath, BindingFlags.Instance | BindingFlags.Public);
			return property == null ? null : property.GetValue(item, null) as IEnumerable;
		}
	}
}
