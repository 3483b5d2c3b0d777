/*
 * Property-grid action for a property of an annotation's anchor point (such as the series point an
 * annotation is anchored to). A new anchor can move the annotation to another owner, so inside the
 * annotation collection editor the change goes through that editor, which moves the annotation's
 * item and keeps the collections locked meanwhile. Outside an editor the value is set on the
 * anchor point directly. Either way the change is recorded for undo.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using DevExpress.Diagram.Core;
using DevExpress.Diagram.Core.Native;
using DevExpress.Utils;
using DevExpress.Xpf.Reports.UserDesigner.Native;

namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram.Implementation {
	public abstract class ChangeAnchorPointBase<TAnchorPoint> : ICustomAction where TAnchorPoint : class {
		readonly Func<AnnotationDiagramItem, TAnchorPoint> getRealComponent;
		protected ChangeAnchorPointBase(Func<AnnotationDiagramItem, TAnchorPoint> getRealComponent) {
			Guard.ArgumentNotNull(getRealComponent, "getRealComponent");
			this.getRealComponent = getRealComponent;
		}
		/// <summary>
		/// The item of the annotation whose anchor point is edited.
		/// </summary>
		protected abstract AnnotationDiagramItem GetAnnotationDiagramItem(XRDiagramControl diagram, TAnchorPoint realComponent);

		void ICustomAction.SetPropertyValues<TRoot, T>(IDiagramControl diagram, ITransaction rootTransaction, bool allowMerge, IEnumerable<TRoot> components, PropertyDescriptor property, IEnumerable<object> values, Func<TRoot, IItemFinder<TRoot>> getFinder, Func<TRoot, T> getComponent) {
			var valuesArray = values.ToArray();
			ChangeAnchorPoints(diagram, rootTransaction, allowMerge, components, property, getComponent, index => valuesArray[index]);
		}
		/// <summary>
		/// Resetting sets the property's default value, the one its DefaultValue attribute names,
		/// or none.
		/// </summary>
		void ICustomAction.ResetPropertyValues<TRoot, T>(IDiagramControl diagram, ITransaction rootTransaction, bool allowMerge, IEnumerable<TRoot> components, PropertyDescriptor property, Func<TRoot, IItemFinder<TRoot>> getFinder, Func<TRoot, T> getComponent) {
			var defaultValue = property.Attributes.OfType<DefaultValueAttribute>().Select(x => x.Value).FirstOrDefault();
			ChangeAnchorPoints(diagram, rootTransaction, allowMerge, components, property, getComponent, _ => defaultValue);
		}
		void ChangeAnchorPoints<TRoot, T>(IDiagramControl diagram, ITransaction rootTransaction, bool allowMerge, IEnumerable<TRoot> components, PropertyDescriptor property, Func<TRoot, T> getComponent, Func<int, object> getValue) {
			var xrDiagram = (XRDiagramControl)diagram;
			var realComponents = components.Select(x => getComponent(x) as TAnchorPoint).ToList();
			SelectionActions.ExecuteInTransaction(diagram, rootTransaction, allowMerge, transaction => {
				for(int i = 0; i < realComponents.Count; i++) {
					if(realComponents[i] == null)
						continue;
					var value = getValue(i);
					var annotationItem = GetAnnotationDiagramItem(xrDiagram, realComponents[i]);
					ChangeAnchorPoint(xrDiagram, transaction, annotationItem, property, () => value);
				}
			});
		}
		void ChangeAnchorPoint(XRDiagramControl diagram, ITransaction transaction, AnnotationDiagramItem annotationItem, PropertyDescriptor property, Func<object> value) {
			var editors = diagram.OpenedCollectionEditors;
			if(editors.Count > 0) {
				AnnotationCollectionUITypeEditorHelper.ChangeAnchorPoint(editors.Peek(), annotationItem, getRealComponent, property, value);
				return;
			}
			transaction.Execute(new AnchorPointState(annotationItem.GetFinder(), value), x => SetValue(x, property), x => SetValue(x, property));
		}
		AnchorPointState SetValue(AnchorPointState state, PropertyDescriptor property) {
			var annotationItem = (AnnotationDiagramItem)state.AnnotationFinder.FindItem();
			var anchorPoint = getRealComponent(annotationItem);
			var oldValue = property.GetValue(anchorPoint);
			var chart = annotationItem.Chart.XRObject;
			chart.BeginInit();
			try {
				property.SetValue(anchorPoint, state.Value());
			} finally {
				chart.EndInit();
			}
			return new AnchorPointState(annotationItem.GetFinder(), () => oldValue);
		}
		sealed class AnchorPointState {
			public AnchorPointState(DiagramItemFinder annotationFinder, Func<object> value) {
				AnnotationFinder = annotationFinder;
				Value = value;
			}
			public readonly DiagramItemFinder AnnotationFinder;
			public readonly Func<object> Value;
		}
	}
}
