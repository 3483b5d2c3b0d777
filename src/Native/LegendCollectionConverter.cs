/*
 * Builds the list of legend choices for a chart part selected in the report diagram. Convert walks
 * from the diagram model to its underlying report object, finds the owning chart and returns one
 * entry per legend, headed by an entry that stands for the chart's default legend. Each entry
 * keeps both its legend and the chart, so its display text can fall back to the default legend's
 * name. ProvideValue returns the converter itself, so the class is used directly as a XAML markup
 * extension.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Markup;
using DevExpress.Charts.Native;
using DevExpress.Diagram.Core.Native;
using DevExpress.Xpf.Reports.UserDesigner.Editors;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;
using DevExpress.XtraCharts;
using DevExpress.XtraCharts.Native;
using DevExpress.XtraReports.UI;
using System.Linq;
using DevExpress.Internal;

namespace DevExpress.Xpf.Reports.UserDesigner.Native {
	public class LegendCollectionConverter : MarkupExtension, IValueConverter {
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture) {
			if(value == null) return null;
			// The direct cast throws if a non-null value is not an IMultiModel; a model without an
			// underlying diagram item yields null.
			IMultiModel multiModel = (IMultiModel)value;
			IXRDiagramItem underlyingItem = MultiModelExtensions.GetUnderlyingItem(multiModel);
			if(underlyingItem == null) return null;
			object underlyingObject = underlyingItem.XRObject;
			Chart chart;
			// A chart element is resolved to its owning chart, an XRChart control exposes its
			// chart, and any other object gives null.
			if(underlyingObject is ChartElement) {
				chart = CommonUtils.FindOwnerChart((ChartElement)underlyingObject);
			} else if(underlyingObject is XRChart) {
				chart = ((XRChart)underlyingObject).Chart;
			} else {
				return null;
			}
			// A null legend is placed first to stand for the default legend; for example a chart
			// with two extra legends gives three items.
			return Enumerable.Repeat((Legend)null, 1).Concat(chart.Legends).Select(x => new LegendItem(x, chart)).ToList();
		}
		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) {
			throw new NotSupportedException();
		}
		public override object ProvideValue(IServiceProvider serviceProvider) {
			return this;
		}
		private class LegendItem {
			readonly Legend legend;
			readonly Chart chart;

			public LegendItem(Legend legend, Chart chart) {
				this.legend = legend;
				this.chart = chart;
			}
			public Legend Legend {
				get { return legend; }
			}
			public override string ToString() {
				// The null entry takes its text from the chart's default legend.
				return legend == null ? chart.Legend.Name : legend.Name;
			}
		}
	}

}
