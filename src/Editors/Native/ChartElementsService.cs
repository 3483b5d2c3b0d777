/*
 * Provides read-only list items for the chart annotation editors. ChartElementItem pairs a chart
 * element with a display name and image. AnchorPointItem derives that name and image from an
 * annotation anchor point and whether it is enabled, and adds a tooltip. AnnotationKind describes
 * a kind of annotation the user can add and creates new instances of it.
 * ChooseAnnotationKindViewModel keeps the offered kinds and the one currently picked, and
 * ImageAnnotationKind is one concrete kind.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using DevExpress.Mvvm.DataAnnotations;
using DevExpress.Mvvm.POCO;
using DevExpress.Xpf.Reports.UserDesigner.Native;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Core.Native;
using DevExpress.XtraCharts;
using DevExpress.XtraCharts.Design;
using DevExpress.XtraCharts.Native;
using System.Windows.Media;
using DevExpress.XtraReports.Wizards.Runtime;
using DevExpress.Xpf.Reports.UserDesigner.Native.ReportExtension;
using DevExpress.Data.Native;
using DevExpress.XtraCharts.Localization;

namespace DevExpress.Xpf.Reports.UserDesigner.Editors.Native {
	public class ChartElementItem {
		private readonly ChartElement item;
		private readonly string name;
		private readonly ImageSource image;
		public ChartElementItem(ChartElement item, string name, ImageSource image) {
			this.item = item;
			this.name = name;
			this.image = image;
		}
		public ChartElement Item {
			get { return item; }
		}
		public string Name {
			get { return name; }
		}
		public ImageSource Image {
			get { return image; }
		}
	}
	public class AnchorPointItem : ChartElementItem {
		private readonly bool enabled;
		private readonly string toolTip;
		public AnchorPointItem(AnnotationAnchorPoint item, bool enabled, string toolTip)
			: base(item, StringResourcesUtils.GetStringId(item), WinImageHelper.GetImageSource(ImageResourcesUtils.GetImageFromResources(item, enabled))) {
			this.enabled = enabled;
			this.toolTip = toolTip;
		}
		public bool Enabled {
			get { return enabled; }
		}
		/// <summary>
		/// Only disabled items show the tooltip, presumably explaining why they cannot be chosen;
		/// enabled items return null, so no tooltip appears.
		/// </summary>
		public string ToolTip {
			get {
				if(!enabled)
					return toolTip;
				return null;
			}
		}
	}

	public abstract class AnnotationKind {

		public abstract string Header { get; }
		public abstract ImageSource Image { get; }

		public abstract Annotation CreateAnnotation();
	}

	[POCOViewModel]
	public class ChooseAnnotationKindViewModel {
		readonly IEnumerable<AnnotationKind> kinds;
		/// <summary>
		/// Building through ViewModelSource creates a runtime-generated subclass whose virtual
		/// properties raise change notifications, so CurrentKind updates reach the view.
		/// </summary>
		public static ChooseAnnotationKindViewModel Create(IEnumerable<AnnotationKind> kinds) {
			return ViewModelSource.Create<ChooseAnnotationKindViewModel>(() => new ChooseAnnotationKindViewModel(kinds));
		}
		public ChooseAnnotationKindViewModel(IEnumerable<AnnotationKind> kinds) {
			this.kinds = kinds;
			// The first kind starts selected; an empty sequence leaves CurrentKind null. The
			// sequence is kept as given and enumerated again by the view.
			CurrentKind = kinds.FirstOrDefault();
		}
		public virtual IEnumerable<AnnotationKind> Kinds { get { return kinds; } }
		public virtual AnnotationKind CurrentKind { get; set; }
	}

	public class ImageAnnotationKind : AnnotationKind {
		private readonly string header;
		private readonly ImageSource image;

		/// <summary>
		/// Header text and picture are fetched once per instance and then returned from the fields.
		/// </summary>
		public ImageAnnotationKind() {
			this.header = ChartLocalizer.GetString(ChartStringId.ImageAnnotationHeader);
			this.image = ReportDesignerImageLoader.GetImageSource("AnnotationCollectionEditor100x93/ImageAnnotation");
		}

		public override string Header { get { return header; } }
		public override ImageSource Image { get { return image; } }

		public override Annotation CreateAnnotation() {
			return new ImageAnnotation();
		}
	}
}
