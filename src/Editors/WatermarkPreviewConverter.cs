/*
 * The watermark row's preview: the report's page with the row's watermark, as ReportWatermarkPreviewHelper
 * draws it (the row's value is a model of the report's watermark, whose Text and Image rows edit it). A picture
 * row (a System.Drawing.Image, as the watermark's) takes the picture from an image file the user picks.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using System.Windows.Markup;
using DevExpress.Diagram.Core;
using DevExpress.Diagram.Core.Native;
using DevExpress.Xpf.Reports.UserDesigner.Native.ReportExtension;
using DevExpress.XtraPrinting.Drawing;
using DevExpress.XtraReports.UI;

namespace DevExpress.Xpf.Reports.UserDesigner.Editors {
	public class WatermarkPreviewConverter : IMultiValueConverter {
		public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture) {
			var report = values[0] as XtraReport;
			var model = values[1] as IMultiModel;
			var watermark = model != null ? SelectionModelHelper<IDiagramItem, XRWatermark>.GetUnderlyingItem(model) : values[1] as Watermark;
			return report == null || watermark == null ? null : report.GetReportWatermarkPreview(watermark);
		}
		public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture) {
			throw new NotSupportedException();
		}
	}
	public class WatermarkPreviewConverterExtension : MarkupExtension {
		public override object ProvideValue(IServiceProvider serviceProvider) {
			return new WatermarkPreviewConverter();
		}
	}
	public class DrawingImageDialogService : ImageUrlDialogService {
		internal override object GetImageValue(string imagePath) {
			try {
				return System.Drawing.Image.FromFile(imagePath);
			} catch {
				return null;
			}
		}
	}
}
