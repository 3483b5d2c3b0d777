/*
 * Describes chart series view types for selection lists. SeriesViewItem is an immutable holder of
 * an icon, a name and a ViewType, and SeriesViewItems builds one such item for each entry of
 * SeriesViewFactory.ViewTypes.
 */
using System;
using System.Linq;
using System.Windows.Markup;
using System.Windows.Media;
using DevExpress.Xpf.Reports.UserDesigner.Native;
using DevExpress.XtraCharts;
using DevExpress.XtraCharts.Native;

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
    // The series views a series may take, each with its icon and name, for the view type editors.
    public class SeriesViewItems : MarkupExtension {
        public override object ProvideValue(IServiceProvider serviceProvider) {
            // For each view type, a temporary view instance is created only to load its small icon
            // from resources, and the name is the factory's string ID for that type. ToList builds
            // the whole list once per ProvideValue call.
            return SeriesViewFactory.ViewTypes.Select(x => new SeriesViewItem(WinImageHelper.GetImageSource(ImageResourcesUtils.GetImageFromResources(SeriesViewFactory.CreateInstance(x), SeriesViewImageType.Small)), SeriesViewFactory.GetStringID(x), x)).ToList();
        }
    }
}
