/*
 * Base for actions where changing a chart's or a series' data source must also rewrite its data
 * members. SetPropertyValues matches values to components by position. For each pair,
 * SetDataSourceProperty builds a DataSourcePropertyState and passes it to transaction.Execute,
 * using the subclass's SetDataSourcePropertyState for both directions. Each call applies one state
 * and returns its inverse. Resetting goes through the shared multi-item reset and does not touch
 * data members.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using DevExpress.Diagram.Core;
using DevExpress.Diagram.Core.Native;
using DevExpress.Utils;
namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram.Native {
	abstract class AffectsDataMembersBase : ICustomAction {
		#region ICustomAction
		void ICustomAction.ResetPropertyValues<TRoot, T>(IDiagramControl diagram, ITransaction rootTransaction, bool allowMerge, IEnumerable<TRoot> components, PropertyDescriptor property, Func<TRoot, IItemFinder<TRoot>> getFinder, Func<TRoot, T> getComponent)
		{
			SelectionActions.ExecuteInTransaction(diagram, rootTransaction, allowMerge, transaction => {
				PropertyActions.ResetMultipleItemsPropertyValues(transaction, components, property, getFinder, getComponent);
			});
		}
		void ICustomAction.SetPropertyValues<TRoot, T>(IDiagramControl diagram, ITransaction rootTransaction, bool allowMerge, IEnumerable<TRoot> components, PropertyDescriptor property, IEnumerable<object> values, Func<TRoot, IItemFinder<TRoot>> getFinder, Func<TRoot, T> getComponent)
		{
			SelectionActions.ExecuteInTransaction(diagram, rootTransaction, allowMerge, transaction => {
				int valueIndex = 0;
				var valueArray = values.ToArray();
				// Values are matched by position; fewer values than components makes the array
				// index throw.
				foreach (var component in components) {
					var diagramItem = (IDiagramItem)component;
					SetDataSourceProperty(transaction, diagramItem, property, valueArray[valueIndex++]);
				}
			});
		}

		/// <summary>
		/// The members for the new source are computed before any change is made, because
		/// subclasses compare them against the source currently in effect.
		/// </summary>
		internal void SetDataSourceProperty(ITransaction transaction, IDiagramItem component, PropertyDescriptor property, object dataSourceValue)
		{
			ISeriesDataMembers dataMembers = GetDataMembers(component, dataSourceValue);
			XRChartDiagramItem diagramItem = GetChartDiagramItem(component);
			XtraReportDiagramItem reportDiagramItem = diagramItem is ChartDesigner.Native.DesignerXRChartDiagramItem
				? ChartDesigner.ChartDesigner.GetEditor(diagramItem).XRChartDiagramItem.Report
				: diagramItem.Report;
			// A finder is stored instead of the raw value. For IChartDataSource values it looks up
			// the pivot grid again through the report model on each pass.
			var dataSourceFinder = new ChartDataSourceFinder(dataSourceValue, reportDiagramItem);
			// The state starts with a null map, so the first pass only stores indices and does not
			// restore any.
			var state = new DataSourcePropertyState(dataSourceFinder, component.GetFinder(), property, dataMembers, null);
			transaction.Execute(state, SetDataSourcePropertyState, SetDataSourcePropertyState, null);
		}
		/// <summary>
		/// The component is either the chart item itself or a series whose parent is the chart
		/// item; any other type throws InvalidCastException.
		/// </summary>
		protected static XRChartDiagramItem GetChartDiagramItem(IDiagramItem component)
		{
			var chart = component as XRChartDiagramItem;
			return chart ?? (XRChartDiagramItem)((ChartSeriesBaseDiagramItem)component).ParentItem();
		}
		#endregion

		/// <summary>
		/// Must apply the given state and return the state that undoes it.
		/// </summary>
		protected abstract DataSourcePropertyState SetDataSourcePropertyState(DataSourcePropertyState state);
		protected abstract ISeriesDataMembers GetDataMembers(IDiagramItem component, object dataSource);

	}

}
