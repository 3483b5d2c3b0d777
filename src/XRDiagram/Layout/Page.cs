/*
 * Immutable description of a report page: the stored size, paper kind and name, printer, landscape
 * flag, and the DPI the size is given in. Every Set method returns a new Page. A standard paper
 * kind fixes the size, so setting the size, width, height or paper name changes the size only when
 * PaperKind is Custom. PageSize is stored in portrait orientation, and PageWidth and PageHeight
 * swap its sides when Landscape is set.
 */
using System;
using System.Drawing;
using System.Drawing.Printing;

namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram.Layout {
    public class Page {
        /// <summary>
        /// The report's default size as Letter paper, with empty paper and printer names, portrait
        /// orientation, at a DPI of 100.
        /// </summary>
        public static readonly Page Default = new Page(DevExpress.XtraReports.UI.XtraReport.DefaultPageSize, PaperKind.Letter, "", "", false, 100);
        public readonly Size PageSize;
        public readonly PaperKind PaperKind;
        public readonly string PaperName;
        public readonly string PrinterName;
        public readonly float Dpi;
        public readonly bool Landscape;
        public Page(Size pageSize, PaperKind paperKind, string paperName, string printerName, bool landscape, float dpi) {
            PageSize = pageSize;
            PaperKind = paperKind;
            PaperName = paperName;
            PrinterName = printerName;
            Dpi = dpi;
            Landscape = landscape;
        }
        public int PageWidth { get { return Landscape ? PageSize.Height : PageSize.Width; } }
        public int PageHeight { get { return Landscape ? PageSize.Width : PageSize.Height; } }
        public Page SetPageSize(Size pageSize) { return new Page(PaperKind != PaperKind.Custom ? PageSize : pageSize, PaperKind, PaperName, PrinterName, Landscape, Dpi); }
        /// <summary>
        /// In landscape the displayed width is the stored height, so the value goes into Height
        /// there. For example, a landscape 850x1100 page given width 1200 becomes 850x1200.
        /// </summary>
        public Page SetPageWidth(int pageWidth) { return new Page(PaperKind != PaperKind.Custom ? PageSize : Landscape ? new Size(PageSize.Width, pageWidth) : new Size(pageWidth, PageSize.Height), PaperKind, PaperName, PrinterName, Landscape, Dpi); }
        public Page SetPageHeight(int pageHeight) { return new Page(PaperKind != PaperKind.Custom ? PageSize : Landscape ? new Size(pageHeight, PageSize.Height) : new Size(PageSize.Width, pageHeight), PaperKind, PaperName, PrinterName, Landscape, Dpi); }
        /// <summary>
        /// Choosing a standard kind looks up that kind's size at the current DPI. Switching to
        /// Custom keeps the current size.
        /// </summary>
        public Page SetPaperKind(PaperKind paperKind) { return new Page(paperKind != PaperKind.Custom ? DevExpress.XtraPrinting.Native.PageSizeInfo.GetPageSize(paperKind, Dpi) : PageSize, paperKind, PaperName, PrinterName, Landscape, Dpi); }
        /// <summary>
        /// A named paper size is looked up only for the Custom kind when both a printer name and a
        /// paper name are given. The looked-up size is converted from 100 DPI to the page's DPI.
        /// </summary>
        public Page SetPaperName(string paperName) { return new Page(PaperKind != PaperKind.Custom || string.IsNullOrEmpty(PrinterName) || string.IsNullOrEmpty(paperName) ? PageSize : DevExpress.XtraPrinting.GraphicsUnitConverter.Convert(DevExpress.XtraPrinting.Native.PageSizeInfo.GetPageSize(paperName, PrinterName, PageSize), 100, Dpi), PaperKind, paperName, PrinterName, Landscape, Dpi); }
        public Page SetPrinterName(string printerName) { return new Page(PageSize, PaperKind, PaperName, printerName, Landscape, Dpi); }
        /// <summary>
        /// Standard kinds are looked up again at the new DPI, and custom sizes are scaled. For
        /// example, 850 wide at 100 DPI becomes 2550 at 300.
        /// </summary>
        public Page SetDpi(float dpi) { return new Page(PaperKind != PaperKind.Custom ? DevExpress.XtraPrinting.Native.PageSizeInfo.GetPageSize(PaperKind, dpi) : DevExpress.XtraPrinting.GraphicsUnitConverter.Convert(PageSize, Dpi, dpi), PaperKind, PaperName, PrinterName, Landscape, dpi); }
        public Page SetLandscape(bool landscape) { return new Page(PageSize, PaperKind, PaperName, PrinterName, landscape, Dpi); }
    }
}
