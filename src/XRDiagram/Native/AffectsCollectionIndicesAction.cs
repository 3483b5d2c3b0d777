/*
 * Routes property changes on diagram items through SetPropertyWithIndicesRestoreHelper, all inside
 * one transaction; resets go to the shared multi-item reset. Values are matched to components by
 * position.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using DevExpress.Diagram.Core;
using DevExpress.Diagram.Core.Native;
using DevExpress.Utils;

namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram.Native {
	sealed class AffectsCollectionIndicesAction : ICustomAction {
		#region ICustomAction
		void ICustomAction.SetPropertyValues<TRoot, T>(IDiagramControl diagram, ITransaction rootTransaction, bool allowMerge, System.Collections.Generic.IEnumerable<TRoot> components, PropertyDescriptor property, System.Collections.Generic.IEnumerable<object> values, System.Func<TRoot, IItemFinder<TRoot>> getFinder, System.Func<TRoot, T> getComponent) {
			SelectionActions.ExecuteInTransaction(diagram, rootTransaction, allowMerge, transaction => {
				// Values and components are matched by position, so values must hold at least as
				// many items as components; otherwise the array index throws.
				int valueIndex = 0;
				var valueArray = values.ToArray();
				foreach(var component in components)
				{
					// Every component must be an IDiagramItem, or this cast throws
					// InvalidCastException.
					var diagramItem = (IDiagramItem)component;
					SetPropertyWithIndicesRestoreHelper.SetProperty(transaction, diagramItem, property, valueArray[valueIndex++]);
				}
			});
		}
		void ICustomAction.ResetPropertyValues<TRoot, T>(IDiagramControl diagram, ITransaction rootTransaction, bool allowMerge, System.Collections.Generic.IEnumerable<TRoot> components, PropertyDescriptor property, System.Func<TRoot, IItemFinder<TRoot>> getFinder, System.Func<TRoot, T> getComponent) {
			SelectionActions.ExecuteInTransaction(diagram, rootTransaction, allowMerge, transaction => {
				PropertyActions.ResetMultipleItemsPropertyValues(transaction, components, property, getFinder, getComponent);
			});
		}
		#endregion
	}
}
