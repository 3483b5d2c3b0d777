/*
 * Represents one pivot table field as a deletable diagram item with a fixed component icon. When
 * its selection changes, it asks its parent pivot table item to refresh the table's selection.
 * Rect, IsFieldSelected and IsFieldHot only store values and have no logic here.
 */
using DevExpress.Diagram.Core;
using DevExpress.Diagram.Core.Native;
using DevExpress.Mvvm.Native;
using DevExpress.Mvvm.UI;
using DevExpress.Mvvm.UI.Native;
using DevExpress.Xpf.Diagram;
using DevExpress.Xpf.Reports.UserDesigner.Native;
using DevExpress.XtraReports.UI.PivotGrid;
using System.Drawing;
using System.Windows;
using System.Windows.Media;

namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram {
	public class XRPivotGridFieldDiagramItem : XRComponentDiagramItem {
		public override ImageSource Icon {
			get { return ReportDesignerImageLoader.GetImageSource("ReportExplorer16x16/Component"); }
		}
		protected override void InitializeCore() {
			base.InitializeCore();
			SetOnIsSelectedChangedAction(this, OnIsSelectedChanged);
		}
		/// <summary>
		/// The as-cast yields null when the parent is not a pivot table item, and Do then skips the
		/// refresh.
		/// </summary>
		void OnIsSelectedChanged() {
			(this.ParentItem() as XRPivotGridDiagramItem).Do(pivot => pivot.UpdateSelection());
		}
		public new XRPivotGridField XRObject {
			get { return (XRPivotGridField)base.XRObject; }
		}
		public RectangleF Rect { get; set; }
		public bool IsFieldSelected { get; set; }
		public bool IsFieldHot { get; set; }
		static XRPivotGridFieldDiagramItem() {
			DependencyPropertyRegistrator<XRPivotGridFieldDiagramItem>.New()
				.OverrideMetadata(DiagramItem.CanDeleteProperty, true)
				.OverrideDefaultStyleKey();
		}
	}
}
