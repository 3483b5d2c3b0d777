/*
 * A WPF control that lets the user pick one chart indicator from a fixed, localized catalog
 * grouped into six categories, and passes the pick to an outside command when the host window
 * closes. The constructor builds the catalog into the read-only IndicatorGroups property. It also
 * wraps SelectIndicatorItem in SelectIndicatorItemCommand, which the template can invoke to record
 * a choice in SelectedIndicator. OnApplyTemplate attaches a CurrentWindowService whose closing
 * command calls OnClosing, and OnClosing executes ApplyCommand with the selected item's Indicator.
 * Nothing is applied before the window closes, and closing with no selection applies nothing.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Diagnostics.CodeAnalysis;
using DevExpress.Mvvm;
using DevExpress.Mvvm.Native;
using DevExpress.Mvvm.POCO;
using DevExpress.Mvvm.UI;
using DevExpress.Mvvm.UI.Native;
using DevExpress.Mvvm.UI.Interactivity;
using DevExpress.XtraCharts;
using DevExpress.XtraCharts.Localization;
using ExponentialMovingAverage = DevExpress.XtraCharts.ExponentialMovingAverage;
using SimpleMovingAverage = DevExpress.XtraCharts.SimpleMovingAverage;
using TriangularMovingAverage = DevExpress.XtraCharts.TriangularMovingAverage;
using TripleExponentialMovingAverageTema = DevExpress.XtraCharts.TripleExponentialMovingAverageTema;
using WeightedMovingAverage = DevExpress.XtraCharts.WeightedMovingAverage;

namespace DevExpress.Xpf.Reports.UserDesigner.Editors.Native {
    /// <summary>
    /// Declares that the template is expected to contain an IndicatorsListBoxControl named
    /// PART_IndicatorsListBoxControl; this class itself never looks the part up by name.
    /// </summary>
    [TemplatePart(Name = "PART_IndicatorsListBoxControl", Type = typeof(IndicatorsListBoxControl))]
    public class IndicatorTypeEditor : Control {
        /// <summary>
        /// Writable so the host can bind the command that receives the chosen Indicator when the
        /// window closes.
        /// </summary>
        public static readonly DependencyProperty ApplyCommandProperty;
        /// <summary>
        /// Public read-only identifier for binding; the private key below is the only way to set
        /// the value, so selection changes only go through SelectIndicatorItem.
        /// </summary>
        public static readonly DependencyProperty SelectedIndicatorProperty;
        static readonly DependencyPropertyKey SelectedIndicatorPropertyKey;
        /// <summary>
        /// Same read-only pattern as SelectedIndicator: bindable from outside, but assigned only
        /// once, by the instance constructor.
        /// </summary>
        public static readonly DependencyProperty IndicatorGroupsProperty;
        static readonly DependencyPropertyKey IndicatorGroupsPropertyKey;
        static IndicatorTypeEditor() {
            var registrator = DependencyPropertyRegistrator<IndicatorTypeEditor>
                .New()
                .Register(d => d.ApplyCommand, out ApplyCommandProperty, null)
                .RegisterReadOnly(d => d.SelectedIndicator, out SelectedIndicatorPropertyKey, out SelectedIndicatorProperty, null);
#pragma warning disable 612
            registrator.RegisterReadOnly(d => d.IndicatorGroups, out IndicatorGroupsPropertyKey, out IndicatorGroupsProperty, null)
                .OverrideDefaultStyleKey();
#pragma warning restore 612
        }
        /// <summary>
        /// Created once per instance in the constructor and never replaced, so bindings to
        /// SelectIndicatorItemCommand stay valid.
        /// </summary>
        readonly ICommand<IndicatorItem> selectIndicatorItemCommand;

        public IndicatorTypeEditor() {
            // CreateIndicatorGroups constructs new Indicator objects on every call, so each editor
            // instance holds its own indicators rather than sharing them with another editor.
            IndicatorGroups = CreateIndicatorGroups();
            selectIndicatorItemCommand = DelegateCommandFactory.Create<IndicatorItem>(SelectIndicatorItem);
        }
        public ICommand<IndicatorItem> SelectIndicatorItemCommand { get { return selectIndicatorItemCommand; } }
        public ICommand<Indicator> ApplyCommand {
            get { return (ICommand<Indicator>)GetValue(ApplyCommandProperty); }
            set { SetValue(ApplyCommandProperty, value); }
        }
        public IndicatorItem SelectedIndicator {
            get { return (IndicatorItem)GetValue(SelectedIndicatorProperty); }
            private set { SetValue(SelectedIndicatorPropertyKey, value); }
        }
        public IEnumerable<IndicatorGroup> IndicatorGroups {
            get { return (IEnumerable<IndicatorGroup>)GetValue(IndicatorGroupsProperty); }
            private set { SetValue(IndicatorGroupsPropertyKey, value); }
        }

        /// <summary>
        /// Stays null until OnApplyTemplate runs; it is the only place that assigns it.
        /// </summary>
        ICurrentWindowService currentWindowService;
        public override void OnApplyTemplate() {
            base.OnApplyTemplate();
            // The service's ClosingCommand ties the host window's closing to OnClosing, which is
            // the moment the selection gets applied.
            currentWindowService = new CurrentWindowService() { ClosingCommand = DelegateCommandFactory.Create(OnClosing) };
            // Interaction's behavior collection holds behavior objects, so the interface-typed
            // field is cast back to the concrete CurrentWindowService before it is attached to
            // this control.
            Interaction.GetBehaviors(this).Add((CurrentWindowService)currentWindowService);
        }

        /// <summary>
        /// Reached only through SelectIndicatorItemCommand. A null argument clears the selection,
        /// so a later close applies nothing.
        /// </summary>
        void SelectIndicatorItem(IndicatorItem indicatorItem) {
            SelectedIndicator = indicatorItem;
        }
        /// <summary>
        /// Example: the user picks the Bollinger Bands item and closes the window, so ApplyCommand
        /// runs with that item's BollingerBands instance. With no selection the method returns at
        /// once. With no bound ApplyCommand, Do skips the call.
        /// </summary>
        void OnClosing() {
            if(SelectedIndicator == null) return;
            ApplyCommand.Do(x => x.Execute(SelectedIndicator.Indicator));
        }

        /// <summary>
        /// Builds the groups in a fixed order: general, Fibonacci, moving averages, oscillators,
        /// trend indicators, error bars. Every caption and item name is read from ChartLocalizer at
        /// construction time, so the text follows the UI culture in effect when the editor is
        /// created.
        /// </summary>
        static IEnumerable<IndicatorGroup> CreateIndicatorGroups() {
            var result = new List<IndicatorGroup>();
            RegisterGroup(result, ChartLocalizer.GetString(ChartStringId.IndicatorTypeEditorGeneralGroupName),
                new IndicatorItem(ChartLocalizer.GetString(ChartStringId.IndicatorTypeEditorTrendLine), new TrendLine()),
                new IndicatorItem(ChartLocalizer.GetString(ChartStringId.IndicatorTypeEditorRegressionLine), new RegressionLine()),
                new IndicatorItem(ChartLocalizer.GetString(ChartStringId.IndicatorTypeEditorMedianPrice), new MedianPrice()),
                new IndicatorItem(ChartLocalizer.GetString(ChartStringId.IndicatorTypeEditorTypicalPrice), new TypicalPrice()),
                new IndicatorItem(ChartLocalizer.GetString(ChartStringId.IndicatorTypeEditorWeightedClose), new WeightedClose()));
            // All three Fibonacci items use one indicator type and differ only in the
            // FibonacciIndicatorKind passed to the constructor.
            RegisterGroup(result, ChartLocalizer.GetString(ChartStringId.IndicatorTypeEditorFibonacciGroupName),
                new IndicatorItem(ChartLocalizer.GetString(ChartStringId.IndicatorTypeEditorFibonacciArcs), new FibonacciIndicator(FibonacciIndicatorKind.FibonacciArcs)),
                new IndicatorItem(ChartLocalizer.GetString(ChartStringId.IndicatorTypeEditorFibonacciFans), new FibonacciIndicator(FibonacciIndicatorKind.FibonacciFans)),
                new IndicatorItem(ChartLocalizer.GetString(ChartStringId.IndicatorTypeEditorFibonacciRetracement), new FibonacciIndicator(FibonacciIndicatorKind.FibonacciRetracement)));
            RegisterGroup(result, ChartLocalizer.GetString(ChartStringId.IndicatorTypeEditorMovingAveragesGroupName),
                new IndicatorItem(ChartLocalizer.GetString(ChartStringId.IndicatorTypeEditorMovingAveragesSimple), new SimpleMovingAverage()),
                new IndicatorItem(ChartLocalizer.GetString(ChartStringId.IndicatorTypeEditorMovingAveragesExponential), new ExponentialMovingAverage()),
                new IndicatorItem(ChartLocalizer.GetString(ChartStringId.IndicatorTypeEditorMovingAveragesTriangular), new TriangularMovingAverage()),
                new IndicatorItem(ChartLocalizer.GetString(ChartStringId.IndicatorTypeEditorMovingAveragesWeighted), new WeightedMovingAverage()),
                new IndicatorItem(ChartLocalizer.GetString(ChartStringId.IndicatorTypeEditorMovingAveragesTEMA), new TripleExponentialMovingAverageTema()));
            RegisterGroup(result, ChartLocalizer.GetString(ChartStringId.IndicatorTypeEditorOscillatorsGroupName),
                new IndicatorItem(ChartLocalizer.GetString(ChartStringId.IndicatorTypeEditorATR), new AverageTrueRange()),
                new IndicatorItem(ChartLocalizer.GetString(ChartStringId.IndicatorTypeEditorChaikinsVolatility), new ChaikinsVolatility()),
                new IndicatorItem(ChartLocalizer.GetString(ChartStringId.IndicatorTypeEditorCCI), new CommodityChannelIndex()),
                new IndicatorItem(ChartLocalizer.GetString(ChartStringId.IndicatorTypeEditorDPO), new DetrendedPriceOscillator()),
                new IndicatorItem(ChartLocalizer.GetString(ChartStringId.IndicatorTypeEditorMACD), new MovingAverageConvergenceDivergence()),
                new IndicatorItem(ChartLocalizer.GetString(ChartStringId.IndicatorTypeEditorROC), new RateOfChange()),
                new IndicatorItem(ChartLocalizer.GetString(ChartStringId.IndicatorTypeEditorRSI), new RelativeStrengthIndex()),
                new IndicatorItem(ChartLocalizer.GetString(ChartStringId.IndicatorTypeEditorWilliamsR), new WilliamsR()));
            RegisterGroup(result, ChartLocalizer.GetString(ChartStringId.IndicatorTypeEditorTrendIndicatorsGroupName),
                new IndicatorItem(ChartLocalizer.GetString(ChartStringId.IndicatorTypeEditorBolingerBands), new BollingerBands()),
                new IndicatorItem(ChartLocalizer.GetString(ChartStringId.IndicatorTypeEditorMassIndex), new MassIndex()),
                new IndicatorItem(ChartLocalizer.GetString(ChartStringId.IndicatorTypeEditorStandartDeviation), new StandardDeviation()));
            RegisterGroup(result, ChartLocalizer.GetString(ChartStringId.IndicatorTypeEditorErrorBarsGroupName),
                new IndicatorItem(ChartLocalizer.GetString(ChartStringId.IndicatorTypeEditorFixedValueErrorBars), new FixedValueErrorBars()),
                new IndicatorItem(ChartLocalizer.GetString(ChartStringId.IndicatorTypeEditorPercentageErrorBars), new PercentageErrorBars()),
                new IndicatorItem(ChartLocalizer.GetString(ChartStringId.IndicatorTypeEditorStandartDeviationErrorBars), new StandardDeviationErrorBars()),
                new IndicatorItem(ChartLocalizer.GetString(ChartStringId.IndicatorTypeEditorStandartErrorBars), new StandardErrorBars()),
                new IndicatorItem(ChartLocalizer.GetString(ChartStringId.IndicatorTypeEditorDataSourceErrorBars), new DataSourceBasedErrorBars()));
            return result;
        }
        /// <summary>
        /// The params array lets each call above list its items inline, and the array goes straight
        /// into the new IndicatorGroup.
        /// </summary>
        static void RegisterGroup(IList<IndicatorGroup> groups, string caption, params IndicatorItem[] indicators) {
            groups.Add(new IndicatorGroup(caption, indicators));
        }
    }
}
