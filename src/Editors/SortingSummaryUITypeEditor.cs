/*
 * A WPF control that edits the group sorting summary of the current selection. Setting EditValue
 * copies the summary's function, sort order, null handling, field and enabled state into
 * dependency properties, which the template can bind to. SaveCommand writes those five values
 * back. Changing the function or the null handling rebuilds a preview. The preview comes from a
 * fixed sample array, and its summary result is computed by SummaryHelper. The selected field
 * takes no part in the preview.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using DevExpress.Diagram.Core;
using DevExpress.Diagram.Core.Native;
using DevExpress.Mvvm;
using DevExpress.Mvvm.Native;
using DevExpress.Mvvm.UI.Native;
using DevExpress.Xpf.Reports.UserDesigner.FieldList;
using DevExpress.Xpf.Reports.UserDesigner.Native;
using DevExpress.Xpf.Reports.UserDesigner.Native.ReportExtensions;
using DevExpress.XtraReports.Native;
using DevExpress.XtraReports.Native.Summary;
using DevExpress.XtraReports.UI;

namespace DevExpress.Xpf.Reports.UserDesigner.Editors {
    public class SortingSummaryUITypeEditor : Control {
        public static readonly DependencyProperty EditValueProperty;
        public static readonly DependencyProperty EnableSummaryProperty;
        public static readonly DependencyProperty FieldProperty;
        public static readonly DependencyProperty SummaryFunctionProperty;
        public static readonly DependencyProperty SortOrderProperty;
        public static readonly DependencyProperty IgnoreNullValuesProperty;
        public static readonly DependencyProperty FieldListNodesProperty;
        static readonly DependencyPropertyKey PreviewDataPropertyKey;
        public static readonly DependencyProperty PreviewDataProperty;
        static readonly DependencyPropertyKey PreviewResultPropertyKey;
        public static readonly DependencyProperty PreviewResultProperty;

        /// <summary>
        /// Only four properties have change callbacks. EditValue reloads every setting.
        /// SummaryFunction and IgnoreNullValues refresh the preview. FieldListNodes looks up the
        /// field and then refreshes the preview. EnableSummary, Field and SortOrder have no
        /// callback.
        /// </summary>
        static SortingSummaryUITypeEditor() {
            DependencyPropertyRegistrator<SortingSummaryUITypeEditor>.New()
                .Register(owner => owner.EditValue, out EditValueProperty, null, d => d.OnEditValueChanged())
                .Register(d => d.EnableSummary, out EnableSummaryProperty, false)
                .Register(d => d.Field, out FieldProperty, null)
                .Register(d => d.SummaryFunction, out SummaryFunctionProperty, SortingSummaryFunction.Sum, d => d.UpdatePreviewData())
                .Register(d => d.SortOrder, out SortOrderProperty, XRColumnSortOrder.Ascending)
                .Register(d => d.IgnoreNullValues, out IgnoreNullValuesProperty, false, d => d.UpdatePreviewData())
                .Register(d => d.FieldListNodes, out FieldListNodesProperty, null, d => d.OnFieldNodesChanged())
                .RegisterReadOnly(owner => owner.PreviewData, out PreviewDataPropertyKey, out PreviewDataProperty, new ObservableCollection<object>())
                .RegisterReadOnly(owner => owner.PreviewResult, out PreviewResultPropertyKey, out PreviewResultProperty, null)
                .OverrideDefaultStyleKey();
        }

        public SelectionModel<XRGroupSortingSummary> EditValue {
            get { return (SelectionModel<XRGroupSortingSummary>)this.GetValue(EditValueProperty); }
            set { this.SetValue(EditValueProperty, value); }
        }

        public bool EnableSummary
        {
            get { return (bool)this.GetValue(EnableSummaryProperty); }
            set { this.SetValue(EnableSummaryProperty, value); }
        }

        public BindingData Field
        {
            get { return (BindingData)this.GetValue(FieldProperty); }
            set { this.SetValue(FieldProperty, value); }
        }

        public SortingSummaryFunction SummaryFunction
        {
            get { return (SortingSummaryFunction)this.GetValue(SummaryFunctionProperty); }
            set { this.SetValue(SummaryFunctionProperty, value); }
        }

        public XRColumnSortOrder SortOrder
        {
            get { return (XRColumnSortOrder)this.GetValue(SortOrderProperty); }
            set { this.SetValue(SortOrderProperty, value); }
        }

        public bool IgnoreNullValues
        {
            get { return (bool)this.GetValue(IgnoreNullValuesProperty); }
            set { this.SetValue(IgnoreNullValuesProperty, value); }
        }

        public IEnumerable<FieldListNodeBase> FieldListNodes
        {
            get { return (IEnumerable<FieldListNodeBase>)this.GetValue(FieldListNodesProperty); }
            set { this.SetValue(FieldListNodesProperty, value); }
        }

        public ObservableCollection<object> PreviewData
        {
            get { return (ObservableCollection<object>)this.GetValue(PreviewDataProperty); }
            private set { this.SetValue(PreviewDataPropertyKey, value); }
        }

        public object PreviewResult
        {
            get { return this.GetValue(PreviewResultProperty); }
            private set { this.SetValue(PreviewResultPropertyKey, value); }
        }

        public ICommand SaveCommand
       {
            get;
            private set;
        }

        /// <summary>
        /// Fixed sample values for the preview, unrelated to the bound data. The single null lets
        /// IgnoreNullValues change the outcome: with it on the preview holds seven values, with it
        /// off all eight. The seven non-null values add up to 32.
        /// </summary>
        readonly object[] intData = new object[] {
            5,
            null,
            7,
            -2,
            5,
            4,
            10,
            3,
        };

        public SortingSummaryUITypeEditor()
        {
            // Each instance gets its own collection because a reference-type default in property
            // metadata is shared by every instance.
            PreviewData = new ObservableCollection<object>();
            SaveCommand = DelegateCommandFactory.Create(Save);
        }

        /// <summary>
        /// Each setting is overwritten only when TryGetPropertyValue succeeds; otherwise the editor
        /// keeps its current value for that setting.
        /// </summary>
        void OnEditValueChanged()
        {
            SortingSummaryFunction summary;
            if (EditValue.TryGetPropertyValue(x => x.Function, out summary))
                SummaryFunction = summary;

            XRColumnSortOrder sortOrder;
            if(EditValue.TryGetPropertyValue(x => x.SortOrder, out sortOrder))
                SortOrder = sortOrder;

            bool ignoreNullValue;
            if(EditValue.TryGetPropertyValue(x => x.IgnoreNullValues, out ignoreNullValue))
                IgnoreNullValues = ignoreNullValue;

            // Field is assigned unconditionally, so it becomes null whenever the stored field name
            // is not a BindingData.
            Field = EditValue.GetPropertyValueCore(x => x.FieldName) as BindingData;

            bool existingSummary;
            if (EditValue.TryGetPropertyValue(x => x.Enabled, out existingSummary))
                EnableSummary = existingSummary;

            // The property callbacks fire only when a value actually changes, so this call
            // refreshes the preview even when the function and null handling stayed the same.
            UpdatePreviewData();
        }

        /// <summary>
        /// Field goes through the Core setter, mirroring the Core getter used when loading.
        /// </summary>
        private void Save()
        {
            EditValue.SetPropertyValue(x => x.Function, SummaryFunction);
            EditValue.SetPropertyValue(x => x.SortOrder, SortOrder);
            EditValue.SetPropertyValueCore(x => x.FieldName, Field);
            EditValue.SetPropertyValue(x => x.IgnoreNullValues, IgnoreNullValues);
            EditValue.SetPropertyValue(x => x.Enabled, EnableSummary);
        }

        /// <summary>
        /// A null node list leaves both the field and the preview untouched.
        /// </summary>
        void OnFieldNodesChanged() {
            if (FieldListNodes == null) {
                return;
            }
            var bindingDataProvider = new BindingDataHierarchicalPathProvider();
            // The locator walks the nodes through their BindingData and Children members and
            // searches for the current Field.
            var locator = new HierarchicalDataLocator(FieldListNodes, "BindingData", "Children", null, bindingDataProvider);
            locator.FindItemByValue(Field);
            this.UpdatePreviewData();
        }

        /// <summary>
        /// The preview is rebuilt from scratch on every call. The samples are copied in order,
        /// skipping null and DBNull entries when IgnoreNullValues is set.
        /// </summary>
        void UpdatePreviewData() {
            PreviewData.Clear();
            var data = new ArrayList();
            data.AddRange(intData);
            foreach(var o in data) {
                if(IgnoreNullValues && (o == null || o is DBNull))
                    continue;
                PreviewData.Add(o);
            }
            var summaryHelper = new SummaryHelper();
            // The result is computed over the filtered collection, so ignored nulls never reach
            // SummaryHelper.
            PreviewResult = summaryHelper.CalcResult(SummaryFunction, PreviewData);
        }
    }
}
