/*
 * Sets a property on chart series items inside a transaction while keeping the indices of the
 * items under the owning chart. Each component gets a SetPropertyState holding the value and the
 * finders of the series and its chart. transaction.Execute runs SetProperty for both do and undo.
 * SetProperty records the old value and the chart's indices, applies the value, restores any
 * indices carried over from the previous pass, and returns the inverse state.
 */
using System.ComponentModel;
using System.Linq;
using DevExpress.Diagram.Core;
using DevExpress.Diagram.Core.Native;
using DevExpress.Mvvm.Native;
using DevExpress.Utils;
using DiagramItemIndicesHelper = DevExpress.Xpf.Reports.UserDesigner.Native.DiagramItemIndicesHelper;
namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram.Native {
	sealed class AffectsSeriesVisibleAction : ICustomAction {
		#region ICustomAction
		void ICustomAction.SetPropertyValues<TRoot, T>(IDiagramControl diagram, ITransaction rootTransaction, bool allowMerge, System.Collections.Generic.IEnumerable<TRoot> components, PropertyDescriptor property, System.Collections.Generic.IEnumerable<object> values, System.Func<TRoot, IItemFinder<TRoot>> getFinder, System.Func<TRoot, T> getComponent) {
			SelectionActions.ExecuteInTransaction(diagram, rootTransaction, allowMerge, transaction => {
				int valueIndex = 0;
				var valueArray = values.ToArray();
				foreach(var component in components) {
					// The item comes from getComponent, not from the root; it must be a
					// ChartSeriesBaseDiagramItem.
					var diagramItem = (ChartSeriesBaseDiagramItem)(object)getComponent(component);
					var chart = diagramItem.Chart;
					// The map starts as null, so the first pass stores indices but restores none.
					var state = new SetPropertyState(valueArray[valueIndex++], null, diagramItem.GetFinder(), property, chart.GetFinder());
					transaction.Execute(state, SetProperty, SetProperty, null);
				}
			});
		}
		/// <summary>
		/// Items are looked up through finders on every pass rather than held directly.
		/// </summary>
		private static SetPropertyState SetProperty(SetPropertyState state)
		{
			var diagramItem = state.Finder.FindItem();
			var value = state.Property.GetValue(diagramItem);
			var owner = state.Owner.FindItem();
			var map = DiagramItemIndicesHelper.Store(owner);
			state.Property.SetValue(diagramItem, state.Value);
			// On undo or redo the map from the previous pass puts the chart's child indices back
			// as they were before that pass.
			state.Map.Do(x => DiagramItemIndicesHelper.Restore(owner, x));
			return new SetPropertyState(value, map, diagramItem.GetFinder(), state.Property, state.Owner);
		}
		void ICustomAction.ResetPropertyValues<TRoot, T>(IDiagramControl diagram, ITransaction rootTransaction, bool allowMerge, System.Collections.Generic.IEnumerable<TRoot> components, PropertyDescriptor property, System.Func<TRoot, IItemFinder<TRoot>> getFinder, System.Func<TRoot, T> getComponent) {
			SelectionActions.ExecuteInTransaction(diagram, rootTransaction, allowMerge, transaction => {
				PropertyActions.ResetMultipleItemsPropertyValues(transaction, components, property,getFinder,getComponent);
			});
		}
		#endregion

		/// <summary>
		/// Immutable step data. Value is the value to apply, Map holds the indices to restore (null
		/// on the first pass), Finder locates the series, and Owner locates the chart whose child
		/// indices are stored and restored.
		/// </summary>
		sealed class SetPropertyState {
			public readonly object Value;
			public readonly System.Collections.Generic.IDictionary<DiagramItemFinderPath, System.Collections.Generic.IList<int>> Map;
			public readonly DiagramItemFinder Finder;
			public readonly PropertyDescriptor Property;
			public readonly DiagramItemFinder Owner;
			public SetPropertyState(object value, System.Collections.Generic.IDictionary<DiagramItemFinderPath, System.Collections.Generic.IList<int>> map, DiagramItemFinder finder, PropertyDescriptor property, DiagramItemFinder owner)
			{
				Value = value;
				Map = map;
				Finder = finder;
				Property = property;
				Owner = owner;
			}
		}
	}
}
