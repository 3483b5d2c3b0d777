/*
 * Base item for simple report controls on the design surface. Its layout properties are created
 * and attached in the constructor and bound to the control in InitializeCore. The property grid
 * gets location, size and anchor entries mapped to the control's matching members. The controller
 * wraps the base layout adjustment with a control-specific one and refreshes the control layout
 * before the base layout pass.
 */
namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram {
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Drawing;
	using System.Linq.Expressions;
	using DevExpress.Diagram.Core;
	using DevExpress.Diagram.Core.InteractiveLayout;
	using DevExpress.Diagram.Core.Layout;
	using DevExpress.Diagram.Core.Native;
	using DevExpress.Internal;
	using DevExpress.Utils;
	using DevExpress.Xpf.Reports.UserDesigner.XRDiagram.Layout;
	using DevExpress.XtraReports.UI;

	public abstract class SimpleXRControlDiagramItemBase : XRControlDiagramItem, IReportElementDiagramItem {
		public readonly ReportElementLayoutProperties LayoutProperties;
		public SimpleXRControlDiagramItemBase(bool supportInplaceEditing) : base(supportInplaceEditing) {
			// The field is readonly and set once here, so the attached layout properties and the
			// interface property always return the same instance.
			LayoutProperties = new ReportElementLayoutProperties(this);
			SetLayoutProperties(this, LayoutProperties);
		}
		protected override IEnumerable<PropertyDescriptor> GetEditableProperties() {
			return base.GetEditableProperties()
					.InjectProperty(XRDiagramItemProperties.ControlLocationFProperty, ExpressionHelper.GetPropertyName((XRControl x) => x.LocationFloat))
					.InjectProperty(XRDiagramItemProperties.ControlSizeFProperty, ExpressionHelper.GetPropertyName((XRControl x) => x.SizeF))
					.InjectProperty(XRDiagramItemProperties.AnchorVerticalProperty, ExpressionHelper.GetPropertyName((XRControl x) => x.AnchorVertical))
					.InjectProperty(XRDiagramItemProperties.AnchorHorizontalProperty, ExpressionHelper.GetPropertyName((XRControl x) => x.AnchorHorizontal));
		}
		ReportElementLayoutProperties IReportElementDiagramItem.LayoutProperties {
			get { return LayoutProperties; }
		}
		protected override XRDiagramItemControllerBase CreateXRItemController() {
			return new XRControlDiagramItemController(this);
		}
		protected override void InitializeCore() {
			base.InitializeCore();
			// Binding runs after base initialization, when XRObject is available.
			ReportElementLayoutPropertiesBinder.Bind(LayoutProperties, XRObject);
		}

		protected class XRControlDiagramItemController : XRDiagramItemController {
			public XRControlDiagramItemController(SimpleXRControlDiagramItemBase item) : base(item) { }
			protected new SimpleXRControlDiagramItemBase Item { get { return (SimpleXRControlDiagramItemBase)base.Item; } }

			internal override IAdjustment CreateLayoutAdjustment(Rect_Angle diagramBounds, IActualPaddingInfo actualPadding, IMeasuredDiagram measuredDiagram) {
				// The base adjustment is built first and passed in for the helper to wrap.
				return ReportElementDiagramItemHelper.CreateControlAdjustment(Item, diagramBounds, base.CreateLayoutAdjustment(diagramBounds, actualPadding, measuredDiagram));
			}
			protected override void UpdateLayout() {
				// The control's layout is updated before the base layout runs.
				ReportElementDiagramItemHelper.UpdateControlLayout(Item);
				base.UpdateLayout();
			}
		}
	}
}
