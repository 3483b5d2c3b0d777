/*
 * Puts an XRZipCode report control on the designer diagram. It derives from
 * SimpleXRControlDiagramItem, passes true to its constructor, and supplies its own style key and
 * icon.
 */
using DevExpress.Mvvm.UI.Native;
using System.Windows.Media;
using DevExpress.Xpf.Reports.UserDesigner.Native;

namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram {
	public class XRZipCodeDiagramItem : SimpleXRControlDiagramItem {
		public XRZipCodeDiagramItem()
			: base(true) {
		}
		static XRZipCodeDiagramItem() {
			DependencyPropertyRegistrator<XRZipCodeDiagramItem>.New()
				.OverrideDefaultStyleKey();
		}
		public override ImageSource Icon { get { return ReportDesignerImageLoader.GetImageSource("ReportExplorer16x16/XRZipCode"); } }
	}
}
