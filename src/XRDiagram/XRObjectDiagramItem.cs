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
		/// Fills the diagram items with the models and keeps them in step both ways. With reverse
		/// set, the first model is the last diagram item. With readOnlyItems set, changes made to
		/// the diagram items are not written back to the models.
		/// </summary>
		public static void BindDiagramItems<T>(ObservableCollection<T> models, DiagramItemCollection items, bool reverse = false, bool readOnlyItems = false) where T : DiagramItem {
			new DiagramItemsBinder<T>(models, items, reverse, readOnlyItems).Bind();
		}

		sealed class DiagramItemsBinder<T> where T : DiagramItem {
			readonly ObservableCollection<T> models;
			readonly DiagramItemCollection items;
			readonly bool reverse;
			readonly bool readOnlyItems;
			bool updating;
			public DiagramItemsBinder(ObservableCollection<T> models, DiagramItemCollection items, bool reverse, bool readOnlyItems) {
				this.models = models;
				this.items = items;
				this.reverse = reverse;
				this.readOnlyItems = readOnlyItems;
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
				items.Clear();
				foreach(var model in reverse ? models.Reverse() : models)
					items.Add(model);
			}
			/// <summary>
			/// In reversed order, position p of one list is position count - 1 - p of the other;
			/// an insert at p goes before count - p.
			/// </summary>
			int ToOther(int index, int otherCount, bool insert) {
				if(!reverse)
					return index;
				return insert ? otherCount - index : otherCount - 1 - index;
			}
			void OnModelsChanged(object sender, NotifyCollectionChangedEventArgs e) {
				Update(() => {
					switch(e.Action) {
						case NotifyCollectionChangedAction.Add:
							for(int i = 0; i < e.NewItems.Count; i++)
								items.Insert(ToOther(e.NewStartingIndex + i, items.Count, true), (T)e.NewItems[i]);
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
							items.Move(items.IndexOf((T)e.OldItems[0]), ToOther(e.NewStartingIndex, items.Count, false));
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
								if(model != null && !models.Contains(model))
									models.Insert(ToOther(e.NewStartingIndex + i, models.Count, true), model);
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
								if(index >= 0 && model != null)
									models[index] = model;
							}
							break;
						case NotifyCollectionChangedAction.Move:
							var moved = e.OldItems[0] as T;
							if(moved != null && models.Contains(moved))
								models.Move(models.IndexOf(moved), ToOther(e.NewStartingIndex, models.Count, false));
							break;
						default:
							var current = (reverse ? items.Reverse() : items).OfType<T>().ToList();
							foreach(var model in models.Except(current).ToList())
								models.Remove(model);
							break;
					}
				});
			}
		}
	}
}
