/*
 * Loads PNG images embedded in this assembly by a relative path, from code or from XAML through
 * the markup extension. For example, "BandIcons/DetailReport" resolves to the resource
 * "Images/BandIcons/DetailReport.png".
 */
namespace DevExpress.Xpf.Reports.UserDesigner.Native {
    using System;
    using System.Windows.Markup;
    using System.Windows.Media;
    using DevExpress.Xpf.Core.Native;
    using DevExpress.Utils;

    public static class ReportDesignerImageLoader {
        public static ImageSource GetImageSource(string path) {
            return ImageSourceHelper.GetImageSource(AssemblyHelper.GetResourceUri(typeof(ReportDesignerImageLoader).Assembly, "Images/" + path + ".png"));
        }
    }
    
    public class ReportDesignerImageLoaderExtension : MarkupExtension {
        public string Path { get; set; }

        public override object ProvideValue(IServiceProvider serviceProvider) {
            // A null or empty Path yields no image instead of requesting "Images/.png".
            if(string.IsNullOrEmpty(Path)) return null;
            return ReportDesignerImageLoader.GetImageSource(Path);
        }
    }
}
