/*
 * Keeps a chart, its series, the chosen series' points and one chosen point in step as WPF
 * dependency properties for picking a series point. Setting Chart fills Series from that chart and
 * selects its first series. Each new selected series fills Points and refreshes the
 * incompatibility message, and each new Points list makes its first point the EditValue, which in
 * turn sets IsPointChosen. Because of this cascade, changing Chart or SelectedSeries overwrites
 * EditValue. Series and Points are list copies taken at that moment, so later edits to the chart's
 * collections are not reflected until those properties change again.
 */
namespace DevExpress.Xpf.Reports.UserDesigner.Editors {
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows;
    using DevExpress.Mvvm.Native;
    using DevExpress.Mvvm.UI.Native;
    using DevExpress.Xpf.Core;
    using DevExpress.Xpf.Core.Native;
    using DevExpress.XtraCharts;
    using DevExpress.XtraCharts.Localization;
    using DevExpress.XtraCharts.Native;
    using DevExpress.XtraReports.UI;
    public class SeriesPointUITypeEditor :
        System.Windows.Controls.Control {
        /// <summary>
        /// Registers each property once for the type. EditValue binds two-way by default, so a
        /// chosen point flows back to the bound source. The five derived properties are read-only
        /// and can be written only through their keys, which the private setters below use.
        /// </summary>
        static SeriesPointUITypeEditor() {
            var dPRegistrator = DependencyPropertyRegistrator<SeriesPointUITypeEditor>.New();
            var dependencyPropertyRegistrator = dPRegistrator
                .Register(d => d.EditValue, out EditValueProperty, default(DevExpress.XtraCharts.SeriesPoint), d => d.OnEditValueChanged(),
                    FrameworkPropertyMetadataOptions.BindsTwoWayByDefault);
            var dependencyPropertyRegistrator1 = dependencyPropertyRegistrator
                .Register(d => d.Chart, out ChartProperty, default(DevExpress.XtraReports.UI.XRChart), d => d.OnChartChanged());
            var dependencyPropertyRegistrator2 = dependencyPropertyRegistrator1
                .Register(d => d.SelectedSeries, out SelectedSeriesProperty, default(DevExpress.XtraCharts.Series), d => d.OnSelectedSeriesChanged());
            var dependencyPropertyRegistrator3 = dependencyPropertyRegistrator2
                .RegisterReadOnly(d => d.IsPointChosen, out IsPointChosenPropertyKey, out IsPointChosenProperty, false);
            var dependencyPropertyRegistrator4 = dependencyPropertyRegistrator3
                .RegisterReadOnly(d => d.Series, out SeriesPropertyKey, out SeriesProperty, default(IEnumerable<DevExpress.XtraCharts.Series>), d => d.OnSeriesChanged());
            var dependencyPropertyRegistrator5 = dependencyPropertyRegistrator4
                .RegisterReadOnly(d => d.Points, out PointsPropertyKey, out PointsProperty, default(IEnumerable<DevExpress.XtraCharts.SeriesPoint>), d => d.OnPointsChanged());
            var dependencyPropertyRegistrator6 = dependencyPropertyRegistrator5
                .RegisterReadOnly(d => d.SeriesStatusInfo, out SeriesStatusInfoPropertyKey, out SeriesStatusInfoProperty, default(string), d => d.OnSeriesStatusInfoChanged());
            var dependencyPropertyRegistrator7 = dependencyPropertyRegistrator6
                .RegisterReadOnly(d => d.SeriesStatusInfoVisible, out SeriesStatusInfoVisiblePropertyKey, out SeriesStatusInfoVisibleProperty, false);
            dependencyPropertyRegistrator7
                .OverrideDefaultStyleKey();
        }
        void OnEditValueChanged() {
            // A null EditValue, as when the selected series has no points, reports that no point
            // is chosen.
            IsPointChosen = EditValue != null;
        }
        void OnChartChanged() {
            // Builds a fresh list of the chart's series, and setting Series runs OnSeriesChanged,
            // which already selects the first one.
            Series = Chart.With<DevExpress.XtraReports.UI.XRChart, IEnumerable<Series>>(x => CreateSeriesViewModels(x.Series));
            // Repeats the selection made by OnSeriesChanged; when the value is already that
            // series, WPF raises no second change, so Points is not rebuilt twice.
            SelectedSeries = Series.With<IEnumerable<Series>, DevExpress.XtraCharts.Series>(x => x.FirstOrDefault());
        }
        void OnSelectedSeriesChanged() {
            // Example: switching from a series with three points to one with none sets Points to
            // an empty list, EditValue to null and IsPointChosen to false.
            Points = SelectedSeries.With<Series, IEnumerable<SeriesPoint>>(x => GetPoints(x));
            // The message depends only on the selected series, so it is refreshed here and not
            // when EditValue changes.
            UpdateSeriesStatusInfo();
        }
        void OnSeriesChanged() {
            SelectedSeries = Series.With<IEnumerable<Series>, DevExpress.XtraCharts.Series>(x => x.FirstOrDefault());
        }
        void OnPointsChanged() {
            EditValue = Points.With<IEnumerable<SeriesPoint>, DevExpress.XtraCharts.SeriesPoint>(x => x.FirstOrDefault());
        }
        void OnSeriesStatusInfoChanged() {
            // A null message and an empty message both hide the status line, so clearing
            // SeriesStatusInfo is enough to hide it.
            SeriesStatusInfoVisible = !string.IsNullOrEmpty(SeriesStatusInfo);
        }
        void UpdateSeriesStatusInfo() {
            // Clearing first means a message from the previously selected series never lingers
            // when the new one has nothing to report or none is selected.
            SeriesStatusInfo = null;
            if (SelectedSeries == null)
                return;
            // The chart control is reached through its IChartContainer side to get the underlying
            // chart, whose statistics are keyed by series.
            IChartContainer container = Chart;
            // Looks up the record for the selected series in statistics computed for the whole
            // chart.
            DevExpress.Charts.Native.SeriesIncompatibilityInfo seriesIncompatibilityInfo = CommonUtils.GetSeriesIncompatibilityStatistics(container.Chart)[SelectedSeries];
            // A missing record or a zero count leaves the message cleared.
            if (seriesIncompatibilityInfo == null || seriesIncompatibilityInfo.Count <= 0) return;
            // The message is the localized heading followed by details built from the record.
            SeriesStatusInfo = ChartLocalizer.GetString(ChartStringId.MsgSelectedSeriesIncompatible) + SeriesIncompatibilityHelper.ConstructMessage(seriesIncompatibilityInfo);
        }
        /// <summary>
        /// Cast types the non-generic collection, and ToList takes a snapshot of its current
        /// contents.
        /// </summary>
        static IEnumerable<Series> CreateSeriesViewModels(SeriesCollection seriesCollection) {
            return seriesCollection.Cast<Series>().ToList();
        }
        static IEnumerable<SeriesPoint> GetPoints(Series series) {
            return series.Points.Cast<SeriesPoint>().ToList();
        }
        public SeriesPointUITypeEditor() { }
        readonly static DependencyPropertyKey SeriesStatusInfoVisiblePropertyKey;
        readonly static DependencyPropertyKey SeriesStatusInfoPropertyKey;
        readonly static DependencyPropertyKey PointsPropertyKey;
        readonly static DependencyPropertyKey SeriesPropertyKey;
        readonly static DependencyPropertyKey IsPointChosenPropertyKey;


        /// <summary>
        /// The chosen point; setting it from outside only updates IsPointChosen and does not move
        /// SelectedSeries to the point's series.
        /// </summary>
        public SeriesPoint EditValue {
            get { return (SeriesPoint)GetValue(EditValueProperty); }
            set { SetValue(EditValueProperty, value); }
        }
        public static readonly DependencyProperty EditValueProperty;

        public XRChart Chart {
            get { return (XRChart)GetValue(ChartProperty); }
            set { SetValue(ChartProperty, value); }
        }
        public static readonly DependencyProperty ChartProperty;

        /// <summary>
        /// Public and settable, so the user's series choice can be bound here; each new value
        /// rebuilds Points and replaces EditValue.
        /// </summary>
        public Series SelectedSeries {
            get { return (Series)GetValue(SelectedSeriesProperty); }
            set { SetValue(SelectedSeriesProperty, value); }
        }
        public static readonly DependencyProperty SelectedSeriesProperty;

        public static readonly DependencyProperty IsPointChosenProperty;

        public bool IsPointChosen {
            get { return (bool)GetValue(IsPointChosenProperty); }
            private set { SetValue(IsPointChosenPropertyKey, value); }
        }

        public static readonly DependencyProperty SeriesProperty;

        /// <summary>
        /// Snapshot of the chart's series, assigned only by OnChartChanged.
        /// </summary>
        public IEnumerable<Series> Series {
            get { return (IEnumerable<Series>)GetValue(SeriesProperty); }
            private set { SetValue(SeriesPropertyKey, value); }
        }

        public static readonly DependencyProperty PointsProperty;

        public IEnumerable<SeriesPoint> Points {
            get { return (IEnumerable<SeriesPoint>)GetValue(PointsProperty); }
            private set { SetValue(PointsPropertyKey, value); }
        }

        public static readonly DependencyProperty SeriesStatusInfoProperty;

        /// <summary>
        /// Localized incompatibility message for SelectedSeries, or null when there is nothing to
        /// report.
        /// </summary>
        public string SeriesStatusInfo {
            get { return (string)GetValue(SeriesStatusInfoProperty); }
            private set { SetValue(SeriesStatusInfoPropertyKey, value); }
        }

        public static readonly DependencyProperty SeriesStatusInfoVisibleProperty;

        public bool SeriesStatusInfoVisible {
            get { return (bool)GetValue(SeriesStatusInfoVisibleProperty); }
            private set { SetValue(SeriesStatusInfoVisiblePropertyKey, value); }
        }
    }
}
