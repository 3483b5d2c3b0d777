/*
 * Chart-level variant of the data-source change. Besides the source and the series template's
 * argument, first value, color and tooltip members, it also swaps the chart's SeriesDataMember.
 * GetDataMembers chooses in this order: an IChartDataSource supplies series, argument and value
 * members with empty color and tooltip; a source equal to the chart's effective source keeps the
 * current members; anything else gives empty ChartDataMembers. As in the series variant,
 * SetDataSourcePropertyState applies a state and returns its inverse.
 */
using DevExpress.Data.ChartDataSources;
using DevExpress.Diagram.Core;
using DevExpress.Diagram.Core.Native;
using DevExpress.Internal;
using DevExpress.XtraReports.Native;
using DevExpress.Xpf.Reports.UserDesigner.ChartDesigner.Native;
using ReportExtensions = DevExpress.Xpf.Reports.UserDesigner.Native.ReportExtensions;
using DiagramItemIndicesHelper = DevExpress.Xpf.Reports.UserDesigner.Native.DiagramItemIndicesHelper;
namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram.Native {
	sealed class AffectsSeriesDataMemberAction : AffectsDataMembersBase {
		protected override DataSourcePropertyState SetDataSourcePropertyState(DataSourcePropertyState state)
		{
			var chartDiagramItem = (XRChartDiagramItem)state.Finder.FindItem();
			// Data members are written to the series template, not to individual series.
			var series = chartDiagramItem.XRObject.SeriesTemplate;
			// A null SeriesDataMember is recorded as an empty string.
			var oldMembers = new ChartDataMembers(
				chartDiagramItem.XRObject.SeriesDataMember ?? string.Empty,
				series.ArgumentDataMember,
				series.ValueDataMembers[0],
				series.ColorDataMember,
				series.ToolTipHintDataMember);
			XtraReportDiagramItem reportDiagramItem = (chartDiagramItem) is ChartDesigner.Native.DesignerXRChartDiagramItem
				? ChartDesigner.ChartDesigner.GetEditor(chartDiagramItem).XRChartDiagramItem.Report
				: chartDiagramItem.Report;
			var newDataSourceValue = state.DataSourceProperty.GetValue(chartDiagramItem);

			var dataSourceFinder = new ChartDataSourceFinder(newDataSourceValue, reportDiagramItem);
			var map = DiagramItemIndicesHelper.Store(chartDiagramItem);
			state.DataSourceProperty.SetValue(chartDiagramItem, state.DataSourceValue.FindItem());
			// The cast to IChartDataMembers relies on states here being built from
			// ChartDataMembers, which both GetDataMembers and this method do. SeriesDataMember is
			// bound to the data source finder together with the member name.
			XRDiagramItemProperties.SeriesDataMember.SetValue(chartDiagramItem, new ReportExtensions.BindingData(state.DataSourceValue, ((IChartDataMembers)state.DataMembers).SeriesDataMember));
			series.ArgumentDataMember = state.DataMembers.ArgumentDataMember;
			series.ValueDataMembers[0] = state.DataMembers.ValueDataMember;
			series.ColorDataMember = state.DataMembers.ColorDataMember;
			series.ToolTipHintDataMember = state.DataMembers.ToolTipHindDataMember;
			// The first pass carries a null map; undo and redo passes restore the indices stored
			// by the previous pass.
			state.Map.Do(x => DiagramItemIndicesHelper.Restore(chartDiagramItem, x));
			return new DataSourcePropertyState(dataSourceFinder, state.Finder, state.DataSourceProperty, oldMembers, map);

		}
		protected override ISeriesDataMembers GetDataMembers(DevExpress.Diagram.Core.IDiagramItem component, object dataSource)
		{
			// A chart data source is checked first, so its own members win even when it is already
			// the chart's source.
			var chartDataSource = dataSource as IChartDataSource;
			if(chartDataSource != null)
				return new ChartDataMembers(
					chartDataSource.SeriesDataMember,
					chartDataSource.ArgumentDataMember,
					chartDataSource.ValueDataMember,
					string.Empty,
					string.Empty);
			var chart = GetChartDiagramItem(component).XRObject;
			// Reference comparison: only the exact source already in effect keeps the current
			// members.
			if(((IDataContainer)chart).GetEffectiveDataSource() == dataSource) {
				return new ChartDataMembers(
					chart.SeriesDataMember ?? string.Empty,
					chart.SeriesTemplate.ArgumentDataMember,
					chart.SeriesTemplate.ValueDataMembers[0],
					chart.SeriesTemplate.ColorDataMember,
					chart.SeriesTemplate.ToolTipHintDataMember);
			}
			return new ChartDataMembers();
		}
	}
}
