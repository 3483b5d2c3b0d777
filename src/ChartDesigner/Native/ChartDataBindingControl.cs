/*
 * Binds a chart being designed to its data: a data source picker plus five drop areas, for series,
 * argument, value, color and tooltip hint data members. Picking a source in CurrentDataSource
 * writes it through the diagram selection to the chart's DataSource, then refreshes the field list
 * and the drop areas. UpdateInnerControlsState reads the source back under the lock, so reading it
 * does not write it again. AnyDataSet is true once a source or any data member is set.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using DevExpress.Diagram.Core;
using DevExpress.Diagram.Core.Native;
using DevExpress.Internal;
using DevExpress.Mvvm.UI.Native;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Reports.UserDesigner.ChartDesigner.Native.Wrappers;
using DevExpress.Xpf.Reports.UserDesigner.ControlsUtils;
using DevExpress.Xpf.Reports.UserDesigner.Editors;
using DevExpress.Xpf.Reports.UserDesigner.FieldList;
using DevExpress.Xpf.Reports.UserDesigner.GroupSort.Native;
using DevExpress.Xpf.Reports.UserDesigner.Localization;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram.Native;
using DevExpress.XtraReports.Native;
using DevExpress.XtraReports.UI;

namespace DevExpress.Xpf.Reports.UserDesigner.ChartDesigner.Native {
    public class ChartDataBindingControl : Control {
        /// <summary>
        /// Guards CurrentDataSource: assignments made inside DoLockedAction are skipped by
        /// OnCurrentDataSourceChanged, which breaks the loop between reading the chart and writing
        /// it.
        /// </summary>
        private readonly Locker locker = new Locker();
        private DataMemberDropTargetControlBase seriesDataMemberDropTargetControl;
        private DataMemberDropTargetControlBase argumentDataMemberDropTargetControl;
        private DataMemberDropTargetControlBase valueDataMemberDropTargetControl;
        private DataMemberDropTargetControlBase colorDataMemberDropTargetControl;
        private DataMemberDropTargetControlBase toolTipHintDataMemberDropTargetControl;

        public static readonly DependencyProperty NodesProperty;
        public static readonly DependencyProperty AnyDataSetProperty;
        /// <summary>
        /// Registered with a change callback, so every assignment, including those in
        /// OnApplyTemplate and UpdateInnerControlsState, goes through OnCurrentDataSourceChanged.
        /// </summary>
        public static readonly DependencyProperty CurrentDataSourceProperty;
        public static readonly DependencyProperty ChartDesignerReportModelProperty;
        public static readonly DependencyProperty ReportModelProperty;
        public static readonly DependencyProperty DesignerXRChartDiagramItemProperty;
        public static readonly DependencyProperty ChartDesignerDataSourcesProperty;

        static ChartDataBindingControl() {
            DependencyPropertyRegistrator<ChartDataBindingControl>.New()
                .Register(d => d.Nodes, out NodesProperty, null)
                .Register(d => d.AnyDataSet, out AnyDataSetProperty, false)
                .Register(d => d.CurrentDataSource, out CurrentDataSourceProperty, null, d => d.OnCurrentDataSourceChanged())
                .Register(d => d.ChartDesignerReportModel, out ChartDesignerReportModelProperty, null)
                .Register(d => d.ReportModel, out ReportModelProperty, null)
                .Register(d => d.DesignerXRChartDiagramItem, out DesignerXRChartDiagramItemProperty, null)
                .Register(d => d.ChartDesignerDataSources, out ChartDesignerDataSourcesProperty, null).OverrideDefaultStyleKey();
        }

        #region Dependency Properties
        public IEnumerable<FieldListNodeBase> Nodes {
            get { return (IEnumerable<FieldListNodeBase>)GetValue(NodesProperty); }
            set { SetValue(NodesProperty, value); }
        }
        public bool AnyDataSet {
            get { return (bool)GetValue(AnyDataSetProperty); }
            set { SetValue(AnyDataSetProperty, value); }
        }
        public object CurrentDataSource {
            get { return GetValue(CurrentDataSourceProperty); }
            set { SetValue(CurrentDataSourceProperty, value); }
        }
        public XtraReportDiagramItem ChartDesignerReportModel {
            get { return (XtraReportDiagramItem)GetValue(ChartDesignerReportModelProperty); }
            set { SetValue(ChartDesignerReportModelProperty, value); }
        }
        public XtraReportDiagramItem ReportModel {
            get { return (XtraReportDiagramItem)GetValue(ReportModelProperty); }
            set { SetValue(ReportModelProperty, value); }
        }
        public DesignerXRChartDiagramItem DesignerXRChartDiagramItem {
            get { return (DesignerXRChartDiagramItem)GetValue(DesignerXRChartDiagramItemProperty); }
            set { SetValue(DesignerXRChartDiagramItemProperty, value); }
        }
        public IEnumerable<FieldListNodeBase> ChartDesignerDataSources {
            get { return (IEnumerable<FieldListNodeBase>)GetValue(ChartDesignerDataSourcesProperty); }
            set { SetValue(ChartDesignerDataSourcesProperty, value); }
        }
        #endregion

        /// <summary>
        /// The drop-area fields are null until the template is applied, so each is refreshed
        /// through Do, which skips a null target.
        /// </summary>
        public void UpdateInnerControlsState() {
            seriesDataMemberDropTargetControl.Do(x => x.UpdateControlState());
            argumentDataMemberDropTargetControl.Do(x => x.UpdateControlState());
            valueDataMemberDropTargetControl.Do(x => x.UpdateControlState());
            colorDataMemberDropTargetControl.Do(x => x.UpdateControlState());
            toolTipHintDataMemberDropTargetControl.Do(x => x.UpdateControlState());

            locker.DoLockedAction(() => {
                // Prefers the DataSource explicitly set on the selected chart; when it is null,
                // the effective source is used as a fallback.
                var dataSource = ChartDesignerReportModel.Diagram.SelectionModel.GetPropertyValueCore<XRChart, object>(x => x.DataSource);
                CurrentDataSource = dataSource == null ? GetChartEffectiveDataSource() : dataSource;
            });

            // Runs after CurrentDataSource is settled, because both the field list and AnyDataSet
            // read it.
            UpdateDataSourcesFieldList();
            UpdateAnyDataSet();
        }
        public override void OnApplyTemplate() {
            base.OnApplyTemplate();

            // The template is expected to supply all five parts; each one is cast and subscribed
            // without a null check.
            seriesDataMemberDropTargetControl = (DataMemberDropTargetControlBase)GetTemplateChild("PART_SeriesArea");
            // A drop area that changes its own state recomputes AnyDataSet, so the flag follows
            // edits made in any single area.
            seriesDataMemberDropTargetControl.ControlStateUpdated += (s, e) => UpdateAnyDataSet();
            argumentDataMemberDropTargetControl = (DataMemberDropTargetControlBase)GetTemplateChild("PART_ArgumentArea");
            argumentDataMemberDropTargetControl.ControlStateUpdated += (s, e) => UpdateAnyDataSet();
            valueDataMemberDropTargetControl = (DataMemberDropTargetControlBase)GetTemplateChild("PART_ValueArea");
            valueDataMemberDropTargetControl.ControlStateUpdated += (s, e) => UpdateAnyDataSet();
            colorDataMemberDropTargetControl = (DataMemberDropTargetControlBase)GetTemplateChild("PART_ColorArea");
            colorDataMemberDropTargetControl.ControlStateUpdated += (s, e) => UpdateAnyDataSet();
            toolTipHintDataMemberDropTargetControl = (DataMemberDropTargetControlBase)GetTemplateChild("PART_ToolTipHintArea");
            toolTipHintDataMemberDropTargetControl.ControlStateUpdated += (s, e) => UpdateAnyDataSet();

            // Takes the initial value from the chart wrapped by DesignerXRChartDiagramItem; this
            // assignment is not locked, so it also passes through OnCurrentDataSourceChanged.
            CurrentDataSource = ((IDataContainer)DesignerXRChartDiagramItem.XRObject).GetEffectiveDataSource();

            UpdateAnyDataSet();
        }

        void OnCurrentDataSourceChanged() {
            locker.DoLockedActionIfNotLocked(() => {
                // Writes to the chart only when the picked source differs from the effective one,
                // so reselecting the current source makes no change to the chart.
                if(GetChartEffectiveDataSource() != CurrentDataSource)
                    ChartDesignerReportModel.Diagram.SelectionModel.SetPropertyValueCore<XRChart, object>(x => x.DataSource, CurrentDataSource);
                UpdateDataSourcesFieldList();
                // Runs while this method holds the lock, so the CurrentDataSource assignment
                // inside it does not trigger this method again.
                UpdateInnerControlsState();
            });
        }
        /// <summary>
        /// Resolves the chart that owns the current selection, then asks that chart for the source
        /// it actually uses.
        /// </summary>
        object GetChartEffectiveDataSource() {
            var diagramItem = ChartDesignerReportModel.Diagram.SelectionModel.GetUnderlyingItem();
            var chart = GetChartDiagramItem((IDiagramItem)diagramItem).XRObject;
            return ((IDataContainer)chart).GetEffectiveDataSource();
        }

        /// <summary>
        /// Climbs the ParentItem chain from the given item until it reaches an XRChartDiagramItem,
        /// so a selected element nested inside a chart still leads to its chart.
        /// </summary>
        static XRChartDiagramItem GetChartDiagramItem(IDiagramItem diagramItem) {
            return diagramItem as XRChartDiagramItem ?? GetChartDiagramItem(diagramItem.ParentItem());
        }

        void UpdateDataSourcesFieldList() {
            // A null DataMember is passed as an empty string, so a chart with no member looks up
            // the data source node itself.
            var node = GroupSortUtils.FindDataMemberNode(ReportModel, CurrentDataSource, DesignerXRChartDiagramItem.XRObject.DataMember ?? string.Empty, true);
            // Gives either the found node followed by the None node, or only the None node when no
            // match exists, so the list always offers None.
            Nodes = node.Return(x => x.Yield().Concat(FieldListDataSource.GetNoneNode().Yield()),
                    () => FieldListDataSource.GetNoneNode().Yield());
        }

        void UpdateAnyDataSet() {
            // A missing drop area counts as unset; for example, with no source and only the value
            // area set, the result is still true.
            AnyDataSet = CurrentDataSource != null ||
                         seriesDataMemberDropTargetControl.Return(x => x.IsDataMemberSet, () => false) ||
                         argumentDataMemberDropTargetControl.Return(x => x.IsDataMemberSet, () => false) ||
                         valueDataMemberDropTargetControl.Return(x => x.IsDataMemberSet, () => false) ||
                         colorDataMemberDropTargetControl.Return(x => x.IsDataMemberSet, () => false) ||
                         toolTipHintDataMemberDropTargetControl.Return(x => x.IsDataMemberSet, () => false);
        }
    }
}
