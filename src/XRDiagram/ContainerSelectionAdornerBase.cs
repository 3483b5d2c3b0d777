/*
 * Selection adorner controls for tables and tables of contents. The base class stores the adorned
 * item in a dependency property, registers CreateInputElement as the factory for the adorner's
 * input element, and forces its bounds to be rounded. Each subclass builds a layout-controller
 * input element for its own item type.
 */
using System.Windows;
using System.Windows.Controls;
using DevExpress.Diagram.Core.Native;
using DevExpress.Mvvm.UI.Native;
using DevExpress.Xpf.Diagram;

namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram {
	public abstract class ContainerSelectionAdornerBase: Control {
		public static readonly DependencyProperty DiagramItemProperty;

		static ContainerSelectionAdornerBase() {
			DependencyPropertyRegistrator<ContainerSelectionAdornerBase>.New()
				.Register(d => d.DiagramItem, out DiagramItemProperty, (DiagramItem)null)
				.OverrideDefaultStyleKey();
		}
		protected ContainerSelectionAdornerBase(DiagramItem diagramItem) {
			XRDiagramItemBase.GetDiagram(diagramItem);
			DiagramItem = diagramItem;
			DiagramInput.SetInputElementFactory(this, CreateInputElement);
			AdornerLayer.SetForceBoundsRounding(this, true);
		}
		public DiagramItem DiagramItem {
			get { return (DiagramItem)GetValue(DiagramItemProperty); }
			set { SetValue(DiagramItemProperty, value); }
		}
		protected abstract DevExpress.Diagram.Core.Native.IInputElement CreateInputElement();
	}
	public class TableSelectionAdorner: ContainerSelectionAdornerBase {
		public TableSelectionAdorner(DiagramItem diagramItem)
			: base(diagramItem) {
		}
		protected override DevExpress.Diagram.Core.Native.IInputElement CreateInputElement() {
			// Casts DiagramItem to XRTableDiagramItem, so this adorner must be created for a table
			// item. Otherwise building the input element throws InvalidCastException.
			return new XRTableDiagramItem.TableDiagramItemInputElement((XRTableDiagramItem)DiagramItem, ItemInputElementKind.LayoutController);
		}
	}
	public class TableOfContentsSelectionAdorner: ContainerSelectionAdornerBase {
		public TableOfContentsSelectionAdorner(DiagramItem diagramItem)
			: base(diagramItem) {
		}
		protected override DevExpress.Diagram.Core.Native.IInputElement CreateInputElement() {
			// Casts DiagramItem to XRTableOfContentsDiagramItem in the same way, so the adorned
			// item must be a table of contents.
			return new XRTableOfContentsDiagramItem.XRTableOfContentsDiagramItemInputElement((XRTableOfContentsDiagramItem)DiagramItem, ItemInputElementKind.LayoutController);
		}
	}
}
