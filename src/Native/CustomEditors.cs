/*
 * Moves a chart annotation to a new anchor point as one transaction, and builds the data an
 * annotation property editor binds to. ChangeAnchorPoint runs a sequence of steps, each paired
 * with an inverse. It records the annotation in a thread-static field and removes it from its
 * owner's nested items. Then it sets the anchor property on the chart, inserts the annotation
 * under whichever item owns it afterwards, and clears the field. The collection-lock steps and
 * AnnotationAddRemoveActions both read that field. AnnotationEditorDataConverter maps a selected
 * grid row to the diagram item behind that row's parent.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Markup;
using DevExpress.Diagram.Core;
using DevExpress.Diagram.Core.Native;
using DevExpress.Utils;
using DevExpress.Xpf.Diagram;
using DevExpress.Xpf.Diagram.Native;
using DevExpress.Xpf.PropertyGrid;
using DevExpress.Xpf.Reports.UserDesigner.Editors;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;
namespace DevExpress.Xpf.Reports.UserDesigner.Native {
	public static class AnnotationCollectionUITypeEditorHelper {
		/// <summary>
		/// The annotation being moved, shared with the static step callbacks, which receive only
		/// their state objects. The first step of ChangeAnchorPoint sets it and the last clears it;
		/// ThreadStatic gives each thread its own copy.
		/// </summary>
		[ThreadStatic]
		internal static AnnotationDiagramItem AnchorPointAnnotation;
		/// <summary>
		/// Each Execute call pairs a step with its inverse. Example: with N annotations on the
		/// chart owner, the collection is locked at N around the removal. The following unlock's
		/// inverse re-locks at N-1, the count while the annotation is absent.
		/// </summary>
		public static void ChangeAnchorPoint<T>(ICollectionEditorController controller, AnnotationDiagramItem annotationDiagramItem, Func<AnnotationDiagramItem, T> getRealComponent, PropertyDescriptor property, Func<object> value) {
			ITransaction transaction = controller.GetEditorTransaction();
			XRChartDiagramItem chartDiagramItem = annotationDiagramItem.Chart;
			DiagramItem chartOwner = (DiagramItem)annotationDiagramItem.ParentItem();
			// The index is read before anything changes, because RemoveAt below needs the
			// annotation's position in its current owner.
			int index = annotationDiagramItem.GetIndexInOwnerCollection();
			transaction.Execute(
				new ChangeAnchorPointAnnotationState(annotationDiagramItem.GetFinder()),
				SetAnchorPointAnnotation,
				ResetAnchorPointAnnotation
			);
			transaction.Execute(
				new LockCollectionState(chartOwner.GetFinder(), ((IAnnotatedComponent)chartOwner).Annotations.Count),
				LockCollection,
				UnlockCollection
			);
			controller.RemoveAt(index);
			transaction.Execute(
				new LockCollectionState(chartOwner.GetFinder(), ((IAnnotatedComponent)chartOwner).Annotations.Count - 1),
				UnlockCollection,
				LockCollection
			);

			transaction.Execute(
				new SetAnchorPointState<T>(chartDiagramItem.GetFinder(), getRealComponent, property, value),
				SetAnchorPoint,
				SetAnchorPoint
			);
			// The owner is looked up again after the anchor change, because the annotation may now
			// belong to a different item. The lock uses Count - 1, while the unlock step below
			// records the full Count for its inverse.
			DiagramItem annotationOwner = XRChartElementHelper.GetAnnotationDiagramItemOwner(AnchorPointAnnotation);
			transaction.Execute(
				new LockCollectionState(annotationOwner.GetFinder(), ((IAnnotatedComponent)annotationOwner).Annotations.Count - 1),
				LockCollection,
				UnlockCollection
			);
			// With the same owner, the insert goes through the controller just as the removal did.
			// Otherwise it becomes a transaction step that appends the annotation to the new
			// owner's nested items.
			if(chartOwner == annotationOwner)
				controller.Insert(annotationOwner.NestedItems.Count, AnchorPointAnnotation);
			else {
				IAddRemoveActions addRemoveActions = new AnnotationAddRemoveActions();
				DiagramItemFinder finder = annotationOwner.GetFinder();
				addRemoveActions.InsertItem(transaction, new CompositeFinder<IDiagramItem, IList<IDiagramItem>>(finder, x => x.NestedItems), AnchorPointAnnotation, annotationOwner.NestedItems.Count);
			}
			transaction.Execute(
				new LockCollectionState(annotationOwner.GetFinder(), ((IAnnotatedComponent)annotationOwner).Annotations.Count),
				UnlockCollection,
				LockCollection
			);
			transaction.Execute(
				new ChangeAnchorPointAnnotationState(AnchorPointAnnotation.GetFinder()),
				ResetAnchorPointAnnotation,
				SetAnchorPointAnnotation
			);
		}
		/// <summary>
		/// Step callbacks hold finders rather than items: each one resolves its target anew and
		/// returns a state built from a fresh finder for the opposite step.
		/// </summary>
		static ChangeAnchorPointAnnotationState SetAnchorPointAnnotation(ChangeAnchorPointAnnotationState state) {
			AnnotationDiagramItem annotationDiagramItem = (AnnotationDiagramItem)state.AnnotationFinder.FindItem();
			AnchorPointAnnotation = annotationDiagramItem;
			return new ChangeAnchorPointAnnotationState(annotationDiagramItem.GetFinder());
		}
		static ChangeAnchorPointAnnotationState ResetAnchorPointAnnotation(ChangeAnchorPointAnnotationState state) {
			AnnotationDiagramItem annotationDiagramItem = (AnnotationDiagramItem)state.AnnotationFinder.FindItem();
			AnchorPointAnnotation = null;
			return new ChangeAnchorPointAnnotationState(annotationDiagramItem.GetFinder());
		}
		/// <summary>
		/// Locks the owner's lockable collection at the recorded count. The returned state keeps
		/// that count, so the opposite UnlockCollection and any later re-lock use the same number.
		/// </summary>
		static LockCollectionState LockCollection(LockCollectionState state) {
			IDiagramItem owner = state.AnnotationOwnerFinder.FindItem();
			IAnnotatedComponent annotatedComponent = (IAnnotatedComponent)owner;
			annotatedComponent.LockableCollection.Lock(state.LockedCount);
			return new LockCollectionState(owner.GetFinder(), state.LockedCount);
		}
		static LockCollectionState UnlockCollection(LockCollectionState state) {
			IDiagramItem owner = state.AnnotationOwnerFinder.FindItem();
			IAnnotatedComponent annotatedComponent = (IAnnotatedComponent)owner;
			annotatedComponent.LockableCollection.Unlock();
			return new LockCollectionState(owner.GetFinder(), state.LockedCount);
		}
		/// <summary>
		/// Acts as its own inverse by swapping the stored value in. Example: moving from anchor A
		/// to B returns a state holding A; running that state sets A back and returns one holding
		/// B.
		/// </summary>
		static SetAnchorPointState<T> SetAnchorPoint<T>(SetAnchorPointState<T> state) {
			XRChartDiagramItem chartDiagramItem = (XRChartDiagramItem)state.ChartFinder.FindItem();
			XtraReports.UI.XRChart chart = chartDiagramItem.XRObject;
			// Reaches the component through the shared annotation field, which the surrounding
			// steps keep set while this step runs.
			T realComponent = state.GetRealComponent(AnchorPointAnnotation);
			Func<object> valueToSet = state.Property.GetValue(realComponent).StoreValue();
			chart.BeginInit();
			state.Property.SetValue(realComponent, state.Value());
			chart.EndInit();
			return new SetAnchorPointState<T>(chartDiagramItem.GetFinder(), state.GetRealComponent, state.Property, valueToSet);
		}
		sealed class ChangeAnchorPointAnnotationState {
			public ChangeAnchorPointAnnotationState(DiagramItemFinder annotationFinder) {
				AnnotationFinder = annotationFinder;
			}
			internal readonly DiagramItemFinder AnnotationFinder;
		}
		class LockCollectionState {
			public LockCollectionState(DiagramItemFinder annotationOwnerFinder, int lockedCount) {
				AnnotationOwnerFinder = annotationOwnerFinder;
				LockedCount = lockedCount;
			}
			internal readonly DiagramItemFinder AnnotationOwnerFinder;
			internal readonly int LockedCount;
		}
		class SetAnchorPointState<T> {
			public SetAnchorPointState(DiagramItemFinder chartFinder, Func<AnnotationDiagramItem, T> getRealComponent, PropertyDescriptor property, Func<object> value) {
				ChartFinder = chartFinder;
				GetRealComponent = getRealComponent;
				Property = property;
				Value = value;
			}
			internal readonly DiagramItemFinder ChartFinder;
			internal readonly Func<AnnotationDiagramItem, T> GetRealComponent;
			internal readonly PropertyDescriptor Property;
			internal readonly Func<object> Value;
		}
		/// <summary>
		/// Insert and remove step pair for nested items that are not under the controller; each
		/// operation returns the state for its opposite.
		/// </summary>
		internal sealed class AnnotationAddRemoveActions : IAddRemoveActions {
			void IAddRemoveActions.RemoveItem<T>(ITransaction transaction, IItemFinder<IList<T>> owner, int index) {
				transaction.Execute(
					new RemoveItemState<T>(owner, index),
					RemoveItem,
					AddItem
				);
			}
			void IAddRemoveActions.InsertItem<T>(ITransaction transaction, IItemFinder<IList<T>> owner, T item, int index) {
				transaction.Execute(
					new AddItemState<T>(() =>item, owner, index),
					AddItem,
					RemoveItem
				);
			}
			/// <summary>
			/// When the shared field is set, the re-add delegate reads the field when it runs
			/// rather than capturing the removed item. A redo therefore inserts whatever annotation
			/// the field holds at that moment; otherwise the removed item itself is stored.
			/// </summary>
			static AddItemState<T> RemoveItem<T>(RemoveItemState<T> x) {
				IList<T> owner = x.Owner.FindItem();
				T item = owner[x.Index];
				bool isAnchorPointAnnotationValid = AnchorPointAnnotation != null;
				Func<T> valueToSet = isAnchorPointAnnotationValid ? () => (T)(object)AnchorPointAnnotation : item.StoreValue();
				AddItemState<T> data = new AddItemState<T>(valueToSet, x.Owner, x.Index);
				if(data.Index < 0)
					throw new InvalidOperationException();
				owner.RemoveAt(x.Index);
				return data;
			}
			/// <summary>
			/// Evaluates the item delegate only now, inserts the result at the stored index and
			/// returns the matching removal state.
			/// </summary>
			static RemoveItemState<T> AddItem<T>(AddItemState<T> x) {
				T item = x.Item();
				IList<T> owner = x.Owner.FindItem();
				owner.Insert(x.Index, item);
				return new RemoveItemState<T>(x.Owner, x.Index);
			}
			class AddItemState<T> {
				public AddItemState(Func<T> item, IItemFinder<IList<T>> owner, int index) {
					Item = item;
					Owner = owner;
					Index = index;
				}
				internal readonly Func<T> Item;
				internal readonly IItemFinder<IList<T>> Owner;
				internal readonly int Index;
			}
			class RemoveItemState<T> {
				public RemoveItemState(IItemFinder<IList<T>> owner, int index) {
					Owner = owner;
					Index = index;
				}
				internal readonly IItemFinder<IList<T>> Owner;
				internal readonly int Index;
			}
		}
	}
	/// <summary>
	/// Combines the report diagram item with the selected property-grid row to build
	/// PropertyEditorData.
	/// </summary>
	public class AnnotationEditorDataConverter : IMultiValueConverter {
		public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture) {
			if (values.Any(x => x == null || x == System.Windows.DependencyProperty.UnsetValue))
				return null;
			XRDiagram.XtraReportDiagramItem xrModelItem = (XtraReportDiagramItem)values[0];
			RowData selectedRowData = (RowData)values[1];
			// Uses the selected row's parent, and a row without one gives null. When the parent is
			// a category row, the root row is used instead.
			RowData rowData = selectedRowData.Parent;
			if (rowData == null)
				return null;
			rowData = rowData.IsCategory ? selectedRowData.Root : rowData;
			IMultiModel multiModel = (IMultiModel)rowData.Value;
			DiagramItem diagramItem = null;
			// Any failure while getting or casting the underlying item is swallowed, which leaves
			// SelectedComponent null while ReportModel is still set.
			try{
				diagramItem = (DiagramItem)multiModel.GetUnderlyingItem();
			}catch{ }
			return new PropertyEditorData() {
				ReportModel = xrModelItem,
				SelectedComponent = diagramItem
			};
		}
		public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture) {
			throw new NotSupportedException();
		}
	}
}
