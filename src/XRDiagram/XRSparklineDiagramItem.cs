/*
 * Puts an XRSparkline report control on the designer diagram, passing false to its base
 * constructor. It extends the base editable properties with the sparkline view property and
 * supplies its explorer icon.
 */
using DevExpress.Mvvm.Native;
using DevExpress.Mvvm.UI.Native;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using DevExpress.Xpf.Reports.UserDesigner.Native;

namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram {
	public class XRSparklineDiagramItem : SimpleXRControlDiagramItemBase {
		static XRSparklineDiagramItem() {
			DependencyPropertyRegistrator<XRSparklineDiagramItem>.New()
				.OverrideDefaultStyleKey();
		}
		public XRSparklineDiagramItem()
			: base(false) {
		}
		public DevExpress.XtraReports.UI.XRSparkline XRObject { get { return (DevExpress.XtraReports.UI.XRSparkline)base.XRObject; } }
		protected override IEnumerable<PropertyDescriptor> GetEditableProperties() {
			// The sparkline view property is appended after the inherited ones, so it appears
			// last.
			return base.GetEditableProperties().Concat(XRDiagramItemProperties.SparklineViewProperty.Yield());
		}
		public override ImageSource Icon { get { return ReportDesignerImageLoader.GetImageSource("ReportExplorer16x16/XRSparkline"); } }
	}
}
