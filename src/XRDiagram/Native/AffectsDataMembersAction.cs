/*
 * Changes a chart series' data source and swaps its argument, first value, color and tooltip data
 * members in one undoable step. GetDataMembers keeps the series' current members when the chosen
 * source is the one already in effect, and returns empty members otherwise.
 * SetDataSourcePropertyState serves as both the do and the undo function: it records the current
 * source, members and child indices, applies the state it was given, and returns the inverse state
 * for the next pass.
 */
using DevExpress.Diagram.Core.Native;
using DevExpress.Internal;
using DevExpress.XtraReports.Native;
using DiagramItemIndicesHelper = DevExpress.Xpf.Reports.UserDesigner.Native.DiagramItemIndicesHelper;

namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram.Native {
	sealed class AffectsDataMembersAction : AffectsDataMembersBase {
		protected override ISeriesDataMembers GetDataMembers(DevExpress.Diagram.Core.IDiagramItem component, object dataSource)
		{
			var dataSourceProperty = (DevExpress.XtraCharts.Series)((IXRDiagramItem)component).XRObject;
			// A series with no data source of its own uses the chart's effective data source.
			var dataSourceValue = dataSourceProperty.DataSource ?? ((IDataContainer)GetChartDiagramItem(component).XRObject).GetEffectiveDataSource();
			// This is a reference comparison on object. Re-selecting the source already in effect
			// keeps the current members; any other source yields empty SeriesDataMembers.
			if(dataSourceValue == dataSource)
				return new SeriesDataMembers(
					dataSourceProperty.ArgumentDataMember ?? string.Empty,
					dataSourceProperty.ValueDataMembers[0],
					dataSourceProperty.ColorDataMember,
					dataSourceProperty.ToolTipHintDataMember);
			return new SeriesDataMembers();
		}

		protected override DataSourcePropertyState SetDataSourcePropertyState(DataSourcePropertyState state)
		{
			// The old members are captured before anything is overwritten, so the returned state
			// can put them back.
			var seriesDiagramItem = (ChartSeriesBaseDiagramItem)state.Finder.FindItem();
			var series = seriesDiagramItem.XRObject;
			var oldMembers = new SeriesDataMembers(
				series.ArgumentDataMember,
				series.ValueDataMembers[0],
				series.ColorDataMember,
				series.ToolTipHintDataMember);
			var chartDiagramItem = (XRChartDiagramItem)seriesDiagramItem.ParentItem();
			// When the chart is being edited in the chart designer, the report comes from the
			// designer's own chart item.
			XtraReportDiagramItem reportDiagramItem = (chartDiagramItem) is ChartDesigner.Native.DesignerXRChartDiagramItem
				? ChartDesigner.ChartDesigner.GetEditor(chartDiagramItem).XRChartDiagramItem.Report
				: chartDiagramItem.Report;
			// The current source is read before the new one is set; it becomes the value of the
			// inverse state.
			var newDataSourceValue = state.DataSourceProperty.GetValue(seriesDiagramItem);

			var dataSourceFinder = new ChartDataSourceFinder(newDataSourceValue, reportDiagramItem);
			// Indices are stored before the change. On the first pass the incoming state has a
			// null map. On later passes it carries the map from the previous pass, which restores
			// the item order it recorded.
			var map = DiagramItemIndicesHelper.Store(seriesDiagramItem);
			state.DataSourceProperty.SetValue(seriesDiagramItem, state.DataSourceValue.FindItem());
			series.ArgumentDataMember = state.DataMembers.ArgumentDataMember;
			series.ValueDataMembers[0] = state.DataMembers.ValueDataMember;
			series.ColorDataMember = state.DataMembers.ColorDataMember;
			series.ToolTipHintDataMember = state.DataMembers.ToolTipHindDataMember;
			state.Map.Do(x => DiagramItemIndicesHelper.Restore(seriesDiagramItem, x));
			return new DataSourcePropertyState(dataSourceFinder, state.Finder, state.DataSourceProperty, oldMembers, map);
		}
	}
}
