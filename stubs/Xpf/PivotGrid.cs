// Plain stand-in for the framework's types (DevExpress.Xpf.PivotGrid), written from the library's calls.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using DevExpress.Data.Filtering;
using DevExpress.Utils;
using DevExpress.XtraPivotGrid;
using XPivot = DevExpress.XtraPivotGrid;

namespace DevExpress.Xpf.PivotGrid {
    public enum FieldArea { RowArea, ColumnArea, FilterArea, DataArea }
    [Flags] public enum FieldAllowedAreas { None = 0, RowArea = 1, ColumnArea = 2, FilterArea = 4, DataArea = 8, All = 15 }
    public enum FieldGroupInterval { Default, Date, DateDay, DateDayOfWeek, DateDayOfYear, DateWeekOfMonth, DateWeekOfYear, DateMonth, DateQuarter, DateYear, YearAge, MonthAge, WeekAge, DayAge, Alphabetical, Numeric, Hour, Custom, Minute, Second, DateMonthYear, DateQuarterYear, DateHour, DateHourMinute, DateHourMinuteSecond }
    public enum FieldSortMode { Default, Value, DisplayText, Custom, Key, ID, None, DimensionAttribute }
    public enum FieldSortOrder { Ascending, Descending }
    public enum FieldSummaryType { Count, Sum, Min, Max, Average, StdDev, StdDevp, Var, Varp, Custom }
    public enum FieldSummaryDisplayType { Default, AbsoluteVariation, PercentVariation, PercentOfColumn, PercentOfRow, PercentOfColumnGrandTotal, PercentOfRowGrandTotal, PercentOfGrandTotal, RankInColumnSmallestToLargest, RankInRowSmallestToLargest, RankInColumnLargestToSmallest, RankInRowLargestToSmallest, Index }
    public enum FieldTopValueType { Absolute, Percent, Sum }
    public enum FieldTotalsVisibility { AutomaticTotals, CustomTotals, None }
    public enum FieldUnboundColumnType { Bound, Integer, Decimal, DateTime, String, Boolean, Object }
    public enum FieldOLAPFilterUsingWhereClause { SingleValuesOnly, Always, Never, Auto }
    public enum FieldTotalsLocation { Near, Far, Tree }
    public enum DataFieldArea { None, ColumnArea, RowArea }
    public enum DataFieldNaming { FieldName, Name }
    public enum AllowHideFieldsType { Never, Always, WhenFieldListVisible }
    public enum SelectMode { None, Single, Multiple }
    public static class PivotEnumConverter {
        static T Map<T>(Enum value) { return (T)Enum.Parse(typeof(T), value.ToString()); }
        public static FieldArea ToFieldArea(this PivotArea value) { return Map<FieldArea>(value); }
        public static PivotArea ToPivotArea(this FieldArea value) { return Map<PivotArea>(value); }
        public static FieldAllowedAreas ToFieldAllowedAreas(this PivotGridAllowedAreas value) { return (FieldAllowedAreas)(int)value; }
        public static PivotGridAllowedAreas ToPivotAllowedAreas(this FieldAllowedAreas value) { return (PivotGridAllowedAreas)(int)value; }
        public static FieldGroupInterval ToFieldGroupInterval(this PivotGroupInterval value) { return Map<FieldGroupInterval>(value); }
        public static PivotGroupInterval ToPivotGroupInterval(this FieldGroupInterval value) { return Map<PivotGroupInterval>(value); }
        public static FieldSortMode ToFieldSortMode(this PivotSortMode value) { return Map<FieldSortMode>(value); }
        public static PivotSortMode ToPivotSortMode(this FieldSortMode value) { return Map<PivotSortMode>(value); }
        public static FieldSortOrder ToFieldSortOrder(this PivotSortOrder value) { return Map<FieldSortOrder>(value); }
        public static PivotSortOrder ToPivotSortOrder(this FieldSortOrder value) { return Map<PivotSortOrder>(value); }
        public static FieldSummaryType ToFieldSummaryType(this PivotSummaryType value) { return Map<FieldSummaryType>(value); }
        public static PivotSummaryType ToPivotSummaryType(this FieldSummaryType value) { return Map<PivotSummaryType>(value); }
        public static FieldSummaryDisplayType ToFieldSummaryDisplayType(this PivotSummaryDisplayType value) { return Map<FieldSummaryDisplayType>(value); }
        public static PivotSummaryDisplayType ToPivotSummaryDisplayType(this FieldSummaryDisplayType value) { return Map<PivotSummaryDisplayType>(value); }
        public static FieldTopValueType ToFieldTopValueType(this PivotTopValueType value) { return Map<FieldTopValueType>(value); }
        public static PivotTopValueType ToPivotTopValueType(this FieldTopValueType value) { return Map<PivotTopValueType>(value); }
        public static FieldTotalsVisibility ToFieldTotalsVisibility(this PivotTotalsVisibility value) { return Map<FieldTotalsVisibility>(value); }
        public static PivotTotalsVisibility ToPivotTotalsVisibility(this FieldTotalsVisibility value) { return Map<PivotTotalsVisibility>(value); }
        public static FieldUnboundColumnType ToFieldUnboundColumnType(this DevExpress.Data.UnboundColumnType value) { return Map<FieldUnboundColumnType>(value); }
        public static DevExpress.Data.UnboundColumnType ToUnboundColumnType(this FieldUnboundColumnType value) { return Map<DevExpress.Data.UnboundColumnType>(value); }
        public static FieldOLAPFilterUsingWhereClause ToFieldOLAPFilterUsingWhereClause(this PivotOLAPFilterUsingWhereClause value) { return Map<FieldOLAPFilterUsingWhereClause>(value); }
        public static PivotOLAPFilterUsingWhereClause ToPivotOLAPFilterUsingWhereClause(this FieldOLAPFilterUsingWhereClause value) { return Map<PivotOLAPFilterUsingWhereClause>(value); }
        public static FieldTotalsLocation ToFieldTotalsLocationType(this PivotTotalsLocation value) { return Map<FieldTotalsLocation>(value); }
        public static PivotTotalsLocation ToPivotTotalsLocationType(this FieldTotalsLocation value) { return Map<PivotTotalsLocation>(value); }
        public static DataFieldArea ToDataFieldAreaType(this PivotDataArea value) { return Map<DataFieldArea>(value); }
        public static PivotDataArea ToPivotDataAreaType(this DataFieldArea value) { return Map<PivotDataArea>(value); }
        public static DataFieldNaming ToSummaryDataSourceFieldNamingType(this XPivot.DataFieldNaming value) { return Map<DataFieldNaming>(value); }
        public static XPivot.DataFieldNaming ToDataFieldNamingType(this DataFieldNaming value) { return Map<XPivot.DataFieldNaming>(value); }
        public static AllowHideFieldsType ToAllowHideFieldsType(this XPivot.AllowHideFieldsType value) { return value == XPivot.AllowHideFieldsType.WhenCustomizationFormVisible ? AllowHideFieldsType.WhenFieldListVisible : Map<AllowHideFieldsType>(value); }
        public static XPivot.AllowHideFieldsType ToAllowHideFieldsType(this AllowHideFieldsType value) { return value == AllowHideFieldsType.WhenFieldListVisible ? XPivot.AllowHideFieldsType.WhenCustomizationFormVisible : Map<XPivot.AllowHideFieldsType>(value); }
        public static PivotChartFieldValuesProvideMode ToCorePivotChartFieldValuesProvideMode(this PivotChartFieldValuesProvideMode value) { return value; }
        public static bool? ToNullableBoolean(this DefaultBoolean value) { return value == DefaultBoolean.Default ? (bool?)null : value == DefaultBoolean.True; }
        public static DefaultBoolean ToDefaultBoolean(this bool? value) { return value == null ? DefaultBoolean.Default : value.Value ? DefaultBoolean.True : DefaultBoolean.False; }
    }
    public class PivotGridGroup : Collection<PivotGridField> { }
    public class PivotGridField : FrameworkContentElement {
        /// <summary>
        /// Every field property except Area is a plain property here, so a binding, style or change
        /// to it notifies neither the field nor its grid. In DevExpress these are dependency
        /// properties. Here a change of Visible or AreaIndex, for example, raises no GridLayout.
        /// </summary>
        public double MinWidth { get; set; }
        public double Width { get; set; }
        public FieldAllowedAreas AllowedAreas { get; set; } = FieldAllowedAreas.All;
        // Moving a field to another area changes the grid's layout: the grid raises GridLayout.
        public static readonly DependencyProperty AreaProperty = DependencyProperty.Register("Area", typeof(FieldArea), typeof(PivotGridField), new PropertyMetadata(FieldArea.RowArea, (d, e) => ((PivotGridField)d).Owner?.RaiseEvent(new RoutedEventArgs(PivotGridControl.GridLayoutEvent))));
        public FieldArea Area { get { return (FieldArea)GetValue(AreaProperty); } set { SetValue(AreaProperty, value); } }
        internal PivotGridControl Owner { get; set; }
        public int AreaIndex { get; set; } = -1;
        public string Caption { get; set; }
        public bool ExpandedInFieldsGroup { get; set; } = true;
        public string EmptyCellText { get; set; }
        public string EmptyValueText { get; set; }
        public string FieldName { get; set; }
        public string GrandTotalText { get; set; }
        public FieldGroupInterval GroupInterval { get; set; }
        public int GroupIntervalNumericRange { get; set; }
        public bool RunningTotal { get; set; }
        public FieldSortMode SortMode { get; set; }
        public FieldSortOrder SortOrder { get; set; }
        public FieldSummaryType SummaryType { get; set; } = FieldSummaryType.Sum;
        public FieldSummaryDisplayType SummaryDisplayType { get; set; }
        public int TopValueCount { get; set; }
        public bool TopValueShowOthers { get; set; }
        public FieldTopValueType TopValueType { get; set; }
        public FieldTotalsVisibility TotalsVisibility { get; set; }
        public FieldUnboundColumnType UnboundType { get; set; }
        public string UnboundExpression { get; set; }
        public string UnboundFieldName { get; set; }
        public bool? UseNativeFormat { get; set; }
        public bool Visible { get; set; } = true;
        public bool? AllowSort { get; set; }
        public bool? AllowFilter { get; set; }
        public bool? AllowDrag { get; set; }
        public bool? AllowExpand { get; set; }
        public bool? AllowSortBySummary { get; set; }
        public bool ShowInCustomizationForm { get; set; } = true;
        public bool ShowGrandTotal { get; set; } = true;
        public bool ShowTotals { get; set; } = true;
        public bool ShowValues { get; set; } = true;
        public bool ShowCustomTotals { get; set; } = true;
        public bool ShowSummaryTypeName { get; set; }
        public bool HideEmptyVariationItems { get; set; }
        public FieldOLAPFilterUsingWhereClause OlapFilterUsingWhereClause { get; set; }
        public string SortByFieldName { get; set; }
        public FieldSummaryType SortBySummaryType { get; set; }
        public PivotGridField SortByField { get; set; }
        public string CellFormat { get; set; }
        public string GrandTotalCellFormat { get; set; }
        public string TotalCellFormat { get; set; }
        public string TotalValueFormat { get; set; }
        public string ValueFormat { get; set; }
        public PivotGridGroup Group { get; set; }
        public int GroupIndex { get; set; } = -1;
    }
    public class PivotGridFieldCollection : ObservableCollection<PivotGridField> {
        internal PivotGridControl Owner { get; set; }
        public PivotGridField Add() { var field = new PivotGridField(); Add(field); return field; }
        protected override void InsertItem(int index, PivotGridField item) { item.Owner = Owner; base.InsertItem(index, item); }
    }
    public class PivotGridControl : Control {
        public static readonly RoutedEvent GridLayoutEvent = EventManager.RegisterRoutedEvent("GridLayout", RoutingStrategy.Direct, typeof(RoutedEventHandler), typeof(PivotGridControl));
        public event RoutedEventHandler GridLayout { add { AddHandler(GridLayoutEvent, value); } remove { RemoveHandler(GridLayoutEvent, value); } }
        public PivotGridControl() { Fields = new PivotGridFieldCollection { Owner = this }; }
        public PivotGridFieldCollection Fields { get; private set; }
        public static readonly DependencyProperty DataSourceProperty = DependencyProperty.Register("DataSource", typeof(object), typeof(PivotGridControl), new PropertyMetadata(null));
        public object DataSource { get { return GetValue(DataSourceProperty); } set { SetValue(DataSourceProperty, value); } }
        /// <summary>
        /// These settings are plain properties in this stub rather than dependency properties as in
        /// DevExpress. They can't be bound or styled, and changing one redraws nothing and raises
        /// no event. Only DataSource can take a binding.
        /// </summary>
        public string OlapConnectionString { get; set; }
        public CriteriaOperator PrefilterCriteria { get; set; }
        public bool IsPrefilterEnabled { get; set; } = true;
        public bool AllowCrossGroupVariation { get; set; } = true;
        public bool GroupDataCaseSensitive { get; set; } = true;
        public int DrillDownMaxRowCount { get; set; } = -1;
        public CustomizationFormStyle FieldListStyle { get; set; }
        public CustomizationFormLayout FieldListLayout { get; set; }
        public bool DeferredUpdates { get; set; }
        public bool AllowPrefilter { get; set; } = true;
        public AllowHideFieldsType AllowHideFields { get; set; } = AllowHideFieldsType.WhenFieldListVisible;
        public bool DrawFocusedCellRect { get; set; } = true;
        public bool ShowColumnGrandTotals { get; set; } = true;
        public bool ShowColumnHeaders { get; set; } = true;
        public bool ShowColumnTotals { get; set; } = true;
        public bool ShowCustomTotalsForSingleValues { get; set; }
        public bool ShowDataHeaders { get; set; } = true;
        public bool ShowFilterHeaders { get; set; } = true;
        public bool ShowGrandTotalsForSingleValues { get; set; }
        public bool ShowRowGrandTotals { get; set; } = true;
        public bool ShowRowHeaders { get; set; } = true;
        public bool ShowRowTotals { get; set; } = true;
        public bool ShowTotalsForSingleValues { get; set; }
        public FieldTotalsLocation ColumnTotalsLocation { get; set; } = FieldTotalsLocation.Far;
        public FieldTotalsLocation RowTotalsLocation { get; set; } = FieldTotalsLocation.Far;
        public int RowTreeWidth { get; set; } = 100;
        public int RowTreeOffset { get; set; } = 21;
        public DataFieldArea DataFieldArea { get; set; }
        public int DataFieldAreaIndex { get; set; } = -1;
        public double DataFieldWidth { get; set; } = 100;
        public string DataFieldCaption { get; set; }
        public DataFieldNaming SummaryDataSourceFieldNaming { get; set; }
        public bool ChartProvideDataByColumns { get; set; } = true;
        public PivotChartFieldValuesProvideMode ChartFieldValuesProvideMode { get; set; }
        public bool ChartSelectionOnly { get; set; } = true;
        public bool ChartProvideColumnTotals { get; set; }
        public bool ChartProvideColumnGrandTotals { get; set; }
        public bool ChartProvideColumnCustomTotals { get; set; }
        public bool ChartProvideRowTotals { get; set; }
        public bool ChartProvideRowGrandTotals { get; set; }
        public bool ChartProvideRowCustomTotals { get; set; }
        public Type ChartProvideColumnFieldValuesAsType { get; set; }
        public Type ChartProvideRowFieldValuesAsType { get; set; }
        public Type ChartProvideCellValuesAsType { get; set; }
        public bool CopyToClipboardWithFieldValues { get; set; }
        public SelectMode SelectMode { get; set; } = SelectMode.Multiple;
    }
}
