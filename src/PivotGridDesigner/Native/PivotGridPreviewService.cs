/*
 * Renders the pivot grid control this service is attached to as a PNG with a transparent
 * background and returns it as a frozen WPF image. The image is decoded fully before the backing
 * memory stream is disposed.
 */
using DevExpress.Mvvm.UI;
using DevExpress.PivotGrid.Printing;
using DevExpress.XtraPrinting;
using DevExpress.Xpf.Printing;
using DevExpress.Xpf.PivotGrid;
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Media;
using Color = System.Drawing.Color;
namespace DevExpress.Xpf.Reports.UserDesigner.PivotGridDesigner.Native {
    [System.CLSCompliant(false)]
    public class PivotGridPreviewService : ServiceBase, IPivotGridPreviewService {
        /// <summary>
        /// The cast throws if the service is attached to anything other than a PivotGridControl.
        /// </summary>
        protected PivotGridControl PivotGridControl { get { return (PivotGridControl)AssociatedObject; } }
        #region IPivotGridPreviewService
        System.Windows.Media.ImageSource IPivotGridPreviewService.CreatePreviewImage() {
            ImageSource ret = null;
            ret = CreatePreviewImage();
            return ret;
        }
        #endregion
        /// <summary>
        /// The order is required. StreamSource is set between BeginInit and EndInit, and
        /// CacheOption.OnLoad makes EndInit read the whole stream, so the image stays valid after
        /// the using block disposes the stream. Freeze makes it immutable and usable from other
        /// threads.
        /// </summary>
        System.Windows.Media.ImageSource CreatePreviewImage() {
            System.Windows.Media.Imaging.BitmapImage image = new System.Windows.Media.Imaging.BitmapImage();
            using(MemoryStream stream = new MemoryStream()) {
                image.BeginInit();
                PrintableControlLink link = new PrintableControlLink(PivotGridControl);
                // The transparent page colour and RetainBackgroundTransparency work together; with
                // either one missing, the exported PNG would get an opaque page background.
                link.PrintingSystem.Graph.PageBackColor = Color.Transparent;
                link.ExportToImage(stream, new ImageExportOptions(ImageFormat.Png) { RetainBackgroundTransparency = true });
                image.StreamSource = stream;
                image.CacheOption = System.Windows.Media.Imaging.BitmapCacheOption.OnLoad;
                image.EndInit();
                image.Freeze();
            }
            return image;
        }
    }
}
