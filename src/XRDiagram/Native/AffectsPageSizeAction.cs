/*
 * Turns a paper-kind change on a report into a change of its whole page layout property. The new
 * page is derived from the current page layout and written to PageProperty inside a transaction.
 * Resetting resets PageProperty rather than the property that was passed in.
 */
using System.ComponentModel;
using System.Linq;
using DevExpress.Diagram.Core;
using DevExpress.Diagram.Core.Native;
using DevExpress.Utils;
using System.Drawing.Printing;
namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram.Native {
	sealed class AffectsPageSizeAction : ICustomAction {
		#region ICustomAction
		void ICustomAction.SetPropertyValues<TRoot, T>(IDiagramControl diagram, ITransaction rootTransaction, bool allowMerge, System.Collections.Generic.IEnumerable<TRoot> components, PropertyDescriptor property, System.Collections.Generic.IEnumerable<object> values, System.Func<TRoot, IItemFinder<TRoot>> getFinder, System.Func<TRoot, T> getComponent) {
			// Exactly one component is expected, and it must be an XtraReportDiagramItem; Single
			// and Cast throw otherwise.
			var item = components.Cast<XtraReportDiagramItem>().Single();
			var paperKind = (PaperKind)values.Single();
			// The new page is computed from the current layout before the transaction opens.
			var newPage = item.LayoutProperties.Page.SetPaperKind(paperKind);
			SelectionActions.ExecuteInTransaction(diagram, rootTransaction, allowMerge, transaction => {
				DiagramPropertyActions.SetItemProperty(transaction, item, newPage, XRDiagramItemProperties.PageProperty);
			});
		}
		void ICustomAction.ResetPropertyValues<TRoot, T>(IDiagramControl diagram, ITransaction rootTransaction, bool allowMerge, System.Collections.Generic.IEnumerable<TRoot> components, PropertyDescriptor property, System.Func<TRoot, IItemFinder<TRoot>> getFinder, System.Func<TRoot, T> getComponent) {
			SelectionActions.ExecuteInTransaction(diagram, rootTransaction, allowMerge, transaction => {
				// PageProperty is reset instead of the incoming descriptor, so the paper-kind
				// reset restores the whole page.
				PropertyActions.ResetProperty(transaction, components.Single(), XRDiagramItemProperties.PageProperty, getFinder);
			});
		}
		#endregion
	}
}
