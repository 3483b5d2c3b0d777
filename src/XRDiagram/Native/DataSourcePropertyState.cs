/*
 * Immutable state passed between the do and undo passes of a data-source change. It carries a
 * finder for the source to apply, the item finder, the property, the data members to apply, and
 * the indices map to restore, which is null on the first pass.
 */
using System.Collections.Generic;
using System.ComponentModel;
using DevExpress.Diagram.Core.Native;
namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram.Native {
	internal class DataSourcePropertyState {
		public readonly ChartDataSourceFinder DataSourceValue;
		public readonly PropertyDescriptor DataSourceProperty;
		public readonly DiagramItemFinder Finder;
		public readonly ISeriesDataMembers DataMembers;
		public readonly IDictionary<DiagramItemFinderPath, IList<int>> Map;
		public DataSourcePropertyState(ChartDataSourceFinder dataSourceValue, DiagramItemFinder finder, PropertyDescriptor dataSourceProperty, ISeriesDataMembers dataMembers, IDictionary<DiagramItemFinderPath, IList<int>> map)
		{
			DataSourceValue = dataSourceValue;
			Finder = finder;
			DataSourceProperty = dataSourceProperty;
			DataMembers = dataMembers;
			Map = map;
		}
	}
}
