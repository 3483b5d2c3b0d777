/*
 * Wraps a chart series to keep a label snapshot across switches involving swift plot views. While
 * the wrapper is frozen, the Label getter returns the snapshot instead of the series' own label.
 */
using DevExpress.Xpf.Reports.UserDesigner.Editors;
using DevExpress.XtraCharts;

namespace DevExpress.Xpf.Reports.UserDesigner.Native
{
	internal class SeriesBaseController
	{
		readonly SeriesBase seriesBase;
		bool isFreezed;
		SeriesLabelBase freezedLabel;

		public SeriesBaseController(SeriesBase seriesBase)
		{
			this.seriesBase = seriesBase;
		}
		public SeriesViewBase View
		{
			get { return seriesBase.View; }
			set
			{
				if (value is SwiftPlotSeriesViewBase)
				{
					// Switching to a swift plot view captures the current label before the view is
					// assigned.
					freezedLabel = seriesBase.Label;
					isFreezed = true;
				}
				else
				{
					// A non-swift view clears the snapshot. Leaving a swift plot sets the frozen
					// state, so Label returns null until it is set.
					freezedLabel = null;
					if (seriesBase.View is SwiftPlotSeriesViewBase)
						isFreezed = true;
				}
				seriesBase.View = value;
			}
		}
		public SeriesLabelBase Label
		{
			get
			{
				if (!isFreezed)
					return seriesBase.Label;
				return freezedLabel;
			}
			set
			{
				// Setting a label always clears the snapshot and unfreezes.
				seriesBase.Label = value;
				freezedLabel = null;
				isFreezed = false;
			}
		}
	}
}
