/*
 * Lets the chart designer offer a single, uncaptioned gallery group of annotation kinds and turn
 * the user's pick into a new annotation object. CreateGroups builds one item for each
 * AnnotationType value, storing the enum value on the item, and ConvertSelectedItem later maps
 * that stored value back into a TextAnnotation or ImageAnnotation.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;
using DevExpress.Mvvm.UI.Native;
using DevExpress.Utils;
using DevExpress.Xpf.Reports.UserDesigner.Native;
using DevExpress.XtraCharts;
using DevExpress.XtraCharts.Localization;
using DevExpress.XtraCharts.Native;

namespace DevExpress.Xpf.Reports.UserDesigner.ChartDesigner.Native {
	public class AddAnnotationControl : ChartDesignerGalleryControlBase {
		static AddAnnotationControl() {
			DependencyPropertyRegistrator<AddAnnotationControl>.New()
				.OverrideMetadata(IsGroupCaptionVisibleProperty, DefaultBoolean.False, null);
		}
		/// <summary>
		/// Guard rejects any item that is not an AnnotationType, so only the values stored by
		/// CreateGroups are expected here; Text yields a TextAnnotation, Picture an
		/// ImageAnnotation, and any other enum value yields null.
		/// </summary>
		protected override object ConvertSelectedItem(object item) {
			DevExpress.Utils.Guard.ArgumentMatchType<AnnotationType>(item, "item");
			switch ((AnnotationType)item) {
				case AnnotationType.Text:
					return new TextAnnotation();
				case AnnotationType.Picture:
					return new ImageAnnotation();
				default:
					return null;
			}
		}
		protected override IEnumerable<ChartElementGroup> CreateGroups() {
			List<ChartElementGroup> result = new List<ChartElementGroup>();
			List<ChartElementItem> itemlist = new List<ChartElementItem>();
			// Values are visited in enum order, and a value other than Text or Picture still gets
			// an item, but with a null caption and image.
			foreach(AnnotationType t in Enum.GetValues(typeof(AnnotationType))) {
				string caption = null;
				ImageSource image = null;
				switch(t) {
					case AnnotationType.Text:
						caption = ChartLocalizer.GetDefaultString(ChartStringId.NE_TextAnnotation);
						image = ReportDesignerImageLoader.GetImageSource("ChartDesigner/TextAnnotation");
						break;
					case AnnotationType.Picture:
						caption = ChartLocalizer.GetDefaultString(ChartStringId.NE_PictureAnnotation);
						image = ReportDesignerImageLoader.GetImageSource("ChartDesigner/ImageAnnotation");
						break;
				}
				itemlist.Add(new ChartElementItem(caption, image, t));
			}
			// The group's caption is null, which fits the static constructor turning group
			// captions off by default.
			result.Add(new ChartElementGroup(null, itemlist));
			return result;
		}
	}
}
