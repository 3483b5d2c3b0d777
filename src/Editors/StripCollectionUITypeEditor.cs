/*
 * Creates chart strips for a strip collection editor. CreateItem finds the owning chart item from
 * the collection owner and has it build an item for a new Strip named with the next "Strip "
 * display name. The static constructor only overrides the default style key.
 */
using System.Linq.Expressions;
using DevExpress.Mvvm.UI.Native;
using DevExpress.XtraCharts;
using DevExpress.XtraCharts.Native;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;
using DevExpress.Xpf.Diagram;
using DevExpress.Utils.Extensions;

namespace DevExpress.Xpf.Reports.UserDesigner.Editors {
	public class StripCollectionUITypeEditor : DiagramItemCollectionUITypeEditor<ChartStripDiagramItem> {
		static StripCollectionUITypeEditor() {
			DependencyPropertyRegistrator<StripCollectionUITypeEditor>.New().OverrideDefaultStyleKey();
		}
		public override object CreateItem() {
			var owner = GetOwnerByType<XRChartDiagramItem>(controller.GetCollectionOwner());
			return owner.ItemFactory(new Strip() {
				Name = GetDisplayPropertyName("Strip "),
			});
		}
	}
}
