// Plain stand-in for the framework's chart indicators (DevExpress.XtraCharts), written from the library's calls.
using System.Drawing;

namespace DevExpress.XtraCharts {
	public abstract class Indicator : ChartElementNamed {
		protected Indicator() { }
		protected Indicator(string name) : base(name) { }
		public bool Visible { get; set; } = true;
		public virtual string IndicatorName { get { return GetType().Name; } }
		public bool CheckableInLegend { get; set; } = true;
		public bool CheckedInLegend { get; set; } = true;
		public Color Color { get; set; }
		public Legend Legend { get; set; }
		public LineStyle LineStyle { get; } = new LineStyle();
	}
	public class IndicatorCollection : ChartElementNamedCollection<Indicator> { public IndicatorCollection(ChartElement owner) : base(owner, string.Empty) { } }
	/// <summary>
	/// FinancialIndicator here has no anchor points; in the library it defines the Point1 and
	/// Point2 that place a trend line or Fibonacci indicator.
	/// </summary>
	public abstract class FinancialIndicator : Indicator { }
	public class TrendLine : FinancialIndicator { }
	public enum FibonacciIndicatorKind { FibonacciArcs, FibonacciFans, FibonacciRetracement }
	public class FibonacciIndicator : FinancialIndicator {
		public FibonacciIndicator() { }
		public FibonacciIndicator(FibonacciIndicatorKind kind) { Kind = kind; }
		public FibonacciIndicatorKind Kind { get; set; }
		public LineStyle BaseLevelLineStyle { get; } = new LineStyle();
		public override string IndicatorName { get { return Kind.ToString(); } }
	}
	public abstract class SingleLevelIndicator : Indicator { }
	public class RegressionLine : SingleLevelIndicator { }
	public class MedianPrice : SingleLevelIndicator { }
	public class TypicalPrice : SingleLevelIndicator { }
	public class WeightedClose : SingleLevelIndicator { }
	public abstract class SubsetBasedIndicator : Indicator { public int PointsCount { get; set; } }
	/// <summary>
	/// MovingAverage here lacks the library's Kind and EnvelopePercent settings, so only the
	/// envelope line style can be set.
	/// </summary>
	public abstract class MovingAverage : SubsetBasedIndicator { public LineStyle EnvelopeLineStyle { get; } = new LineStyle(); }
	public class SimpleMovingAverage : MovingAverage { }
	public class ExponentialMovingAverage : MovingAverage { }
	public class TriangularMovingAverage : MovingAverage { }
	public class WeightedMovingAverage : MovingAverage { }
	public class TripleExponentialMovingAverageTema : MovingAverage { }
	public class BollingerBands : SubsetBasedIndicator { public LineStyle BandsLineStyle { get; } = new LineStyle(); }
	public abstract class SeparatePaneIndicator : Indicator { public XYDiagramPaneBase Pane { get; set; } public AxisYBase AxisY { get; set; } }
	public class AverageTrueRange : SeparatePaneIndicator { public int PointsCount { get; set; } }
	public class ChaikinsVolatility : SeparatePaneIndicator { public int PointsCount { get; set; } }
	public class CommodityChannelIndex : SeparatePaneIndicator { public int PointsCount { get; set; } }
	public class DetrendedPriceOscillator : SeparatePaneIndicator { public int PointsCount { get; set; } }
	public class MassIndex : SeparatePaneIndicator { }
	public class MovingAverageConvergenceDivergence : SeparatePaneIndicator { public Color SignalLineColor { get; set; } public LineStyle SignalLineStyle { get; } = new LineStyle(); }
	public class RateOfChange : SeparatePaneIndicator { public int PointsCount { get; set; } }
	public class RelativeStrengthIndex : SeparatePaneIndicator { public int PointsCount { get; set; } }
	public class StandardDeviation : SeparatePaneIndicator { public int PointsCount { get; set; } }
	public class TripleExponentialMovingAverageTrix : SeparatePaneIndicator { public int PointsCount { get; set; } }
	public class WilliamsR : SeparatePaneIndicator { public int PointsCount { get; set; } }
	public abstract class ErrorBars : Indicator { }
	public class FixedValueErrorBars : ErrorBars { }
	public class PercentageErrorBars : ErrorBars { }
	public class StandardDeviationErrorBars : ErrorBars { }
	public class StandardErrorBars : ErrorBars { }
	public class DataSourceBasedErrorBars : ErrorBars { public string PositiveErrorDataMember { get; set; } = string.Empty; public string NegativeErrorDataMember { get; set; } = string.Empty; }
}
