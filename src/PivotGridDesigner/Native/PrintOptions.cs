/*
 * Exposes ten boolean view and print settings of an XRPivotGrid as OptionViewModel items. They are
 * grouped into three lists, Lines, Headers and FieldValues, for display, and are also available
 * one by one through properties. Each option's callback writes the new value straight into the
 * pivot grid and then raises PrintOptionsChanged so a listener can refresh. Initial values are
 * read once in the constructor.
 */
using System;
using System.Collections.Generic;
using DevExpress.Mvvm.Native;
using DevExpress.XtraPivotGrid.Localization;
using DevExpress.XtraReports.UI;
namespace DevExpress.Xpf.Reports.UserDesigner.PivotGridDesigner.Native {
    public class PrintOptions {
        /// <summary>
        /// The three lists hold the same instances as the single-option fields, so toggling through
        /// a list or through a property changes the same object.
        /// </summary>
        readonly List<OptionViewModel> lines;
        readonly List<OptionViewModel> headers;
        readonly List<OptionViewModel> fieldValues;
        readonly OptionViewModel horizontalLines;
        readonly OptionViewModel verticalLines;
        readonly OptionViewModel filterHeaders;
        readonly OptionViewModel dataHeaders;
        readonly OptionViewModel columnHeaders;
        readonly OptionViewModel rowHeaders;
        readonly OptionViewModel headersOnEveryPage;
        readonly OptionViewModel unusedFilterFields;
        readonly OptionViewModel mergeColumnFieldValues;
        readonly OptionViewModel mergeRowFieldValues;
        /// <summary>
        /// Raised after every setting write. The sender is this object, and the arguments do not
        /// say which option changed.
        /// </summary>
        public event EventHandler PrintOptionsChanged;
        /// <summary>
        /// Each option gets a callback that assigns the new bool to the matching pivot-grid
        /// setting, a localized caption, and the setting's value at construction time. Changes made
        /// to the pivot grid elsewhere afterwards are not read back.
        /// </summary>
        public PrintOptions(XRPivotGrid pivotGrid) {
            horizontalLines = OptionViewModel.Create(x => DoWithPrintOptionsChanged(() =>
                pivotGrid.OptionsView.ShowHorzLines = x), PivotGridLocalizer.GetString(PivotGridStringId.PrintOptions_ShowHorizontalLines), pivotGrid.OptionsView.ShowHorzLines);
            verticalLines = OptionViewModel.Create(x => DoWithPrintOptionsChanged(() =>
                pivotGrid.OptionsView.ShowVertLines = x), PivotGridLocalizer.GetString(PivotGridStringId.PrintOptions_ShowVerticalLines), pivotGrid.OptionsView.ShowVertLines);
            filterHeaders = OptionViewModel.Create(x => DoWithPrintOptionsChanged(() =>
                pivotGrid.OptionsView.ShowFilterHeaders = x), PivotGridLocalizer.GetString(PivotGridStringId.PrintOptions_ShowFilterHeaders), pivotGrid.OptionsView.ShowFilterHeaders);
            dataHeaders = OptionViewModel.Create(x => DoWithPrintOptionsChanged(() =>
                pivotGrid.OptionsView.ShowDataHeaders = x), PivotGridLocalizer.GetString(PivotGridStringId.PrintOptions_ShowDataHeaders), pivotGrid.OptionsView.ShowDataHeaders);
            columnHeaders = OptionViewModel.Create(x => DoWithPrintOptionsChanged(() =>
                pivotGrid.OptionsView.ShowColumnHeaders = x), PivotGridLocalizer.GetString(PivotGridStringId.PrintOptions_ShowColumnHeaders), pivotGrid.OptionsView.ShowColumnHeaders);
            rowHeaders = OptionViewModel.Create(x => DoWithPrintOptionsChanged(() =>
                pivotGrid.OptionsView.ShowRowHeaders = x), PivotGridLocalizer.GetString(PivotGridStringId.PrintOptions_ShowRowHeaders), pivotGrid.OptionsView.ShowRowHeaders);
            // From here on, the options write OptionsPrint settings; the ones above write
            // OptionsView settings.
            headersOnEveryPage = OptionViewModel.Create(x => DoWithPrintOptionsChanged(() =>
                pivotGrid.OptionsPrint.PrintHeadersOnEveryPage = x), PivotGridLocalizer.GetString(PivotGridStringId.PrintOptions_PrintHeadersOnEveryPage), pivotGrid.OptionsPrint.PrintHeadersOnEveryPage);
            unusedFilterFields = OptionViewModel.Create(x => DoWithPrintOptionsChanged(() =>
                pivotGrid.OptionsPrint.PrintUnusedFilterFields = x), PivotGridLocalizer.GetString(PivotGridStringId.PrintOptions_PrintUnusedFilterFields), pivotGrid.OptionsPrint.PrintUnusedFilterFields);
            mergeColumnFieldValues = OptionViewModel.Create(x => DoWithPrintOptionsChanged(() =>
                pivotGrid.OptionsPrint.MergeColumnFieldValues = x), PivotGridLocalizer.GetString(PivotGridStringId.PrintOptions_MergeColumnFieldValues), pivotGrid.OptionsPrint.MergeColumnFieldValues);
            mergeRowFieldValues = OptionViewModel.Create(x => DoWithPrintOptionsChanged(() =>
                pivotGrid.OptionsPrint.MergeRowFieldValues = x), PivotGridLocalizer.GetString(PivotGridStringId.PrintOptions_MergeRowFieldValues), pivotGrid.OptionsPrint.MergeRowFieldValues);
            // The lists are built only after all ten options exist. Their order is the enumeration
            // order, and Headers mixes four OptionsView settings with two OptionsPrint settings.
            lines = new List<OptionViewModel> { horizontalLines, verticalLines };
            headers = new List<OptionViewModel> { filterHeaders, dataHeaders, columnHeaders, rowHeaders, headersOnEveryPage, unusedFilterFields };
            fieldValues = new List<OptionViewModel> { mergeColumnFieldValues, mergeRowFieldValues };
        }
        public IEnumerable<OptionViewModel> Lines {
            get { return lines; }
        }
        public IEnumerable<OptionViewModel> Headers {
            get { return headers; }
        }
        public IEnumerable<OptionViewModel> FieldValues {
           get { return fieldValues; }
        }
        public OptionViewModel HorizontalLines { 
            get { return horizontalLines; }
        }
        public OptionViewModel VerticalLines { 
            get { return verticalLines; }
        }
        public OptionViewModel FilterHeaders { 
            get { return filterHeaders; }
        }
        public OptionViewModel DataHeaders { 
            get { return dataHeaders; }
        }
        public OptionViewModel ColumnHeaders { 
            get { return columnHeaders; }
        }
        public OptionViewModel RowHeaders { 
            get { return rowHeaders; }
        }
        public OptionViewModel HeadersOnEveryPage { 
            get { return headersOnEveryPage; }
        }
        public OptionViewModel UnusedFilterFields { 
            get { return unusedFilterFields; }
        }
        public OptionViewModel MergeColumnFieldValues {
            get { return mergeColumnFieldValues; }
        }
        public OptionViewModel MergeRowFieldValues {
           get { return mergeRowFieldValues; }
        }
        /// <summary>
        /// The write runs first so handlers observe the new value. Do skips the call when there are
        /// no subscribers, and if the write throws, no event is raised.
        /// </summary>
        void DoWithPrintOptionsChanged(Action action) {
            action();
            PrintOptionsChanged.Do(x => x(this, EventArgs.Empty));
        }
    }
}
