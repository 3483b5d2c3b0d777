/*
 * Item finder that resolves a chart data source. An ordinary source is returned as it was given.
 * An IChartDataSource is located through the report model's finder, and each lookup returns the
 * XRPivotGrid of the found item.
 */
using System.ComponentModel;
using DevExpress.Data.ChartDataSources;
using DevExpress.Diagram.Core.Native;
using DevExpress.XtraReports.UI;
namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram.Native {
	internal class ChartDataSourceFinder : IItemFinder<object> {
		readonly object dataSource;
		readonly XtraReportDiagramItem reportDiagramItem;
		readonly DiagramItemFinder pivotGridDataSourceFinder;
		public ChartDataSourceFinder(object dataSource, XtraReportDiagramItem reportDiagramItem)
		{
			this.dataSource = dataSource;
			this.reportDiagramItem = reportDiagramItem;
			// Chart data sources must also be IComponent, or this cast throws.
			if(  dataSource is IChartDataSource )
				pivotGridDataSourceFinder = reportDiagramItem.Factory.GetModel((IComponent)dataSource).GetFinder();
		}
		#region IItemFinder<object> Members
		public object FindItem()
		{
			if(pivotGridDataSourceFinder == null)
				return dataSource;
			// Resolving through the model finder each time returns the pivot grid as it currently
			// exists in the report.
			return pivotGridDataSourceFinder.FindItem().GetXRObject<XRPivotGrid>();
		}
		#endregion
	}
}
