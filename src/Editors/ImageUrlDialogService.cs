/*
 * Lets a property editor pick an image file. ShowDialog treats the view model as a
 * UITypeEditorValue whose Content is the designer, opens that designer's open-file dialog with a
 * filter built from the installed GDI+ image decoders, and stores the chosen path through the
 * virtual GetImageValue. The base class stores the path unchanged. ImageDialogService overrides
 * GetImageValue to load the file as an image source, giving null when loading fails.
 */
using System.Drawing;
using System.Text;
using DevExpress.Mvvm;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Reports.UserDesigner.Native;

namespace DevExpress.Xpf.Reports.UserDesigner.Editors {
	public class ImageUrlDialogService : ICustomDialogService {

		bool ICustomDialogService.ShowDialog(string title, object viewModel) {
			var valueModel = (UITypeEditorValue)viewModel;
			var nativeDesigner = (INativeReportDesignerUI)valueModel.Content;
			string result = null;
			nativeDesigner.DoWithOpenFileDialogService((dialog) => {
				System.Drawing.Imaging.ImageCodecInfo[] imageDecoders = System.Drawing.Imaging.ImageCodecInfo.GetImageDecoders();
				StringBuilder filter = new StringBuilder();
				StringBuilder filterValue = new StringBuilder();
				foreach(System.Drawing.Imaging.ImageCodecInfo info in imageDecoders) {
					// Each decoder adds one "description (extensions)|extensions|" pair, so
					// decoder i sits at filter index i+1.
					filter.AppendFormat(string.Format("{0} ({1})|{1}|", info.FormatDescription, info.FilenameExtension));
					if(filterValue.Length > 0)
						filterValue.Append(";");
					filterValue.Append(info.FilenameExtension);
				}
				filter.Append(string.Format("All Image files ({0})|{0}|", filterValue.ToString()));
				filter.Append("All files (*.*)|*.*");
				dialog.Filter = filter.ToString();
				// Filter indexes are 1-based, so with 5 decoders index 6 selects the combined "All
				// Image files" entry by default.
				dialog.FilterIndex = imageDecoders.Length + 1;
				if(dialog.ShowDialog())
					result = dialog.GetFullFileName();
			});
			// A cancelled dialog leaves result null, so the existing value is kept; true is
			// returned either way.
			if (!string.IsNullOrEmpty(result))
				valueModel.Value = GetImageValue(result);
			return true;
		}

		internal virtual object GetImageValue(string imagePath) {
			return imagePath;
		}
	}

	public class ImageDialogService : ImageUrlDialogService {
		internal override object GetImageValue(string imagePath) {
			// Any failure while reading or converting the file is caught, and null becomes the new
			// value.
			try {
				using(Image image = Image.FromFile((string)base.GetImageValue(imagePath)))
					return DevExpress.Mvvm.Native.MayBe.With(image,
						x => DevExpress.Xpf.Reports.UserDesigner.Native.WinImageHelper.GetImageSource(x));
			} catch {
				return null;
			}
		}
	}
}
