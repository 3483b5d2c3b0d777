/*
 * Moves pivot-grid layouts between the report's XRPivotGrid and the WPF PivotGridControl in both
 * directions, and also clones one XRPivotGrid into another. Each LoadLayout method first rebuilds
 * the target's field collection through a CopyFields overload. It then copies the grid-wide
 * options one property at a time, converting enum values with To... extension methods, and finally
 * maps the selection settings. CopyFields makes two passes in the same index order: the first
 * creates one target field per source field and records the pairing in a dictionary, and the
 * second uses that dictionary to resolve group membership and sort-by-summary links between
 * fields. Copy instead round-trips the whole source grid through an in-memory XML stream.
 */
using System;
using System.Collections.Generic;
using System.IO;
using DevExpress.Xpf.PivotGrid;

namespace DevExpress.Xpf.Reports.UserDesigner.PivotGridDesigner.Native {
	/// <summary>
	/// Static class of extension helpers; the XRPivotGrid side reaches its data object through
	/// GetData, and both the selection mapping and Copy depend on it.
	/// </summary>
	public static class PivotGridHelper {
		/// <summary>
		/// A grid counts as OLAP-bound exactly when OLAPConnectionString is neither null nor empty;
		/// a whitespace-only string still counts as OLAP here.
		/// </summary>
		public static bool IsOLAPDataSource(this DevExpress.XtraReports.UI.XRPivotGrid pivotGrid) {
			return !string.IsNullOrEmpty(pivotGrid.OLAPConnectionString);
		}
		/// <summary>
		/// The data object is reached by casting to IPivotGridDataContainer, so callers get it
		/// without naming that interface. The selection options in both LoadLayout methods and the
		/// serializer in Copy are all taken from this object.
		/// </summary>
		public static DevExpress.XtraPivotGrid.Data.PivotGridData GetData(this DevExpress.XtraReports.UI.XRPivotGrid pivotGrid) {
			return ((DevExpress.XtraReports.UI.PivotGrid.IPivotGridDataContainer)pivotGrid).Data;
		}
		/// <summary>
		/// Clones source into dest by serializing source into an in-memory XML stream and
		/// deserializing that stream into dest. Both calls use the serializer and application name
		/// taken from the source's data, so writing and reading agree on format and name.
		/// </summary>
		public static void Copy(DevExpress.XtraReports.UI.XRPivotGrid source, DevExpress.XtraReports.UI.XRPivotGrid dest) {
			using (MemoryStream stream = new MemoryStream()) {
				DevExpress.Utils.Serializing.XmlXtraSerializer serializator = GetData(source).CreateXmlXtraSerializer();
				string appName = GetData(source).AppName;
				serializator.SerializeObject(source, stream, appName);
				// Rewinds the stream after writing; without this, DeserializeObject would start
				// reading at the end of the stream and find no content.
				stream.Position = 0;
				serializator.DeserializeObject(dest, stream, appName);
			}
			// DataSource is assigned directly after the stream round trip, so dest ends up
			// pointing at the same data source object as source.
			dest.DataSource = source.DataSource;
		}
		/// <summary>
		/// Pushes an XRPivotGrid layout into the WPF control. Fields are rebuilt first, replacing
		/// any fields the control already had, and then the grid-wide options are copied.
		/// Enum-typed options pass through To... conversions because the two controls use different
		/// enum types for the same setting.
		/// </summary>
		[System.CLSCompliant(false)]
		public static void LoadLayoutFromXRPivotGrid(this DevExpress.Xpf.PivotGrid.PivotGridControl pivotGridControl, DevExpress.XtraReports.UI.XRPivotGrid xrPivotGrid) {
			CopyFields(xrPivotGrid, pivotGridControl);
			pivotGridControl.OlapConnectionString = xrPivotGrid.OLAPConnectionString;
			pivotGridControl.PrefilterCriteria = xrPivotGrid.Prefilter.Criteria;
			pivotGridControl.IsPrefilterEnabled = xrPivotGrid.Prefilter.Enabled;
			pivotGridControl.ShowDataHeaders = xrPivotGrid.OptionsView.ShowDataHeaders;
			pivotGridControl.AllowCrossGroupVariation = xrPivotGrid.OptionsData.AllowCrossGroupVariation;
			pivotGridControl.GroupDataCaseSensitive = xrPivotGrid.OptionsData.CaseSensitive;
			pivotGridControl.DrillDownMaxRowCount = xrPivotGrid.OptionsData.DrillDownMaxRowCount;
			pivotGridControl.FieldListStyle = xrPivotGrid.OptionsCustomization.CustomizationFormStyle;
			pivotGridControl.FieldListLayout = xrPivotGrid.OptionsCustomization.CustomizationFormLayout;
			pivotGridControl.DeferredUpdates = xrPivotGrid.OptionsCustomization.DeferredUpdates;
			pivotGridControl.AllowPrefilter = xrPivotGrid.OptionsCustomization.AllowPrefilter;
			// Every option copied here has a matching assignment in
			// LoadLayoutFromPivotGridControl; an option added to only one of the two methods is
			// lost when a layout makes a round trip.
			pivotGridControl.AllowHideFields = xrPivotGrid.OptionsCustomization.AllowHideFields.ToAllowHideFieldsType();
			pivotGridControl.DrawFocusedCellRect = xrPivotGrid.OptionsView.DrawFocusedCellRect;
			pivotGridControl.ShowColumnGrandTotals = xrPivotGrid.OptionsView.ShowColumnGrandTotals;
			pivotGridControl.ShowColumnHeaders = xrPivotGrid.OptionsView.ShowColumnHeaders;
			pivotGridControl.ShowColumnTotals = xrPivotGrid.OptionsView.ShowColumnTotals;
			pivotGridControl.ShowCustomTotalsForSingleValues = xrPivotGrid.OptionsView.ShowCustomTotalsForSingleValues;
			pivotGridControl.ShowDataHeaders = xrPivotGrid.OptionsView.ShowDataHeaders;
			pivotGridControl.ShowFilterHeaders = xrPivotGrid.OptionsView.ShowFilterHeaders;
			pivotGridControl.ShowGrandTotalsForSingleValues = xrPivotGrid.OptionsView.ShowGrandTotalsForSingleValues;
			pivotGridControl.ShowRowGrandTotals = xrPivotGrid.OptionsView.ShowRowGrandTotals;
			pivotGridControl.ShowRowHeaders = xrPivotGrid.OptionsView.ShowRowHeaders;
			pivotGridControl.ShowRowTotals = xrPivotGrid.OptionsView.ShowRowTotals;
			pivotGridControl.ShowTotalsForSingleValues = xrPivotGrid.OptionsView.ShowTotalsForSingleValues;
			pivotGridControl.ColumnTotalsLocation = xrPivotGrid.OptionsView.ColumnTotalsLocation.ToFieldTotalsLocationType();
			pivotGridControl.RowTotalsLocation = xrPivotGrid.OptionsView.RowTotalsLocation.ToFieldTotalsLocationType();
			pivotGridControl.RowTreeWidth = xrPivotGrid.OptionsView.RowTreeWidth;
			pivotGridControl.RowTreeOffset = xrPivotGrid.OptionsView.RowTreeOffset;
			pivotGridControl.DataFieldArea = xrPivotGrid.OptionsDataField.Area.ToDataFieldAreaType();
			pivotGridControl.DataFieldAreaIndex = xrPivotGrid.OptionsDataField.AreaIndex;
			// RowHeaderWidth is an integer on the report side and widens to double without loss;
			// the reverse method truncates it back to int.
			pivotGridControl.DataFieldWidth = (double)xrPivotGrid.OptionsDataField.RowHeaderWidth;
			pivotGridControl.DataFieldCaption = xrPivotGrid.OptionsDataField.Caption;
			pivotGridControl.SummaryDataSourceFieldNaming = xrPivotGrid.OptionsDataField.FieldNaming.ToSummaryDataSourceFieldNamingType();
			pivotGridControl.ChartProvideDataByColumns = xrPivotGrid.OptionsChartDataSource.ProvideDataByColumns;
			pivotGridControl.ChartFieldValuesProvideMode = xrPivotGrid.OptionsChartDataSource.FieldValuesProvideMode;
			pivotGridControl.ChartSelectionOnly = xrPivotGrid.OptionsChartDataSource.SelectionOnly;
			pivotGridControl.ChartProvideColumnTotals = xrPivotGrid.OptionsChartDataSource.ProvideColumnTotals;
			pivotGridControl.ChartProvideColumnGrandTotals = xrPivotGrid.OptionsChartDataSource.ProvideColumnGrandTotals;
			pivotGridControl.ChartProvideColumnCustomTotals = xrPivotGrid.OptionsChartDataSource.ProvideColumnCustomTotals;
			pivotGridControl.ChartProvideRowTotals = xrPivotGrid.OptionsChartDataSource.ProvideRowTotals;
			pivotGridControl.ChartProvideRowGrandTotals = xrPivotGrid.OptionsChartDataSource.ProvideRowGrandTotals;
			pivotGridControl.ChartProvideRowCustomTotals = xrPivotGrid.OptionsChartDataSource.ProvideRowCustomTotals;
			pivotGridControl.ChartProvideColumnFieldValuesAsType = xrPivotGrid.OptionsChartDataSource.ProvideColumnFieldValuesAsType;
			pivotGridControl.ChartProvideRowFieldValuesAsType = xrPivotGrid.OptionsChartDataSource.ProvideRowFieldValuesAsType;
			pivotGridControl.ChartProvideCellValuesAsType = xrPivotGrid.OptionsChartDataSource.ProvideCellValuesAsType;
			pivotGridControl.CopyToClipboardWithFieldValues = xrPivotGrid.OptionsBehavior.CopyToClipboardWithFieldValues;
			// The report side stores selection as two flags, while the control uses one enum.
			// CellSelection false gives None whatever MultiSelect holds; CellSelection true with
			// MultiSelect true gives Multiple; CellSelection true with MultiSelect false gives
			// Single.
			if (!xrPivotGrid.GetData().OptionsSelection.CellSelection)
				pivotGridControl.SelectMode = Xpf.PivotGrid.SelectMode.None;
			else if (xrPivotGrid.GetData().OptionsSelection.MultiSelect)
				pivotGridControl.SelectMode = Xpf.PivotGrid.SelectMode.Multiple;
			else
				pivotGridControl.SelectMode = Xpf.PivotGrid.SelectMode.Single;
		}
		/// <summary>
		/// Reverse of LoadLayoutFromXRPivotGrid: rebuilds the report grid's fields from the
		/// control, then copies the grid-wide options back using the inverse enum conversions.
		/// </summary>
		[System.CLSCompliant(false)]
		public static void LoadLayoutFromPivotGridControl(this DevExpress.XtraReports.UI.XRPivotGrid xrPivotGrid, DevExpress.Xpf.PivotGrid.PivotGridControl pivotGridControl) {
			CopyFields(pivotGridControl, xrPivotGrid);
			xrPivotGrid.OLAPConnectionString = pivotGridControl.OlapConnectionString;
			xrPivotGrid.Prefilter.Criteria = pivotGridControl.PrefilterCriteria;
			xrPivotGrid.Prefilter.Enabled = pivotGridControl.IsPrefilterEnabled;
			xrPivotGrid.OptionsView.ShowDataHeaders = pivotGridControl.ShowDataHeaders;
			xrPivotGrid.OptionsData.AllowCrossGroupVariation = pivotGridControl.AllowCrossGroupVariation;
			xrPivotGrid.OptionsData.CaseSensitive = pivotGridControl.GroupDataCaseSensitive;
			xrPivotGrid.OptionsData.DrillDownMaxRowCount = pivotGridControl.DrillDownMaxRowCount;
			xrPivotGrid.OptionsCustomization.CustomizationFormStyle = pivotGridControl.FieldListStyle;
			xrPivotGrid.OptionsCustomization.CustomizationFormLayout = pivotGridControl.FieldListLayout;
			xrPivotGrid.OptionsCustomization.DeferredUpdates = pivotGridControl.DeferredUpdates;
			xrPivotGrid.OptionsCustomization.AllowPrefilter = pivotGridControl.AllowPrefilter;
			xrPivotGrid.OptionsCustomization.AllowHideFields = pivotGridControl.AllowHideFields.ToAllowHideFieldsType();
			xrPivotGrid.OptionsView.DrawFocusedCellRect = pivotGridControl.DrawFocusedCellRect;
			xrPivotGrid.OptionsView.ShowColumnGrandTotals = pivotGridControl.ShowColumnGrandTotals;
			xrPivotGrid.OptionsView.ShowColumnHeaders = pivotGridControl.ShowColumnHeaders;
			xrPivotGrid.OptionsView.ShowColumnTotals = pivotGridControl.ShowColumnTotals;
			xrPivotGrid.OptionsView.ShowCustomTotalsForSingleValues = pivotGridControl.ShowCustomTotalsForSingleValues;
			xrPivotGrid.OptionsView.ShowDataHeaders = pivotGridControl.ShowDataHeaders;
			xrPivotGrid.OptionsView.ShowFilterHeaders = pivotGridControl.ShowFilterHeaders;
			xrPivotGrid.OptionsView.ShowGrandTotalsForSingleValues = pivotGridControl.ShowGrandTotalsForSingleValues;
			xrPivotGrid.OptionsView.ShowRowGrandTotals = pivotGridControl.ShowRowGrandTotals;
			xrPivotGrid.OptionsView.ShowRowHeaders = pivotGridControl.ShowRowHeaders;
			xrPivotGrid.OptionsView.ShowRowTotals = pivotGridControl.ShowRowTotals;
			xrPivotGrid.OptionsView.ShowTotalsForSingleValues = pivotGridControl.ShowTotalsForSingleValues;
			xrPivotGrid.OptionsView.ColumnTotalsLocation = pivotGridControl.ColumnTotalsLocation.ToPivotTotalsLocationType();
			xrPivotGrid.OptionsView.RowTotalsLocation = pivotGridControl.RowTotalsLocation.ToPivotTotalsLocationType();
			xrPivotGrid.OptionsView.RowTreeWidth = pivotGridControl.RowTreeWidth;
			xrPivotGrid.OptionsView.RowTreeOffset = pivotGridControl.RowTreeOffset;
			xrPivotGrid.OptionsDataField.Area = pivotGridControl.DataFieldArea.ToPivotDataAreaType();
			xrPivotGrid.OptionsDataField.AreaIndex = pivotGridControl.DataFieldAreaIndex;
			// The double width is cast to int, which truncates toward zero. For example, 120.7
			// becomes 120, so a round trip through the control can lose the fractional part.
			xrPivotGrid.OptionsDataField.RowHeaderWidth = (int)pivotGridControl.DataFieldWidth;
			xrPivotGrid.OptionsDataField.Caption = pivotGridControl.DataFieldCaption;
			xrPivotGrid.OptionsDataField.FieldNaming = pivotGridControl.SummaryDataSourceFieldNaming.ToDataFieldNamingType();
			xrPivotGrid.OptionsChartDataSource.ProvideDataByColumns = pivotGridControl.ChartProvideDataByColumns;
			xrPivotGrid.OptionsChartDataSource.FieldValuesProvideMode = pivotGridControl.ChartFieldValuesProvideMode.ToCorePivotChartFieldValuesProvideMode();
			xrPivotGrid.OptionsChartDataSource.SelectionOnly = pivotGridControl.ChartSelectionOnly;
			xrPivotGrid.OptionsChartDataSource.ProvideColumnTotals = pivotGridControl.ChartProvideColumnTotals;
			xrPivotGrid.OptionsChartDataSource.ProvideColumnGrandTotals = pivotGridControl.ChartProvideColumnGrandTotals;
			xrPivotGrid.OptionsChartDataSource.ProvideColumnCustomTotals = pivotGridControl.ChartProvideColumnCustomTotals;
			xrPivotGrid.OptionsChartDataSource.ProvideRowTotals = pivotGridControl.ChartProvideRowTotals;
			xrPivotGrid.OptionsChartDataSource.ProvideRowGrandTotals = pivotGridControl.ChartProvideRowGrandTotals;
			xrPivotGrid.OptionsChartDataSource.ProvideRowCustomTotals = pivotGridControl.ChartProvideRowCustomTotals;
			xrPivotGrid.OptionsChartDataSource.ProvideColumnFieldValuesAsType = pivotGridControl.ChartProvideColumnFieldValuesAsType;
			xrPivotGrid.OptionsChartDataSource.ProvideRowFieldValuesAsType = pivotGridControl.ChartProvideRowFieldValuesAsType;
			xrPivotGrid.OptionsChartDataSource.ProvideCellValuesAsType = pivotGridControl.ChartProvideCellValuesAsType;
			xrPivotGrid.OptionsBehavior.CopyToClipboardWithFieldValues = pivotGridControl.CopyToClipboardWithFieldValues;
			// Folds the single SelectMode back into two flags; any mode other than None or
			// Multiple lands in the single-selection branch. The None branch sets only
			// CellSelection and leaves MultiSelect as it was, which matches the forward mapping,
			// where MultiSelect is ignored once CellSelection is false.
			if (pivotGridControl.SelectMode == Xpf.PivotGrid.SelectMode.None)
				xrPivotGrid.GetData().OptionsSelection.CellSelection = false;
			else if (pivotGridControl.SelectMode == Xpf.PivotGrid.SelectMode.Multiple) {
				xrPivotGrid.GetData().OptionsSelection.CellSelection = true;
				xrPivotGrid.GetData().OptionsSelection.MultiSelect = true;
			} else {
				xrPivotGrid.GetData().OptionsSelection.CellSelection = true;
				xrPivotGrid.GetData().OptionsSelection.MultiSelect = false;
			}
		}
		/// <summary>
		/// Replaces dest's fields with converted copies of source's fields. The first loop creates
		/// and fills one WPF field per report field and records each pair. Links between fields are
		/// left to the second loop because a group member or sort-by-summary field may come later
		/// in the collection and would have no counterpart yet.
		/// </summary>
		static void CopyFields(DevExpress.XtraReports.UI.XRPivotGrid source, DevExpress.Xpf.PivotGrid.PivotGridControl dest) {
			// Maps each report field to the WPF field created from it. Dictionary.Add throws on a
			// duplicate key, so the same field instance appearing twice in source.Fields would
			// raise an ArgumentException.
			Dictionary<DevExpress.XtraPivotGrid.PivotGridFieldBase, DevExpress.Xpf.PivotGrid.PivotGridField> pairs = new Dictionary<DevExpress.XtraPivotGrid.PivotGridFieldBase, DevExpress.Xpf.PivotGrid.PivotGridField>();
			// Clearing first means the target holds only the copied fields, and each new field
			// gets the same index as its source field, which the second loop relies on.
			dest.Fields.Clear();
			foreach(DevExpress.XtraReports.UI.PivotGrid.XRPivotGridField field in source.Fields) {
				DevExpress.Xpf.PivotGrid.PivotGridField pivotGridField = dest.Fields.Add();
				pairs.Add(field, pivotGridField);
				pivotGridField.Name = field.Name;
				// Integer widths from the report field widen to double here; the reverse
				// CopyFields truncates them back.
				pivotGridField.MinWidth = (double)field.MinWidth;
				pivotGridField.Width = (double)field.Width;
				pivotGridField.AllowedAreas = field.AllowedAreas.ToFieldAllowedAreas();
				pivotGridField.Area = field.Area.ToFieldArea();
				pivotGridField.AreaIndex = field.AreaIndex;
				pivotGridField.Caption = field.Caption;
				pivotGridField.ExpandedInFieldsGroup = field.ExpandedInFieldsGroup;
				pivotGridField.EmptyCellText = field.EmptyCellText;
				pivotGridField.EmptyValueText = field.EmptyValueText;
				pivotGridField.FieldName = field.FieldName;
				pivotGridField.GrandTotalText = field.GrandTotalText;
				pivotGridField.GroupInterval = field.GroupInterval.ToFieldGroupInterval();
				pivotGridField.GroupIntervalNumericRange = field.GroupIntervalNumericRange;
				pivotGridField.RunningTotal = field.RunningTotal;
				pivotGridField.SortMode = field.SortMode.ToFieldSortMode();
				pivotGridField.SortOrder = field.SortOrder.ToFieldSortOrder();
				pivotGridField.SummaryType = field.SummaryType.ToFieldSummaryType();
				pivotGridField.SummaryDisplayType = field.SummaryDisplayType.ToFieldSummaryDisplayType();
				pivotGridField.TopValueCount = field.TopValueCount;
				pivotGridField.TopValueShowOthers = field.TopValueShowOthers;
				pivotGridField.TopValueType = field.TopValueType.ToFieldTopValueType();
				pivotGridField.TotalsVisibility = field.TotalsVisibility.ToFieldTotalsVisibility();
				pivotGridField.UnboundType = field.UnboundType.ToFieldUnboundColumnType();
				pivotGridField.UnboundExpression = field.UnboundExpression;
				pivotGridField.UnboundFieldName = field.UnboundFieldName;
				// The report's tri-state options are mapped to nullable booleans through
				// ToNullableBoolean; the reverse CopyFields maps them back with ToDefaultBoolean.
				pivotGridField.UseNativeFormat = field.UseNativeFormat.ToNullableBoolean();
				pivotGridField.Visible = field.Visible;
				pivotGridField.AllowSort = field.Options.AllowSort.ToNullableBoolean();
				pivotGridField.AllowFilter = field.Options.AllowFilter.ToNullableBoolean();
				pivotGridField.AllowDrag = field.Options.AllowDrag.ToNullableBoolean();
				pivotGridField.AllowExpand = field.Options.AllowExpand.ToNullableBoolean();
				pivotGridField.AllowSortBySummary = field.Options.AllowSortBySummary.ToNullableBoolean();
				pivotGridField.ShowInCustomizationForm = field.Options.ShowInCustomizationForm;
				pivotGridField.ShowGrandTotal = field.Options.ShowGrandTotal;
				pivotGridField.ShowTotals = field.Options.ShowTotals;
				pivotGridField.ShowValues = field.Options.ShowValues;
				pivotGridField.ShowCustomTotals = field.Options.ShowCustomTotals;
				pivotGridField.ShowSummaryTypeName = field.Options.ShowSummaryTypeName;
				pivotGridField.HideEmptyVariationItems = field.Options.HideEmptyVariationItems;
				pivotGridField.OlapFilterUsingWhereClause = field.Options.OLAPFilterUsingWhereClause.ToFieldOLAPFilterUsingWhereClause();
				// Only the field name and summary type of the sort-by-summary setting are copied
				// in this loop; the field reference itself is resolved in the second loop through
				// pairs.
				pivotGridField.SortByFieldName = field.SortBySummaryInfo.FieldName;
				pivotGridField.SortBySummaryType = field.SortBySummaryInfo.SummaryType.ToFieldSummaryType();
				// Only the format strings of the five format objects are carried over; their other
				// settings are not copied.
				pivotGridField.CellFormat = field.CellFormat.FormatString;
				pivotGridField.GrandTotalCellFormat = field.GrandTotalCellFormat.FormatString;
				pivotGridField.TotalCellFormat = field.TotalCellFormat.FormatString;
				pivotGridField.TotalValueFormat = field.TotalValueFormat.FormatString;
				pivotGridField.ValueFormat = field.ValueFormat.FormatString;
			}
			// Second pass, index-aligned: source.Fields[i] and dest.Fields[i] are the pair created
			// together in the first loop, because dest was cleared before that loop added to it.
			for(int i = 0;i < source.Fields.Count;i++) {
				DevExpress.XtraReports.UI.PivotGrid.XRPivotGridField field = source.Fields[i];
				DevExpress.Xpf.PivotGrid.PivotGridField pivotGridField = dest.Fields[i];
				// A group is created on the target field only when it has none yet, and then each
				// group member that has a counterpart in pairs is added to it. Members that are
				// not in source.Fields are skipped, and GroupIndex takes the report field's
				// InnerGroupIndex.
				if(field.Group != null) {
					if(pivotGridField.Group == null)
						pivotGridField.Group = new PivotGridGroup();
					foreach(DevExpress.XtraReports.UI.PivotGrid.XRPivotGridField fieldInGroup in field.Group)
						if(pairs.ContainsKey(fieldInGroup))
							pivotGridField.Group.Add(pairs[fieldInGroup]);
					pivotGridField.GroupIndex = field.InnerGroupIndex;
				}
				// The sort-by-summary link is set only when the referenced field is one of the
				// copied fields; a reference to any other field is dropped, leaving only the
				// SortByFieldName set earlier.
				if(field.SortBySummaryInfo.Field != null && pairs.ContainsKey(field.SortBySummaryInfo.Field))
					pivotGridField.SortByField = pairs[field.SortBySummaryInfo.Field];
			}
		}
		/// <summary>
		/// Mirror of the other CopyFields, copying from the control to the report grid, with the
		/// same clear-then-two-pass structure and the same index alignment between source.Fields
		/// and dest.Fields.
		/// </summary>
		static void CopyFields(DevExpress.Xpf.PivotGrid.PivotGridControl source, DevExpress.XtraReports.UI.XRPivotGrid dest) {
			Dictionary<DevExpress.Xpf.PivotGrid.PivotGridField, DevExpress.XtraPivotGrid.PivotGridFieldBase> pairs = new Dictionary<DevExpress.Xpf.PivotGrid.PivotGridField, DevExpress.XtraPivotGrid.PivotGridFieldBase>();
			dest.Fields.Clear();
			foreach(DevExpress.Xpf.PivotGrid.PivotGridField field in source.Fields) {
				// The value returned by Add is cast to XRPivotGridField so that its Options,
				// SortBySummaryInfo and format objects can be reached.
				DevExpress.XtraReports.UI.PivotGrid.XRPivotGridField pivotGridField = (DevExpress.XtraReports.UI.PivotGrid.XRPivotGridField)dest.Fields.Add();
				pairs.Add(field, pivotGridField);
				pivotGridField.Name = field.Name;
				// Double widths are cast to int, truncating any fraction; for example, a Width of
				// 99.9 becomes 99.
				pivotGridField.MinWidth = (int)field.MinWidth;
				pivotGridField.Width = (int)field.Width;
				pivotGridField.AllowedAreas = field.AllowedAreas.ToPivotAllowedAreas();
				pivotGridField.Area = field.Area.ToPivotArea();
				pivotGridField.AreaIndex = field.AreaIndex;
				pivotGridField.Caption = field.Caption;
				pivotGridField.ExpandedInFieldsGroup = field.ExpandedInFieldsGroup;
				pivotGridField.EmptyCellText = field.EmptyCellText;
				pivotGridField.EmptyValueText = field.EmptyValueText;
				pivotGridField.FieldName = field.FieldName;
				pivotGridField.GrandTotalText = field.GrandTotalText;
				pivotGridField.GroupInterval = field.GroupInterval.ToPivotGroupInterval();
				pivotGridField.GroupIntervalNumericRange = field.GroupIntervalNumericRange;
				pivotGridField.RunningTotal = field.RunningTotal;
				pivotGridField.SortMode = field.SortMode.ToPivotSortMode();
				pivotGridField.SortOrder = field.SortOrder.ToPivotSortOrder();
				pivotGridField.SummaryType = field.SummaryType.ToPivotSummaryType();
				pivotGridField.SummaryDisplayType = field.SummaryDisplayType.ToPivotSummaryDisplayType();
				pivotGridField.TopValueCount = field.TopValueCount;
				pivotGridField.TopValueShowOthers = field.TopValueShowOthers;
				pivotGridField.TopValueType = field.TopValueType.ToPivotTopValueType();
				pivotGridField.TotalsVisibility = field.TotalsVisibility.ToPivotTotalsVisibility();
				pivotGridField.UnboundType = field.UnboundType.ToUnboundColumnType();
				pivotGridField.UnboundExpression = field.UnboundExpression;
				pivotGridField.UnboundFieldName = field.UnboundFieldName;
				// Nullable booleans from the control are mapped back to the report's tri-state
				// values with ToDefaultBoolean, the inverse of the ToNullableBoolean mapping.
				pivotGridField.UseNativeFormat = field.UseNativeFormat.ToDefaultBoolean();
				pivotGridField.Visible = field.Visible;
				pivotGridField.Options.AllowSort = field.AllowSort.ToDefaultBoolean();
				pivotGridField.Options.AllowFilter = field.AllowFilter.ToDefaultBoolean();
				pivotGridField.Options.AllowDrag = field.AllowDrag.ToDefaultBoolean();
				pivotGridField.Options.AllowExpand = field.AllowExpand.ToDefaultBoolean();
				pivotGridField.Options.AllowSortBySummary = field.AllowSortBySummary.ToDefaultBoolean();
				pivotGridField.Options.ShowInCustomizationForm = field.ShowInCustomizationForm;
				pivotGridField.Options.ShowGrandTotal = field.ShowGrandTotal;
				pivotGridField.Options.ShowTotals = field.ShowTotals;
				pivotGridField.Options.ShowValues = field.ShowValues;
				pivotGridField.Options.ShowCustomTotals = field.ShowCustomTotals;
				pivotGridField.Options.ShowSummaryTypeName = field.ShowSummaryTypeName;
				pivotGridField.Options.HideEmptyVariationItems = field.HideEmptyVariationItems;
				pivotGridField.Options.OLAPFilterUsingWhereClause = field.OlapFilterUsingWhereClause.ToPivotOLAPFilterUsingWhereClause();
				// As in the other direction, the summary field is carried by name here and by
				// object reference in the second loop.
				pivotGridField.SortBySummaryInfo.FieldName = field.SortByFieldName;
				pivotGridField.SortBySummaryInfo.SummaryType = field.SortBySummaryType.ToPivotSummaryType();
				pivotGridField.CellFormat.FormatString = field.CellFormat;
				pivotGridField.GrandTotalCellFormat.FormatString = field.GrandTotalCellFormat;
				pivotGridField.TotalCellFormat.FormatString = field.TotalCellFormat;
				pivotGridField.TotalValueFormat.FormatString = field.TotalValueFormat;
				pivotGridField.ValueFormat.FormatString = field.ValueFormat;
			}
			// Second pass over the same indices; each field created in the first loop now exists,
			// so group members and sort-by-summary targets can be looked up in pairs.
			for(int i = 0;i < source.Fields.Count;i++) {
				DevExpress.Xpf.PivotGrid.PivotGridField field = source.Fields[i];
				DevExpress.XtraReports.UI.PivotGrid.XRPivotGridField pivotGridField = dest.Fields[i];
				if(field.Group != null) {
					if(pivotGridField.Group == null) {
						// When the report field has no group, a new PivotGridGroup is wrapped in a
						// PivotGroupFields collection and the field itself is added to it first.
						// The group's members are then added through pivotGridField.Group, and
						// only those with a counterpart in pairs are included.
						DevExpress.XtraPivotGrid.PivotGroupFields root = new DevExpress.XtraPivotGrid.PivotGroupFields(new DevExpress.XtraPivotGrid.PivotGridGroup());
						root.Add(pivotGridField);
					}
					foreach(DevExpress.Xpf.PivotGrid.PivotGridField fieldInGroup in field.Group)
						if(pairs.ContainsKey(fieldInGroup))
							pivotGridField.Group.Add(pairs[fieldInGroup]);
				}
				// The sort-by-summary reference is resolved only when the control's SortByField is
				// one of the copied fields; otherwise only the name copied in the first loop
				// remains.
				if(field.SortByField != null && pairs.ContainsKey(field.SortByField))
					pivotGridField.SortBySummaryInfo.Field = pairs[field.SortByField];
			}
		}
	}
}
