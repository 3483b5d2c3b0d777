/*
 * Sets a property on a diagram item inside an undoable transaction and keeps item indices intact.
 * One step function serves as both do and undo. It finds the item through a stored finder, records
 * the old value and current index map, sets the new value, and then restores indices from the map
 * it was given. Each call returns the state for the reverse step.
 */
using System.Collections.Generic;
using DevExpress.Diagram.Core;
using DevExpress.Diagram.Core.Native;
using DevExpress.Mvvm.Native;
using DevExpress.Xpf.Reports.UserDesigner.Native;
namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram.Native {
	internal static class SetPropertyWithIndicesRestoreHelper {
		/// <summary>
		/// Holds the value to set, the index map to restore, the finder that locates the item, and
		/// the property.
		/// </summary>
		private class SetPropertyState {
			public readonly object Value;
			public readonly IDictionary<DiagramItemFinderPath, IList<int>> Map;
			public readonly DiagramItemFinder Finder;
			public readonly System.ComponentModel.PropertyDescriptor Property;
			public SetPropertyState(object value, IDictionary<DiagramItemFinderPath, IList<int>> map, DiagramItemFinder finder, System.ComponentModel.PropertyDescriptor property) {
				Value = value;
				Map = map;
				Finder = finder;
				Property = property;
			}
		}
		internal static void SetProperty(DevExpress.Utils.ITransaction transaction, IDiagramItem component, System.ComponentModel.PropertyDescriptor property, object value) {
			// The map starts null, so the first run sets the value without restoring any indices.
			var state = new SetPropertyState(value, null, component.GetFinder(), property);
			transaction.Execute(state, SetSeriesDataMemberProperty, SetSeriesDataMemberProperty);
		}
		static SetPropertyState SetSeriesDataMemberProperty(SetPropertyState state) {
			// The item is looked up through the finder on every run rather than held directly.
			var component = state.Finder.FindItem();
			object value = state.Property.GetValue(component);
			// Stored before the change so the reverse step can put items back in their earlier
			// order.
			IDictionary<DiagramItemFinderPath, IList<int>> storedMap = DiagramItemIndicesHelper.Store(component);
			state.Property.SetValue(component, state.Value);
			state.Map.Do(
					(IDictionary<DiagramItemFinderPath, IList<int>> map) => DiagramItemIndicesHelper.Restore(component, map));
			// The old value and stored map become the state for the opposite step, so do and undo
			// alternate.
			return new SetPropertyState(value, storedMap, state.Finder, state.Property);
		}
	}
}
