/*
 * Builds display data for shape kinds, where each view model holds a display name and a WPF icon
 * made from the matching sample image. The helper creates one shape and one view model for every
 * shape id when the type initializes. The converter then looks up the view model for a bound
 * shape. A shape that matches no registered key makes that lookup throw.
 */
using System.Drawing;
using System.IO;
using System.Windows.Data;
using System.Windows.Markup;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using DevExpress.Mvvm.Native;
using DevExpress.Utils;
using DevExpress.XtraPrinting.Native;
using DevExpress.XtraPrinting.Shape;
using DevExpress.XtraPrinting.Shape.Native;

namespace DevExpress.Xpf.Reports.UserDesigner.Native {
	public class RotatedShapeViewModel : ImmutableObject {
		readonly string displayName;
		readonly ImageSource icon;

		public RotatedShapeViewModel(ShapeId shapeId) {
			displayName = DisplayTypeNameHelper.GetDisplayTypeName(shapeId);
			icon = GetIcon(shapeId);
		}

		public string DisplayName {
			get { return displayName; }
		}
		public ImageSource Icon {
			get { return icon; }
		}

		static ImageSource GetIcon(ShapeId shapeId) {
			// The sample image list is indexed by the shape id's position in ShapeNamesIds, so
			// both lists must share the same order.
			int imageIndex = System.Array.IndexOf(ShapeFactory.ShapeNamesIds, shapeId);
			Image image = ShapeFactory.SampleImages.Images[imageIndex];
			var bitmap = new BitmapImage();
			using(MemoryStream memory = new MemoryStream()) {
				// The System.Drawing image is encoded as PNG in memory so that WPF can decode it
				// into a BitmapImage.
				image.Save(memory, System.Drawing.Imaging.ImageFormat.Png);
				// Rewinds the stream so decoding starts at the beginning.
				memory.Position = 0;
				bitmap.BeginInit();
				bitmap.StreamSource = memory;
				// OnLoad decodes the whole image during EndInit, so the stream can be disposed
				// when the using block ends.
				bitmap.CacheOption = BitmapCacheOption.OnLoad;
				bitmap.EndInit();
			}
			return bitmap;
		}
	}

	public class RotatedShapeViewModelConverter : IValueConverter {
		public object Convert(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture) {
			// With returns null for a null or non-shape value instead of calling the lookup.
			return (value as RotatedShape).With(x => RotatedShapeViewModelHelper.GetViewModel(x));
		}
		public object ConvertBack(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture) { throw new System.NotSupportedException(); }
	}

	public class RotatedShapeViewModelConverterExtension : MarkupExtension {
		public override object ProvideValue(System.IServiceProvider serviceProvider) {
			return new RotatedShapeViewModelConverter();
		}
	}

	public static class RotatedShapeViewModelHelper {
		static readonly System.Collections.Generic.IDictionary<RotatedShape, RotatedShapeViewModel> ShapesData;
		static RotatedShapeViewModelHelper() {
			ShapesData = new System.Collections.Generic.Dictionary<RotatedShape, RotatedShapeViewModel>();
			foreach(ShapeId shapeId in ShapeFactory.ShapeNamesIds)
				RegisterRotatedShape(shapeId);
		}

		public static System.Collections.Generic.IEnumerable<RotatedShape> Shapes {
			get { return ShapesData.Keys; }
		}

		public static RotatedShapeViewModel GetViewModel(RotatedShape rotatedShape) {
			return ShapesData[rotatedShape];
		}
		static void RegisterRotatedShape(ShapeId shapeId) {
			// Add throws on a duplicate key, so the shapes created from the ids must be distinct
			// keys.
			ShapesData.Add(ShapeFactory.Create(shapeId), new RotatedShapeViewModel(shapeId));
		}
	}
}
