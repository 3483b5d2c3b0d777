using System.Windows.Media;
using DevExpress.XtraCharts;

namespace DevExpress.Xpf.Reports.UserDesigner.Editors.Native {
    public class SeriesViewItem {
        readonly ImageSource image;
        readonly string name;
        readonly ViewType seriesViewType;
        public SeriesViewItem(ImageSource image, string name, ViewType seriesViewType) {
            this.image = image;
            this.name = name;
            this.seriesViewType = seriesViewType;
        }
        public ImageSource Image { get { return image; } }
        public string Name { get { return name; } }
        public ViewType SeriesViewType { get { return seriesViewType; } }
    }
}
