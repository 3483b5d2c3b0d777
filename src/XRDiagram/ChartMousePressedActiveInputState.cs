/*
 * What a mouse press on a chart item does until the button is released. A drag with the item's
 * move button moves the chart item like any other control; releasing the button without dragging
 * selects it. A press with the middle button belongs to the chart itself (its scrolling and
 * zooming), so it neither moves nor selects the item.
 */
using System;
using System.Windows;
using DevExpress.Diagram.Core;
using DevExpress.Diagram.Core.Native;
using DevExpress.Xpf.Diagram;

namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram {
	public sealed class ChartMousePressedActiveInputState : MouseActiveInputState {
		public static InputState Create(IDiagramControl diagram, Func<Point, IMouseArgs, DiagramCursor> cursorProvider, IMouseButtonArgs mouseArgs,
			Action<IDiagramControl, IMouseButtonArgs> mouseUpHandler, Func<IDiagramControl, IMouseArgs, Point, MouseButtonKind, Either<Action, InputState>> startPointerDrag, XRChartDiagramItem item) {
			return new ChartMousePressedActiveInputState(diagram, cursorProvider(mouseArgs.Position, mouseArgs), mouseArgs, mouseUpHandler, startPointerDrag, item);
		}
		readonly Point startPosition;
		readonly Action<IDiagramControl, IMouseButtonArgs> mouseUpHandler;
		readonly Func<IDiagramControl, IMouseArgs, Point, MouseButtonKind, Either<Action, InputState>> startPointerDrag;
		readonly XRChartDiagramItem item;
		ChartMousePressedActiveInputState(IDiagramControl diagram, DiagramCursor cursor, IMouseButtonArgs mouseArgs,
			Action<IDiagramControl, IMouseButtonArgs> mouseUpHandler, Func<IDiagramControl, IMouseArgs, Point, MouseButtonKind, Either<Action, InputState>> startPointerDrag, XRChartDiagramItem item)
			: base(diagram, cursor, mouseArgs.ChangedButton) {
			this.startPosition = mouseArgs.Position;
			this.mouseUpHandler = mouseUpHandler;
			this.startPointerDrag = startPointerDrag;
			this.item = item;
		}
		public XRChartDiagramItem Item { get { return item; } }
		bool IsChartButton { get { return button == MouseButtonKind.Middle; } }
		protected override InputResult MouseMove(IMouseArgs mouseArgs) {
			if(!IsChartButton && MathHelper.IsDragGesture(mouseArgs.Position, startPosition, ((DiagramControl)diagram).MinDragDistance))
				return startPointerDrag(diagram, mouseArgs, startPosition, button).Match(x => Escape(mouseArgs).AsHandled(x), x => x.AsHandled());
			return base.MouseMove(mouseArgs);
		}
		protected override InputState MouseUp(IMouseButtonArgs mouseArgs) {
			if(mouseArgs.ChangedButton != button)
				return this;
			if(!IsChartButton)
				mouseUpHandler(diagram, mouseArgs);
			return Escape(mouseArgs);
		}
	}
}
