/*
 * Offers the two shape-position choices for a chart annotation, free and relative, each with a
 * string id and an image from resources. Preselects the choice whose string id matches the
 * annotation's current ShapePosition.
 */
namespace DevExpress.Xpf.Reports.UserDesigner.Editors {
	using System.Collections.Generic;
	using System.Linq;
	using DevExpress.Xpf.Reports.UserDesigner.Editors.Native;
	using DevExpress.Xpf.Reports.UserDesigner.Native;
	using DevExpress.XtraCharts;
	using DevExpress.XtraCharts.Native;

	public class AnnotationShapePositionUITypeEditor : AnnotationItemKindUITypeEditor {
		protected override void ConfigureSelectedItem() {
			string currentAnchorPointStringId = StringResourcesUtils.GetStringId(Annotation.ShapePosition);
			// First throws when neither item shares the current position's string id.
			SelectedItem = Items.First(x => StringResourcesUtils.GetStringId((AnnotationShapePosition)x.Item) == currentAnchorPointStringId);
		}
		protected override IEnumerable<ChartElementItem> CreateItems() {
			Chart chart = CommonUtils.FindOwnerChart(Annotation);
			List<ChartElementItem> results = new List<ChartElementItem>() {
				CreateItem(AnnotationHelper.CreateFreePosition(Annotation, chart)),
				CreateItem(AnnotationHelper.CreateRelativePosition(Annotation)),
			};
			return results;
		}
		ChartElementItem CreateItem(AnnotationShapePosition item) {
			var id = StringResourcesUtils.GetStringId(item);
			var image = WinImageHelper.GetImageSource(ImageResourcesUtils.GetImageFromResources(item));
			return new ChartElementItem(item, id, image);
		}
	}
}
