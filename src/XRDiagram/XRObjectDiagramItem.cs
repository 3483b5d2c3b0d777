/*
 * An item made by a model factory for an object that belongs to a model owner. It finds the
 * report model owner service (the designer that hosts the report) through its chain of owners,
 * and keeps a diagram item collection in step with an observable collection of models: the
 * collection a container shows always holds the models of its report objects, in their order or
 * reversed, and items the diagram adds or removes go back into the models.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using DevExpress.Xpf.Diagram;

namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram {
	public abstract class XRObjectDiagramItem : XRDiagramItem {
		/// <summary>
		/// The owner given to the report item, found by walking up the model owners; null while
		/// the item belongs to no report.
		/// </summary>
		public IReportModelOwner GetIReportModelOwnerService() {
			object owner = ModelOwner;
			while(owner != null) {
				var report = owner as XtraReportDiagramItem;
				if(report != null)
					return report.ReportModelOwner;
				var item = owner as XRDiagramItem;
				owner = item != null ? item.ModelOwner : null;
			}
			return null;
		}
		/// <summary>
		/// The chart item this item belongs to: the item itself or the nearest chart among its
		/// owners; null outside a chart.
		/// </summary>
		public XRChartDiagramItem GetChartDiagramItem() {
			DevExpress.Diagram.Core.IDiagramItem item = this;
			while(item != null && !(item is XRChartDiagramItem))
				item = item.Owner;
			return (XRChartDiagramItem)item;
		}
		/// <summary>
		/// Fills the diagram items with the models and keeps them in step both ways. With reverse
		/// set, the first model is the last diagram item. With readOnlyItems set, changes made to
		/// the diagram items are not written back to the models.
		/// </summary>
		public static void BindDiagramItems<T>(ObservableCollection<T> models, DiagramItemCollection items, bool reverse = false, bool readOnlyItems = false) where T : DiagramItem {
			new DiagramItemsBinder<T>(models, items, reverse, readOnlyItems, () => 0, x => x is T).Bind();
		}
		/// <summary>
		/// Binds the models to a part of the diagram items that starts at the given offset and
		/// holds the items the filter accepts, so one collection can show several model lists
		/// one after another.
		/// </summary>
		internal static void BindDiagramItems<T>(ObservableCollection<T> models, DiagramItemCollection items, Func<int> offset, Func<DiagramItem, bool> accepts) where T : DiagramItem {
			new DiagramItemsBinder<T>(models, items, false, false, offset, x => x is T && accepts(x)).Bind();
		}

		sealed class DiagramItemsBinder<T> where T : DiagramItem {
			readonly ObservableCollection<T> models;
			readonly DiagramItemCollection items;
			readonly bool reverse;
			readonly bool readOnlyItems;
			readonly Func<int> offset;
			readonly Func<DiagramItem, bool> accepts;
			bool updating;
			public DiagramItemsBinder(ObservableCollection<T> models, DiagramItemCollection items, bool reverse, bool readOnlyItems, Func<int> offset, Func<DiagramItem, bool> accepts) {
				this.models = models;
				this.items = items;
				this.reverse = reverse;
				this.readOnlyItems = readOnlyItems;
				this.offset = offset;
				this.accepts = accepts;
			}
			public void Bind() {
				Update(Reset);
				models.CollectionChanged += OnModelsChanged;
				if(!readOnlyItems)
					items.CollectionChanged += OnItemsChanged;
			}
			void Update(Action action) {
				if(updating)
					return;
				updating = true;
				try {
					action();
				} finally {
					updating = false;
				}
			}
			void Reset() {
				foreach(var item in items.Where(accepts).ToList())
					items.Remove(item);
				int index = offset();
				foreach(var model in reverse ? models.Reverse() : models)
					items.Insert(Math.Min(index++, items.Count), model);
			}
			/// <summary>
			/// Converts a model position to a position among the diagram items, and back. In
			/// reversed order position p of one list is position count - 1 - p of the other; an
			/// insert at p goes before count - p.
			/// </summary>
			int ToItemIndex(int modelIndex, bool insert) {
				int count = models.Count - (insert ? 1 : 0);
				int index = !reverse ? modelIndex : insert ? count - modelIndex : count - 1 - modelIndex;
				return Math.Max(0, Math.Min(offset() + index, items.Count - (insert ? 0 : 1)));
			}
			int ToModelIndex(int itemIndex, bool insert) {
				int index = itemIndex - offset();
				int count = models.Count;
				if(reverse)
					index = insert ? count - index : count - 1 - index;
				return Math.Max(0, Math.Min(index, insert ? count : count - 1));
			}
			void OnModelsChanged(object sender, NotifyCollectionChangedEventArgs e) {
				Update(() => {
					switch(e.Action) {
						case NotifyCollectionChangedAction.Add:
							for(int i = 0; i < e.NewItems.Count; i++)
								items.Insert(ToItemIndex(e.NewStartingIndex + i, true), (T)e.NewItems[i]);
							break;
						case NotifyCollectionChangedAction.Remove:
							foreach(T model in e.OldItems)
								items.Remove(model);
							break;
						case NotifyCollectionChangedAction.Replace:
							for(int i = 0; i < e.NewItems.Count; i++)
								items[items.IndexOf((T)e.OldItems[i])] = (T)e.NewItems[i];
							break;
						case NotifyCollectionChangedAction.Move:
							items.Move(items.IndexOf((T)e.OldItems[0]), ToItemIndex(e.NewStartingIndex, false));
							break;
						default:
							Reset();
							break;
					}
				});
			}
			void OnItemsChanged(object sender, NotifyCollectionChangedEventArgs e) {
				Update(() => {
					switch(e.Action) {
						case NotifyCollectionChangedAction.Add:
							for(int i = 0; i < e.NewItems.Count; i++) {
								var model = e.NewItems[i] as T;
								if(model != null && accepts(model) && !models.Contains(model))
									models.Insert(ToModelIndex(e.NewStartingIndex + i, true), model);
							}
							break;
						case NotifyCollectionChangedAction.Remove:
							foreach(var model in e.OldItems.OfType<T>())
								models.Remove(model);
							break;
						case NotifyCollectionChangedAction.Replace:
							for(int i = 0; i < e.NewItems.Count; i++) {
								int index = models.IndexOf(e.OldItems[i] as T);
								var model = e.NewItems[i] as T;
								if(index >= 0 && model != null && accepts(model))
									models[index] = model;
							}
							break;
						case NotifyCollectionChangedAction.Move:
							var moved = e.OldItems[0] as T;
							if(moved != null && models.Contains(moved))
								models.Move(models.IndexOf(moved), ToModelIndex(e.NewStartingIndex, false));
							break;
						default:
							var current = items.Where(accepts).Cast<T>().ToList();
							foreach(var model in models.Except(current).ToList())
								models.Remove(model);
							break;
					}
				});
			}
		}
	}
}
