/*
 * Builds the chart designer's gallery contents for adding indicators, adding series and changing a
 * series' view type, and turns the item a user picks into the object the gallery returns.
 * Indicator items come from reflection over the charts assembly, sorted by type name, with the
 * Fibonacci indicator split into one item per kind. Series items are fixed lists of view types
 * grouped under localized captions, each with a name and image looked up in SeriesViewFactory. The
 * view-type changer shares the series groups and differs only in returning the picked ViewType
 * unchanged instead of a new Series.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DevExpress.XtraCharts;
using System.Reflection;
using DevExpress.XtraCharts.Native;
using DevExpress.XtraCharts.Localization;
using DevExpress.Mvvm.UI.Native;
using DevExpress.Xpf.Reports.UserDesigner.Localization;
using DevExpress.Xpf.Reports.UserDesigner.Native;

namespace DevExpress.Xpf.Reports.UserDesigner.ChartDesigner.Native {
	/// <summary>
	/// Gallery of indicators. Each item's value is either a concrete indicator Type or a
	/// FibonacciIndicatorKind, and ConvertSelectedItem below handles both forms.
	/// </summary>
	public class AddIndicatorControl : ChartDesignerGalleryControlBase {
		/// <summary>
		/// All indicators sit in one group whose caption is null, so the group caption is hidden by
		/// default.
		/// </summary>
		static AddIndicatorControl() {
			DependencyPropertyRegistrator<AddIndicatorControl>.New().
				OverrideMetadata(IsGroupCaptionVisibleProperty, DevExpress.Utils.DefaultBoolean.False);
		}
		protected override IEnumerable<ChartElementGroup> CreateGroups() {
			var groups = new List<ChartElementGroup>();
			// Sorting by simple type name fixes the gallery order, and the three Fibonacci items
			// stay together at the position of the name FibonacciIndicator.
			var types = GetIndicatorTypes().ToList();
			types.Sort(new TypeComparer());
			var items = new List<ChartElementItem>();
			foreach(var type in types) {
				// FibonacciIndicator is offered as three items that carry a kind instead of a
				// type, since that one class covers arcs, fans and retracement.
				if(type == typeof(FibonacciIndicator)) {
					items.Add(new ChartElementItem(ChartLocalizer.GetString(DevExpress.XtraCharts.Localization.ChartStringId.IndFibonacciArcs), null, FibonacciIndicatorKind.FibonacciArcs));
					items.Add(new ChartElementItem(ChartLocalizer.GetString(DevExpress.XtraCharts.Localization.ChartStringId.IndFibonacciFans), null, FibonacciIndicatorKind.FibonacciFans));
					items.Add(new ChartElementItem(ChartLocalizer.GetString(DevExpress.XtraCharts.Localization.ChartStringId.IndFibonacciRetracement), null, FibonacciIndicatorKind.FibonacciRetracement));
				}
				else {
					// The caption ID is found by name: "Ind" followed by the type's simple name.
					// Enum.Parse throws ArgumentException when ChartStringId has no such member.
					var stringId = (DevExpress.XtraCharts.Localization.ChartStringId)Enum.Parse(typeof(DevExpress.XtraCharts.Localization.ChartStringId), "Ind" + type.Name);
					items.Add(new ChartElementItem(ChartLocalizer.GetString(stringId), null, type));
				}
			}
			groups.Add(new ChartElementGroup(null, items));
			return groups;
		}
		/// <summary>
		/// A Type is instantiated through its public parameterless constructor, a kind builds a
		/// FibonacciIndicator of that kind, and any other value yields null.
		/// </summary>
		protected override object ConvertSelectedItem(object item) {
			if(item is Type)
				return (Indicator)Activator.CreateInstance((Type)item);
			else if(item is FibonacciIndicatorKind)
				return new FibonacciIndicator((FibonacciIndicatorKind)item);
			else
				return null;
		}
		/// <summary>
		/// Scans only the assembly that defines Chart and keeps concrete subclasses of Indicator.
		/// Indicator itself is left out because IsSubclassOf is false for the same type.
		/// </summary>
		static IEnumerable<Type> GetIndicatorTypes() {
			var assembly = Assembly.GetAssembly(typeof(DevExpress.XtraCharts.Native.Chart));
			return assembly.GetTypes().Where(type => type.IsSubclassOf(typeof(Indicator)) && !type.IsAbstract);
		}
		/// <summary>
		/// Orders types by Name alone, ignoring namespace, using culture-sensitive string.Compare.
		/// </summary>
		class TypeComparer : IComparer<Type> {
			int IComparer<Type>.Compare(Type x, Type y) { return string.Compare(x.Name, y.Name); }
		}
	}
	/// <summary>
	/// Gallery of series view types, where choosing one creates an unnamed Series with that view.
	/// </summary>
	public class AddSeriesControl : ChartDesignerGalleryControlBase {
		protected override object ConvertSelectedItem(object item) {
			// Throws if the picked item is not a ViewType.
			DevExpress.Utils.Guard.ArgumentMatchType<ViewType>(item, "item");
			return new Series(string.Empty, (ViewType)item);
		}
		protected override IEnumerable<ChartElementGroup> CreateGroups() {
			var groups = new List<ChartElementGroup>();
			// Groups are appended in call order, which becomes their order in the returned list,
			// and within a group items keep the order of the arguments.
			RegisterGroup(groups, ReportDesignerStringId.ChartDesigner_AddSeriesGallery_BarSeriesGroup,
				ViewType.Bar, ViewType.StackedBar, ViewType.FullStackedBar,
				ViewType.SideBySideStackedBar, ViewType.SideBySideFullStackedBar);
			RegisterGroup(groups, ReportDesignerStringId.ChartDesigner_AddSeriesGallery_BarSeries3DGroup,
				ViewType.Bar3D, ViewType.StackedBar3D, ViewType.FullStackedBar3D,
				ViewType.ManhattanBar, ViewType.SideBySideStackedBar3D, ViewType.SideBySideFullStackedBar3D);
			RegisterGroup(groups, ReportDesignerStringId.ChartDesigner_AddSeriesGallery_PointAndBubbleSeriesGroup,
				ViewType.Point, ViewType.Bubble);
			RegisterGroup(groups, ReportDesignerStringId.ChartDesigner_AddSeriesGallery_LineSeriesGroup,
				ViewType.Line, ViewType.StepLine, ViewType.Spline,
				ViewType.ScatterLine, ViewType.SwiftPlot, ViewType.StackedLine,
				ViewType.FullStackedLine);
			RegisterGroup(groups, ReportDesignerStringId.ChartDesigner_AddSeriesGallery_LineSeries3DGroup,
				ViewType.Line3D, ViewType.StackedLine3D, ViewType.FullStackedLine3D,
				ViewType.StepLine3D, ViewType.Spline3D);
			RegisterGroup(groups, ReportDesignerStringId.ChartDesigner_AddSeriesGallery_AreaSeriesGroup,
				ViewType.Area, ViewType.StackedArea, ViewType.FullStackedArea,
				ViewType.StackedStepArea, ViewType.FullStackedStepArea, ViewType.StepArea,
				ViewType.SplineArea, ViewType.StackedSplineArea, ViewType.FullStackedSplineArea);
			RegisterGroup(groups, ReportDesignerStringId.ChartDesigner_AddSeriesGallery_AreaSeries3DGroup,
				ViewType.Area3D, ViewType.StackedArea3D, ViewType.FullStackedArea3D,
				ViewType.StepArea3D, ViewType.SplineArea3D,
				ViewType.StackedSplineArea3D, ViewType.FullStackedSplineArea3D);
			RegisterGroup(groups, ReportDesignerStringId.ChartDesigner_AddSeriesGallery_RangeSeriesGroup,
			ViewType.RangeBar, ViewType.SideBySideRangeBar, ViewType.RangeArea, ViewType.RangeArea3D);
			RegisterGroup(groups, ReportDesignerStringId.ChartDesigner_AddSeriesGallery_PieAndDoughnutSeriesGroup,
				ViewType.Pie, ViewType.Doughnut, ViewType.NestedDoughnut,
				ViewType.Pie3D, ViewType.Doughnut3D);
			RegisterGroup(groups, ReportDesignerStringId.ChartDesigner_AddSeriesGallery_FunnelSeriesGroup,
				ViewType.Funnel, ViewType.Funnel3D);
			RegisterGroup(groups, ReportDesignerStringId.ChartDesigner_AddSeriesGallery_RadarSeriesGroup,
				ViewType.RadarPoint, ViewType.RadarLine, ViewType.ScatterRadarLine,
				ViewType.RadarArea, ViewType.RadarRangeArea);
			RegisterGroup(groups, ReportDesignerStringId.ChartDesigner_AddSeriesGallery_PolarSeriesGroup,
				ViewType.PolarPoint, ViewType.PolarLine, ViewType.ScatterPolarLine,
				ViewType.PolarArea, ViewType.PolarRangeArea);
			RegisterGroup(groups, ReportDesignerStringId.ChartDesigner_AddSeriesGallery_FinancialSeriesGroup,
				ViewType.Stock, ViewType.CandleStick);
			RegisterGroup(groups, ReportDesignerStringId.ChartDesigner_AddSeriesGallery_GanttSeriesGroup,
				ViewType.Gantt, ViewType.SideBySideGantt);
			return groups;
		}
		/// <summary>
		/// Builds one captioned group. For each view type the display name comes from
		/// SeriesViewFactory, and the image comes from SeriesViewImages at the position the type
		/// holds in SeriesViewFactory.ViewTypes, so those two arrays must line up. A type missing
		/// from ViewTypes gives index -1.
		/// </summary>
		static void RegisterGroup(IList<ChartElementGroup> groupedItems, ReportDesignerStringId stringId, params ViewType[] viewTypes) {
			var items = new List<ChartElementItem>();
			foreach(ViewType viewType in viewTypes) {
				var valueName = SeriesViewFactory.GetStringID(viewType);
				var index = Array.IndexOf(SeriesViewFactory.ViewTypes, viewType);
				var imageSource = WinImageHelper.GetImageSource(SeriesViewFactory.SeriesViewImages[index]);
				items.Add(new ChartElementItem(valueName, imageSource, viewType));
			}
			groupedItems.Add(new ChartElementGroup(ReportDesignerLocalizer.GetString(stringId), items));
		}
	}
	/// <summary>
	/// Offers the same grouped view types as AddSeriesControl but returns the picked ViewType
	/// itself rather than a new Series.
	/// </summary>
	public class ChangeSeriesViewTypeControl : AddSeriesControl {
		protected override object ConvertSelectedItem(object item) {
			DevExpress.Utils.Guard.ArgumentMatchType<ViewType>(item, "item");
			return item;
		}
	}
}
