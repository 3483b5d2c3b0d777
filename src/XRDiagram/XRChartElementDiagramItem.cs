namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram {
	using System;
	using System.Windows;
	using System.Windows.Controls;
	using DevExpress.Diagram.Core;
	using DevExpress.Xpf.Diagram;
	using DevExpress.XtraCharts;
	using DevExpress.Diagram.Core.Layout;
	using DevExpress.Xpf.Reports.UserDesigner.XRDiagram.Layout;
	using DevExpress.Diagram.Core.Native;
	using DevExpress.Mvvm.UI.Native;
	using DevExpress.Utils;
	using DevExpress.XtraCharts.Native;
	using DevExpress.Xpf.Reports.UserDesigner.Native;
	using DevExpress.XtraPrinting.Export;

	public abstract class XRChartElementDiagramItem : XRObjectDiagramItem {
		public XRChartDiagramItem Chart { get { return (XRChartDiagramItem)ModelOwner; } }
		protected override void InitializeCore() {
			base.InitializeCore();
			XRDiagramItemBase.SetOnIsSelectedChangedAction(this, () => {
				Chart.UpdateSelection();
			});
		}

		static XRChartElementDiagramItem() {
			DependencyPropertyRegistrator<XRChartElementDiagramItem>
				.New()
				.OverrideMetadata(FrameworkElement.DefaultStyleKeyProperty, null)
				.OverrideMetadata(DiagramItem.CanCopyProperty, false)
				.OverrideMetadata(DiagramItem.CanMoveProperty, false)
				.OverrideMetadata(DiagramItem.CanResizeProperty, false)
				.OverrideMetadata(DiagramItem.CanDeleteProperty, false);
		}
		public XRChartElementDiagramItem() {
			SelectionLayer = new EmptySelectionLayer();
		}
		public new ChartElement XRObject { get { return (ChartElement)base.XRObject; } }
		protected override XRDiagramItemControllerBase CreateXRItemController() {
			return new XRChartElementDiagramItemController(this);
		}
		protected class XRChartElementDiagramItemController : XRDiagramItemControllerBase {
			public XRChartElementDiagramItemController(XRChartElementDiagramItem item)
				: base(item) {
			}
			public new XRChartElementDiagramItem Item { get { return (XRChartElementDiagramItem)base.Item; } }
			internal override Func<IDiagramItem> StoreAsSerializable() {
				var chartFinder = Item.Chart.GetFinder();
				var storedObject = (ChartElement)Item.XRObject.Clone();
				return () => ((XRChartDiagramItem)chartFinder.FindItem()).Factory.GetModel(storedObject);
			}
		}
	}
}
