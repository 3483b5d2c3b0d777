/*
 * Puts an XRShape report control on the designer diagram. It shows Shape and Angle among its
 * editable properties and plugs in its own controller for mouse input. A press creates a pressed
 * state that waits for movement. Moving with only Control held switches to a rotation state, which
 * rewrites the shape's Angle on each move. A plain move past the diagram's minimum drag distance
 * starts an ordinary pointer drag, and releasing without either runs the element's usual mouse-up
 * handler.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using DevExpress.Diagram.Core;
using DevExpress.Diagram.Core.Native;
using DevExpress.Mvvm.Native;
using DevExpress.Mvvm.UI.Native;
using DevExpress.Utils.Serializing.Helpers;
using DevExpress.Xpf.Reports.UserDesigner.Native;
using DevExpress.XtraReports.UI;

namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram {
	public class XRShapeDiagramItem : SimpleXRControlDiagramItemBase {
		static XRShapeDiagramItem() {
			DependencyPropertyRegistrator<XRShapeDiagramItem>.New()
				.OverrideDefaultStyleKey();
		}
		public XRShapeDiagramItem()
			: base(false) {
		}
		public override ImageSource Icon { get { return ReportDesignerImageLoader.GetImageSource("ReportExplorer16x16/XRShape"); } }
		public XRShape XRObject { get { return (XRShape)base.XRObject; } }
		protected override IEnumerable<PropertyDescriptor> GetEditableProperties() {
			// Takes the base properties, appends the Shape property, then passes the sequence
			// through InjectProperty with the Angle property.
			return base.GetEditableProperties().Concat(XRDiagramItemProperties.ShapeProperty.Yield()).InjectProperty(XRDiagramItemProperties.AngleProperty);
		}
		protected override XRDiagramItemControllerBase CreateXRItemController() {
			return new XRShapeDiagramItemController(this);
		}
		protected class XRShapeDiagramItemController : XRControlDiagramItemController {
			public XRShapeDiagramItemController(XRShapeDiagramItem item) : base(item) { }
			protected XRShapeDiagramItem Item { get { return (XRShapeDiagramItem)base.Item; } }
			protected internal override DevExpress.Diagram.Core.Native.IInputElement CreateInputElement(ItemInputElementKind kind) {
				// The element gets a getter rather than the item, so it reads Item when input
				// arrives.
				return new XRShapeDiagramItemInputElement(() => Item, kind);
			}
			protected class XRShapeDiagramItemInputElement : DiagramItemInputElement {
				public XRShapeDiagramItemInputElement(Func<IDiagramItem> getItem, ItemInputElementKind kind) : base(getItem, kind) { }
				protected XRShapeDiagramItem Item { get { return (XRShapeDiagramItem)base.Item; } }
				protected override InputState CreatePointerToolMousePressedState(IDiagramControl diagram, IMouseButtonArgs mouseArgs) {
					// The cursor combines the press point, hit information at that point and the
					// pointer-tool cursor for it.
					var cursor = new DiagramCursor(mouseArgs.Position, GetHitInfo(mouseArgs.Position), GetPointerToolCursor(diagram, mouseArgs.Position, mouseArgs));
					return new XRShapeDiagramItemMouseActiveInputState(this, diagram, cursor, mouseArgs);
				}
				class XRShapeDiagramItemMouseActiveInputState : MouseActiveInputState {
					readonly XRShapeDiagramItemController.XRShapeDiagramItemInputElement inputElement;
					readonly IMouseButtonArgs mouseArgs;
					readonly Point startPosition;
					readonly int startRotationAngle;
					protected XRDiagramControl Diagram { get { return (XRDiagramControl)diagram; } }
					public XRShapeDiagramItemMouseActiveInputState(XRShapeDiagramItemController.XRShapeDiagramItemInputElement inputElement,
						IDiagramControl diagram, DiagramCursor cursor, IMouseButtonArgs mouseArgs) : base(diagram, cursor, mouseArgs.ChangedButton) {
						this.inputElement = inputElement;
						this.mouseArgs = mouseArgs;
						startPosition = mouseArgs.Position;
						startRotationAngle = inputElement.Item.XRObject.Angle;
					}
					protected override InputState MouseUp(IMouseButtonArgs mouseArgs) {
						// A release with no drag or rotation falls through to the element's normal
						// mouse-up handling before leaving this state.
						inputElement.GetMouseUpHandler(mouseArgs)(Diagram, mouseArgs);
						return Escape(mouseArgs);
					}
					protected override InputResult MouseMove(IMouseArgs mouseArgs) {
						// The equality test means Control alone; Control with Shift or Alt does
						// not rotate and falls to the drag check. Rotation is measured from the
						// original press point, not the current position.
						if(mouseArgs.Modifiers == ModifierKeys.Control)
							return new RotateXRShapeInputState(Diagram, inputElement.Item, new DiagramCursor(startPosition, _ => { }, x => x.HandDragPreview), button, startPosition).AsHandled();
						// StartPointerDrag's result is matched: in one case this pressed state is
						// escaped and the result marked handled, in the other the result itself
						// becomes the handled outcome.
						if(MathHelper.IsDragGesture(mouseArgs.Position, startPosition, Diagram.MinDragDistance) && mouseArgs.Modifiers != ModifierKeys.Control) 
							return inputElement.StartPointerDrag(Diagram, mouseArgs, startPosition, button)
								.Match(x => Escape(mouseArgs).AsHandled(x), x => x.AsHandled());
						// Moves shorter than the drag distance keep the pressed state, so a click
						// with slight jitter still ends in MouseUp.
						return base.MouseMove(mouseArgs);
					}
					class RotateXRShapeInputState : MouseActiveInputState {
						readonly XRShapeDiagramItem diagramItem;
						readonly Point startPosition;
						readonly int startRotationAngle;
						protected XRDiagramControl Diagram { get { return (XRDiagramControl)diagram; } }
						public RotateXRShapeInputState(XRDiagramControl diagram, XRShapeDiagramItem diagramItem, DiagramCursor cursor, MouseButtonKind button, Point startPosition)
							: base(diagram, cursor, button) {
							this.diagramItem = diagramItem;
							this.startPosition = startPosition;
							// The angle is captured when rotation begins, so every move computes
							// from this fixed base instead of accumulating.
							startRotationAngle = diagramItem.XRObject.Angle;
						}
						protected override InputResult MouseMove(IMouseArgs mouseArgs) {
							// The rotated shape is selected on every move, so it stays selected
							// for the whole gesture.
							diagram.SelectItem(diagramItem);
							// For a start angle of 30 and GetAngle returning 45.7 for the pointer
							// against the press point, the cast gives 45 and Angle becomes -15.
							diagramItem.XRObject.Angle = startRotationAngle - (int)MathHelper.GetAngle(mouseArgs.Position, startPosition);
							// Angle is changed on the report object directly, so the render layer
							// is invalidated to redraw the shape.
							Diagram.InvalidateRenderLayer();
							return base.MouseMove(mouseArgs);
						}
						protected override InputState MouseUp(IMouseButtonArgs mouseArgs) {
							// Releasing ends rotation without the element's mouse-up handler; the
							// last Angle set during moves stays.
							return Escape(mouseArgs);
						}
					}
				}
			}
		}
	}
}
