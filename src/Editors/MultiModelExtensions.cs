/*
 * Extension methods that map a property-grid multi-model back to the report designer's diagram
 * items. Each method checks whether the model is a SelectionModel over WPF DiagramItem and uses
 * the matching PropertiesProvider type arguments, since the provider casts only succeed with the
 * right arguments. GetUnderlyingXRObject builds on GetUnderlyingItem.
 */
using System.Collections.Generic;
using DevExpress.Xpf.Diagram;
using DevExpress.Diagram.Core.Native;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;
using DevExpress.Xpf.Reports.UserDesigner.Editors;
using DevExpress.Xpf.Reports.UserDesigner.Model;
using DevExpress.Xpf.Reports.UserDesigner.Native;
using DevExpress.Xpf.Editors.Settings;
namespace DevExpress.Xpf.Reports.UserDesigner.Editors {
	internal static class MultiModelExtensions {
		public static IXRDiagramItem GetUnderlyingItem(this IMultiModel model) {
			// A SelectionModel<DiagramItem> is read with DiagramItem as the component type; any
			// other model falls through to IDiagramItem for both arguments.
			if(model is DevExpress.Diagram.Core.SelectionModel<DiagramItem>) 
				return (IXRDiagramItem)SelectionModelHelper<DevExpress.Diagram.Core.IDiagramItem, DevExpress.Xpf.Diagram.DiagramItem>.GetUnderlyingItem(model);
			return (IXRDiagramItem)SelectionModelHelper<DevExpress.Diagram.Core.IDiagramItem, DevExpress.Diagram.Core.IDiagramItem>.GetUnderlyingItem(model);
		}
		/// <summary>
		/// Iterator method, so nothing runs until enumeration; it yields one item per entry of
		/// p.Components, in that order, each resolved through p.Context.
		/// </summary>
		public static IEnumerable<IXRDiagramItem> GetAllUnderlyingItems(this IMultiModel model) {
			if(model is DevExpress.Diagram.Core.SelectionModel<DiagramItem>) {
				PropertiesProvider<DevExpress.Diagram.Core.IDiagramItem, DevExpress.Xpf.Diagram.DiagramItem> p = (PropertiesProvider<DevExpress.Diagram.Core.IDiagramItem, DevExpress.Xpf.Diagram.DiagramItem>)model.PropertiesProvider;
				foreach(DevExpress.Diagram.Core.IDiagramItem component in p.Components)
					yield return (IXRDiagramItem)p.Context.GetComponent(component);
			} else {
				PropertiesProvider<DevExpress.Diagram.Core.IDiagramItem, DevExpress.Diagram.Core.IDiagramItem> p = (PropertiesProvider<DevExpress.Diagram.Core.IDiagramItem, DevExpress.Diagram.Core.IDiagramItem>)model.PropertiesProvider;
				foreach(DevExpress.Diagram.Core.IDiagramItem component in p.Components)
					yield return (IXRDiagramItem)p.Context.GetComponent(component);
			}
		}
		/// <summary>
		/// Because of the as cast, this returns null when the item's XRObject is not a T.
		/// </summary>
		public static T GetUnderlyingXRObject<T>(this IMultiModel model) where T:class {
			IXRDiagramItem diagramItem = model.GetUnderlyingItem();
			return diagramItem.XRObject as T;
		}
	}
}
