// Plain stand-in for the framework's chart localization (DevExpress.XtraCharts.Localization), written from the library's calls.
namespace DevExpress.XtraCharts.Localization {
	public enum ChartStringId {
		Argument, ArgumentHeader, Custom, EditorCustomLegendItemDefaultName, ImageAnnotationHeader, IndAverageTrueRange,
		IndBollingerBands, IndChaikinsVolatility, IndCommodityChannelIndex, IndDataSourceBasedErrorBars, IndDetrendedPriceOscillator, IndExponentialMovingAverage,
		IndFibonacciArcs, IndFibonacciFans, IndFibonacciRetracement, IndFixedValueErrorBars, IndMassIndex, IndMedianPrice,
		IndMovingAverageConvergenceDivergence, IndPercentageErrorBars, IndRateOfChange, IndRegressionLine, IndRelativeStrengthIndex, IndSimpleMovingAverage,
		IndStandardDeviation, IndStandardDeviationErrorBars, IndStandardErrorBars, IndTrendLine, IndTriangularMovingAverage, IndTripleExponentialMovingAverageTema,
		IndTripleExponentialMovingAverageTrix, IndTypicalPrice, IndWeightedClose, IndWeightedMovingAverage, IndWilliamsR, IndicatorTypeEditorATR,
		IndicatorTypeEditorBolingerBands, IndicatorTypeEditorCCI, IndicatorTypeEditorChaikinsVolatility, IndicatorTypeEditorDPO, IndicatorTypeEditorDataSourceErrorBars, IndicatorTypeEditorErrorBarsGroupName,
		IndicatorTypeEditorFibonacciArcs, IndicatorTypeEditorFibonacciFans, IndicatorTypeEditorFibonacciGroupName, IndicatorTypeEditorFibonacciRetracement, IndicatorTypeEditorFixedValueErrorBars, IndicatorTypeEditorGeneralGroupName,
		IndicatorTypeEditorMACD, IndicatorTypeEditorMassIndex, IndicatorTypeEditorMedianPrice, IndicatorTypeEditorMovingAveragesExponential, IndicatorTypeEditorMovingAveragesGroupName, IndicatorTypeEditorMovingAveragesSimple,
		IndicatorTypeEditorMovingAveragesTEMA, IndicatorTypeEditorMovingAveragesTriangular, IndicatorTypeEditorMovingAveragesWeighted, IndicatorTypeEditorOscillatorsGroupName, IndicatorTypeEditorPercentageErrorBars, IndicatorTypeEditorROC,
		IndicatorTypeEditorRSI, IndicatorTypeEditorRegressionLine, IndicatorTypeEditorStandartDeviation, IndicatorTypeEditorStandartDeviationErrorBars, IndicatorTypeEditorStandartErrorBars, IndicatorTypeEditorTrendIndicatorsGroupName,
		IndicatorTypeEditorTrendLine, IndicatorTypeEditorTypicalPrice, IndicatorTypeEditorWeightedClose, IndicatorTypeEditorWilliamsR, InvAsmtAnchorPointOnPane, InvAsmtAnchorPointOnSeriesPoint,
		MsgSelectedSeriesIncompatible, NE_PictureAnnotation, NE_TextAnnotation, RD_XtraChartsSeriesInvisibleText, SeriesEditorColor, TextAnnotationCaption
	}
	public static class ChartLocalizer {
		public static string GetString(ChartStringId id) { return id.ToString(); }
		public static string GetDefaultString(ChartStringId id) { return id.ToString(); }
	}
}
