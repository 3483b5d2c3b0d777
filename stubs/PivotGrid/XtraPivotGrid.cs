// Plain stand-in for the framework's pivot grid types (DevExpress.XtraPivotGrid), written from the library's calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using DevExpress.Data;
using DevExpress.Data.Filtering;
using DevExpress.Utils;

namespace DevExpress.XtraPivotGrid {
    public enum PivotArea { RowArea, ColumnArea, FilterArea, DataArea }
    [Flags] public enum PivotGridAllowedAreas { None = 0, RowArea = 1, ColumnArea = 2, FilterArea = 4, DataArea = 8, All = 15 }
    public enum PivotGroupInterval { Default, Date, DateDay, DateDayOfWeek, DateDayOfYear, DateWeekOfMonth, DateWeekOfYear, DateMonth, DateQuarter, DateYear, YearAge, MonthAge, WeekAge, DayAge, Alphabetical, Numeric, Hour, Custom, Minute, Second, DateMonthYear, DateQuarterYear, DateHour, DateHourMinute, DateHourMinuteSecond }
    public enum PivotSortMode { Default, Value, DisplayText, Custom, Key, ID, None, DimensionAttribute }
    public enum PivotSortOrder { Ascending, Descending }
    public enum PivotSummaryType { Count, Sum, Min, Max, Average, StdDev, StdDevp, Var, Varp, Custom }
    public enum PivotSummaryDisplayType { Default, AbsoluteVariation, PercentVariation, PercentOfColumn, PercentOfRow, PercentOfColumnGrandTotal, PercentOfRowGrandTotal, PercentOfGrandTotal, RankInColumnSmallestToLargest, RankInRowSmallestToLargest, RankInColumnLargestToSmallest, RankInRowLargestToSmallest, Index }
    public enum PivotTopValueType { Absolute, Percent, Sum }
    public enum PivotTotalsVisibility { AutomaticTotals, CustomTotals, None }
    public enum PivotOLAPFilterUsingWhereClause { SingleValuesOnly, Always, Never, Auto }
    public enum PivotTotalsLocation { Near, Far, Tree }
    public enum PivotDataArea { None, ColumnArea, RowArea }
    public enum DataFieldNaming { FieldName, Name }
    public enum PivotChartFieldValuesProvideMode { Default, DisplayText, Value }
    public enum CustomizationFormStyle { Simple, Excel2007 }
    public enum CustomizationFormLayout { StackedDefault, StackedSideBySide, TopPanelOnly, BottomPanelOnly2by2, BottomPanelOnly1by4 }
    public enum AllowHideFieldsType { Never, Always, WhenCustomizationFormVisible }

    public class PivotGridFieldOptions {
        public DefaultBoolean AllowSort { get; set; } = DefaultBoolean.Default;
        public DefaultBoolean AllowFilter { get; set; } = DefaultBoolean.Default;
        public DefaultBoolean AllowDrag { get; set; } = DefaultBoolean.Default;
        public DefaultBoolean AllowExpand { get; set; } = DefaultBoolean.Default;
        public DefaultBoolean AllowSortBySummary { get; set; } = DefaultBoolean.Default;
        public bool ShowInCustomizationForm { get; set; } = true;
        public bool ShowGrandTotal { get; set; } = true;
        public bool ShowTotals { get; set; } = true;
        public bool ShowValues { get; set; } = true;
        public bool ShowCustomTotals { get; set; } = true;
        public bool ShowSummaryTypeName { get; set; }
        public bool HideEmptyVariationItems { get; set; }
        public PivotOLAPFilterUsingWhereClause OLAPFilterUsingWhereClause { get; set; }
    }
    public class PivotGridFieldSortCondition {
        public PivotGridFieldSortCondition() { }
        public PivotGridFieldSortCondition(PivotGridFieldBase field, object value) { Field = field; Value = value; }
        public PivotGridFieldBase Field { get; set; }
        public object Value { get; set; }
    }
    public class PivotGridFieldSortConditionCollection : Collection<PivotGridFieldSortCondition> { }
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class PivotGridFieldSortBySummaryInfo {
        public string FieldName { get; set; } = string.Empty;
        public PivotSummaryType SummaryType { get; set; } = PivotSummaryType.Sum;
        public PivotGridFieldBase Field { get; set; }
        public PivotGridFieldSortConditionCollection Conditions { get; } = new PivotGridFieldSortConditionCollection();
    }

    public class PivotGridFieldBase : Component {
        public PivotGridFieldBase() { }
        public PivotGridFieldBase(string fieldName, PivotArea area) { FieldName = fieldName; Area = area; }
        public string Name { get; set; } = string.Empty;
        public int MinWidth { get; set; } = 20;
        public int Width { get; set; } = 100;
        public PivotGridAllowedAreas AllowedAreas { get; set; } = PivotGridAllowedAreas.All;
        public PivotArea Area { get; set; } = PivotArea.FilterArea;
        public int AreaIndex { get; set; } = -1;
        public string Caption { get; set; } = string.Empty;
        public bool ExpandedInFieldsGroup { get; set; } = true;
        public string EmptyCellText { get; set; } = string.Empty;
        public string EmptyValueText { get; set; } = string.Empty;
        public string FieldName { get; set; } = string.Empty;
        public string GrandTotalText { get; set; } = string.Empty;
        public PivotGroupInterval GroupInterval { get; set; }
        public int GroupIntervalNumericRange { get; set; } = 10;
        public bool RunningTotal { get; set; }
        public PivotSortMode SortMode { get; set; }
        public PivotSortOrder SortOrder { get; set; }
        public PivotSummaryType SummaryType { get; set; } = PivotSummaryType.Sum;
        public PivotSummaryDisplayType SummaryDisplayType { get; set; }
        public int TopValueCount { get; set; }
        public bool TopValueShowOthers { get; set; }
        public PivotTopValueType TopValueType { get; set; }
        public PivotTotalsVisibility TotalsVisibility { get; set; }
        public UnboundColumnType UnboundType { get; set; }
        public string UnboundExpression { get; set; } = string.Empty;
        public string UnboundFieldName { get; set; } = string.Empty;
        public DefaultBoolean UseNativeFormat { get; set; } = DefaultBoolean.Default;
        public bool Visible { get; set; } = true;
        public PivotGridFieldOptions Options { get; } = new PivotGridFieldOptions();
        public PivotGridFieldSortBySummaryInfo SortBySummaryInfo { get; } = new PivotGridFieldSortBySummaryInfo();
        public FormatInfo CellFormat { get; } = new FormatInfo();
        public FormatInfo GrandTotalCellFormat { get; } = new FormatInfo();
        public FormatInfo TotalCellFormat { get; } = new FormatInfo();
        public FormatInfo TotalValueFormat { get; } = new FormatInfo();
        public FormatInfo ValueFormat { get; } = new FormatInfo();
        public PivotGridGroup Group { get; internal set; }
        public int InnerGroupIndex { get { return Group == null ? -1 : Group.IndexOf(this); } }
    }
    public class PivotGridGroup : IEnumerable {
        readonly List<PivotGridFieldBase> fields = new List<PivotGridFieldBase>();
        public int Count { get { return fields.Count; } }
        public PivotGridFieldBase this[int index] { get { return fields[index]; } }
        public int IndexOf(PivotGridFieldBase field) { return fields.IndexOf(field); }
        public void Add(PivotGridFieldBase field) { if(field == null || fields.Contains(field)) return; field.Group?.Remove(field); fields.Add(field); field.Group = this; }
        public void Remove(PivotGridFieldBase field) { if(fields.Remove(field)) field.Group = null; }
        public IEnumerator GetEnumerator() { return fields.GetEnumerator(); }
    }
    public class PivotGroupFields {
        public PivotGroupFields(PivotGridGroup group) { Group = group; }
        public PivotGridGroup Group { get; private set; }
        public void Add(PivotGridFieldBase field) { Group.Add(field); }
    }

    public class PivotGridOptionsView {
        public bool ShowHorzLines { get; set; } = true;
        public bool ShowVertLines { get; set; } = true;
        public bool ShowFilterHeaders { get; set; } = true;
        public bool ShowDataHeaders { get; set; } = true;
        public bool ShowColumnHeaders { get; set; } = true;
        public bool ShowRowHeaders { get; set; } = true;
        public bool DrawFocusedCellRect { get; set; } = true;
        public bool ShowColumnGrandTotals { get; set; } = true;
        public bool ShowColumnTotals { get; set; } = true;
        public bool ShowCustomTotalsForSingleValues { get; set; }
        public bool ShowGrandTotalsForSingleValues { get; set; }
        public bool ShowRowGrandTotals { get; set; } = true;
        public bool ShowRowTotals { get; set; } = true;
        public bool ShowTotalsForSingleValues { get; set; }
        public PivotTotalsLocation ColumnTotalsLocation { get; set; } = PivotTotalsLocation.Far;
        public PivotTotalsLocation RowTotalsLocation { get; set; } = PivotTotalsLocation.Far;
        public int RowTreeWidth { get; set; } = 100;
        public int RowTreeOffset { get; set; } = 21;
    }
    public class PivotGridOptionsPrint {
        public bool PrintHeadersOnEveryPage { get; set; }
        public bool PrintUnusedFilterFields { get; set; } = true;
        public bool MergeColumnFieldValues { get; set; } = true;
        public bool MergeRowFieldValues { get; set; } = true;
    }
    public class PivotGridOptionsData { public bool AllowCrossGroupVariation { get; set; } = true; public bool CaseSensitive { get; set; } = true; public int DrillDownMaxRowCount { get; set; } = -1; }
    public class PivotGridOptionsCustomization {
        public CustomizationFormStyle CustomizationFormStyle { get; set; }
        public CustomizationFormLayout CustomizationFormLayout { get; set; }
        public bool DeferredUpdates { get; set; }
        public bool AllowPrefilter { get; set; } = true;
        public AllowHideFieldsType AllowHideFields { get; set; } = AllowHideFieldsType.WhenCustomizationFormVisible;
    }
    public class PivotGridOptionsDataField { public PivotDataArea Area { get; set; } public int AreaIndex { get; set; } = -1; public int RowHeaderWidth { get; set; } = 100; public string Caption { get; set; } = string.Empty; public DataFieldNaming FieldNaming { get; set; } }
    public class PivotGridOptionsChartDataSource {
        public bool ProvideDataByColumns { get; set; } = true;
        public PivotChartFieldValuesProvideMode FieldValuesProvideMode { get; set; }
        public bool SelectionOnly { get; set; } = true;
        public bool ProvideColumnTotals { get; set; }
        public bool ProvideColumnGrandTotals { get; set; }
        public bool ProvideColumnCustomTotals { get; set; }
        public bool ProvideRowTotals { get; set; }
        public bool ProvideRowGrandTotals { get; set; }
        public bool ProvideRowCustomTotals { get; set; }
        public Type ProvideColumnFieldValuesAsType { get; set; }
        public Type ProvideRowFieldValuesAsType { get; set; }
        public Type ProvideCellValuesAsType { get; set; }
    }
    public class PivotGridOptionsBehaviorBase { public bool CopyToClipboardWithFieldValues { get; set; } }
    public class PivotGridOptionsSelection { public bool CellSelection { get; set; } = true; public bool MultiSelect { get; set; } = true; }
    public class PrefilterBase { public CriteriaOperator Criteria { get; set; } public bool Enabled { get; set; } = true; }
    public class PivotGridOptionsColumnLayout { public bool StoreAppearance { get; set; } public bool RemoveOldColumns { get; set; } = true; public bool AddNewColumns { get; set; } = true; }
    public class PivotGridOptionsLayout : OptionsLayoutBase { public bool StoreAppearance { get; set; } public PivotGridOptionsColumnLayout Columns { get; } = new PivotGridOptionsColumnLayout(); }
}

namespace DevExpress.XtraPivotGrid.Data {
    using DevExpress.Utils.Serializing;
    public class PivotGridData {
        public string AppName { get; set; } = string.Empty;
        public object DataSource { get; set; }
        public string DataMember { get; set; }
        public string[] GetFieldList() {
            if(DataSource == null) return new string[0];
            return new DevExpress.Data.Browsing.DataContext().GetListItemProperties(DataSource, DataMember).Cast<PropertyDescriptor>().Select(x => x.Name).ToArray();
        }
        public PivotGridOptionsSelection OptionsSelection { get; } = new PivotGridOptionsSelection();
        public virtual XmlXtraSerializer CreateXmlXtraSerializer() { return new PivotGridXmlSerializer(); }
    }
    // The grid's layout: its fields, options, prefilter and OLAP connection, and its appearance unless the layout options
    // leave it out; the full layout (no layout options, or the full layout's) carries the data member too. With the column
    // options off, the stored fields update the grid's fields of the same name only.
    class PivotGridXmlSerializer : XmlXtraSerializer {
        protected override bool IsLayoutProperty(System.Reflection.PropertyInfo property, OptionsLayoutBase options, bool isRoot) {
            var layout = options as PivotGridOptionsLayout;
            return base.IsLayoutProperty(property, options, isRoot) && (!isRoot || property.Name == "Fields" || property.Name == "DataMember" && layout == null || property.Name == "Prefilter" || property.Name == "OLAPConnectionString"
                || property.Name.StartsWith("Options") || property.Name == "Appearance" && (layout == null || layout.StoreAppearance));
        }
        protected override void ReadItems(IList list, System.Xml.Linq.XElement element, OptionsLayoutBase options) {
            var columns = (options as PivotGridOptionsLayout)?.Columns;
            if(columns == null || element.Name != "Fields" || columns.AddNewColumns && columns.RemoveOldColumns) {
                base.ReadItems(list, element, options);
                return;
            }
            var stored = element.Elements("Item").ToList();
            foreach(var field in list.OfType<PivotGridFieldBase>().ToList()) {
                var item = stored.FirstOrDefault(x => (string)x.Attribute("Name") == field.Name);
                if(item != null) {
                    Read(item, field, options, false);
                    stored.Remove(item);
                } else if(columns.RemoveOldColumns)
                    list.Remove(field);
            }
            if(columns.AddNewColumns)
                foreach(var item in stored)
                    AddItem(list, item, options);
        }
    }
}

namespace DevExpress.XtraPivotGrid.Localization {
    public enum PivotGridStringId { PrintOptions_ShowHorizontalLines, PrintOptions_ShowVerticalLines, PrintOptions_ShowFilterHeaders, PrintOptions_ShowDataHeaders, PrintOptions_ShowColumnHeaders, PrintOptions_ShowRowHeaders, PrintOptions_PrintHeadersOnEveryPage, PrintOptions_PrintUnusedFilterFields, PrintOptions_MergeColumnFieldValues, PrintOptions_MergeRowFieldValues }
    // English defaults of the print options' captions.
    public static class PivotGridLocalizer {
        static readonly Dictionary<PivotGridStringId, string> strings = new Dictionary<PivotGridStringId, string> {
            { PivotGridStringId.PrintOptions_ShowHorizontalLines, "Show Horizontal Lines" },
            { PivotGridStringId.PrintOptions_ShowVerticalLines, "Show Vertical Lines" },
            { PivotGridStringId.PrintOptions_ShowFilterHeaders, "Show Filter Headers" },
            { PivotGridStringId.PrintOptions_ShowDataHeaders, "Show Data Headers" },
            { PivotGridStringId.PrintOptions_ShowColumnHeaders, "Show Column Headers" },
            { PivotGridStringId.PrintOptions_ShowRowHeaders, "Show Row Headers" },
            { PivotGridStringId.PrintOptions_PrintHeadersOnEveryPage, "Print Headers on Every Page" },
            { PivotGridStringId.PrintOptions_PrintUnusedFilterFields, "Print Unused Filter Fields" },
            { PivotGridStringId.PrintOptions_MergeColumnFieldValues, "Merge Column Field Values" },
            { PivotGridStringId.PrintOptions_MergeRowFieldValues, "Merge Row Field Values" },
        };
        /// <summary>
        /// The captions are fixed English text in this stub, with no replaceable Active localizer,
        /// unlike the library's PivotGridLocalizer, whose strings come through XtraLocalizer.Active
        /// and can be swapped or localized.
        /// </summary>
        public static string GetString(PivotGridStringId id) { string value; return strings.TryGetValue(id, out value) ? value : id.ToString(); }
    }
}
