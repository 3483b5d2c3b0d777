/*
 * Sets shape values on diagram items. When every new value is a RotatedShape that has an angle, it
 * also sets AngleProperty from those shapes in the same transaction, so both changes undo
 * together.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using DevExpress.Mvvm.Native;
using DevExpress.Diagram.Core;
using DevExpress.Diagram.Core.Native;
using DevExpress.Utils;
using DevExpress.XtraPrinting.Shape.Native;

namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram.Native {
	sealed class AffectsShapeAction : ICustomAction {
		#region ICustomAction
		void ICustomAction.SetPropertyValues<TRoot, T>(IDiagramControl diagram, ITransaction rootTransaction, bool allowMerge, IEnumerable<TRoot> components, PropertyDescriptor property, IEnumerable<object> values, Func<TRoot, IItemFinder<TRoot>> getFinder, Func<TRoot, T> getComponent)
		{
			SelectionActions.ExecuteInTransaction(diagram, rootTransaction, allowMerge, transaction => {
				PropertyActions.SetMultipleItemsPropertyValues(transaction, components, property, values, getFinder, getComponent);
				// The angles are applied in the same order as the values. For example, shapes with
				// angles 45 and 90 set the first component's angle to 45 and the second's to 90.
				// If any shape lacks an angle, If yields null and no angle is set. A value that is
				// not a RotatedShape makes Cast throw when All enumerates it.
				values.Cast<RotatedShape>()
					.If(shape => shape.All(x => x.HasAngle))
					.With(shape => shape.Select(y => (object)y.Angle)).Do(x => PropertyActions.SetMultipleItemsPropertyValues(transaction, components, XRDiagramItemProperties.AngleProperty, x, getFinder, getComponent));
			});
		}

		void ICustomAction.ResetPropertyValues<TRoot, T>(IDiagramControl diagram, ITransaction rootTransaction, bool allowMerge, IEnumerable<TRoot> components, PropertyDescriptor property, Func<TRoot, IItemFinder<TRoot>> getFinder, Func<TRoot, T> getComponent)
		{
			SelectionActions.ExecuteInTransaction(diagram, rootTransaction, allowMerge, transaction => {
				PropertyActions.ResetMultipleItemsPropertyValues(transaction, components, property, getFinder, getComponent);
			});
		}
		#endregion
	}
}
