/*
 * Converts images between GDI+ and WPF by saving them to an in-memory stream in one toolkit and
 * decoding that stream in the other.
 */
using System.Drawing;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using DevExpress.Mvvm.UI.Native;
using DWImage = System.Windows.Media.Imaging.BitmapImage;
using GDIImage = System.Drawing.Image;
using Size = System.Windows.Size;
using System.IO;
using System.Drawing.Imaging;

namespace DevExpress.Xpf.Reports.UserDesigner.Native {
	public static class WinImageHelper {
		public static ImageSource GetImageSource(GDIImage image) {
			MemoryStream stream = new MemoryStream();
			// In-memory bitmaps report MemoryBmp as their format, which GDI+ cannot encode, so
			// they are saved as BMP instead.
			ImageFormat format = image.RawFormat.Equals(ImageFormat.MemoryBmp) ? ImageFormat.Bmp : image.RawFormat;
			image.Save(stream, format);
			// Rewinds the stream so the decoder reads from the first byte.
			stream.Position = 0;
			return DevExpress.Xpf.Core.Native.ImageSourceHelper.GetImageSource(stream);
		}
		public static GDIImage GetImage(ImageSource imageSource) {
			byte[] bytes = ImageLoader2.ImageToByteArray(imageSource, null);
			MemoryStream stream = new MemoryStream(bytes, 0, bytes.Length);
			stream.Write(bytes, 0, bytes.Length);
			stream.Position = 0;
			try {
				// Any decode failure yields null instead of an exception.
				return GDIImage.FromStream(stream, true);
			}
			catch {
				return null;
			}
		}
	}
}
