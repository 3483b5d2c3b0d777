/*
 * Renders a blank page sized like the report, carrying a copy of the given watermark, to XAML and
 * loads it back as a Canvas. The first text block and first image found in the canvas's Borders
 * are moved into a Grid of the report's page size, framed by a gray border, and that Grid is
 * returned for display.
 */
using DevExpress.XtraPrinting;
using DevExpress.XtraPrinting.Drawing;
using DevExpress.XtraPrinting.Native;
using DevExpress.XtraPrinting.XamlExport;
using DevExpress.XtraReports.UI;
using DevExpress.Xpf.Printing.Native;
using System.Drawing.Printing;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
namespace DevExpress.Xpf.Reports.UserDesigner.Native.ReportExtension
{
    public static class ReportWatermarkPreviewHelper
    {
        public static FrameworkElement GetReportWatermarkPreview(this XtraReport report, Watermark watermark)
        {
            PSPage page = new PSPage(new ReadonlyPageData(report.Margins, new Margins(), report.PaperKind, report.PageSize, report.Landscape));
            Watermark normalizedWatermark = new Watermark();
            normalizedWatermark.CopyFrom(watermark);
            page.AssignWatermark(normalizedWatermark);
            Stream stream = new BrickPageVisualizer(TextMeasurementSystem.Default).SaveToStream(page, 0, 0);
            Canvas previewCanvas = (Canvas)DevExpress.Xpf.Printing.Native.XamlReaderHelper.Load(stream);
            System.Windows.Controls.Grid rootGrid = new System.Windows.Controls.Grid();
            rootGrid.Height = report.PageSize.Height;
            rootGrid.Width = report.PageSize.Width;
            Border border = new Border();
            border.BorderBrush = Brushes.Gray;
            // A negative margin equal to the 12-unit thickness pushes the frame outside the Grid,
            // so it surrounds the page without covering it.
            border.Margin = new Thickness(-12, -12, -12, -12);
            border.BorderThickness = new Thickness(12);
            rootGrid.Children.Add(border);
            // With nothing rendered, the caller still gets the framed blank page.
            if (previewCanvas.Children.Count == 0)
            {
                return rootGrid;
            }
            TextBlock textBlock = null;
            Image image = null;
            foreach (Border child in previewCanvas.Children)
            {
                if (textBlock == null)
                {
                    if ((textBlock = child.Child as TextBlock) != null)
                    {
                        // A WPF element can have only one parent, so it is detached from its
                        // Border before it goes into the Grid.
                        child.Child = null;
                    }
                }
                if (image == null)
                {
                    if ((image = child.Child as Image) != null)
                    {
                        child.Child = null;
                    }
                }
            }
            if (image != null)
            {
                // A clipped, untiled image keeps its rendered size; in every other case auto size
                // lets the Grid lay it out.
                if (watermark.ImageViewMode != ImageViewMode.Clip || watermark.ImageTiling)
                {
                    image.Width = double.NaN;
                    image.Height = double.NaN;
                }
                image.Margin = new Thickness(0, 0, 0, 0);
                // The image is added before the text, so the text is drawn above it.
                rootGrid.Children.Add(image);
            }
            if (textBlock != null)
            {
                rootGrid.Children.Add(textBlock);
            }
            return rootGrid;
        }
    }
}
