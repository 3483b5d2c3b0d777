/*
 * Maps report objects to the design-surface items (models) that show them. Registries register a
 * creator per object type; GetModel finds the creator of the closest registered type (the object's
 * own class, then its base classes, then its interfaces), creates the item once, initializes it
 * with the object and keeps it, so each object has one item for as long as the factory lives.
 * Objects created by the designer itself are marked as new, so their items can set them up the
 * first time.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using DevExpress.XtraReports.Design;

namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram {
	public interface IModelRegistry {
	}
	public abstract class ModelFactory<TSource, TModel>
		where TSource : class
		where TModel : class {
		readonly Dictionary<Type, Func<TModel>> creators = new Dictionary<Type, Func<TModel>>();
		readonly ConditionalWeakTable<TSource, TModel> models = new ConditionalWeakTable<TSource, TModel>();
		readonly ConditionalWeakTable<TSource, object> newObjects = new ConditionalWeakTable<TSource, object>();
		readonly Func<TSource, IEnumerable<XRComponentDesignerAction>> getEditActions;
		readonly Action<TModel, TSource> initialize;
		protected ModelFactory(Func<TSource, IEnumerable<XRComponentDesignerAction>> getEditActions, Action<TModel, TSource> initialize) {
			this.getEditActions = getEditActions;
			this.initialize = initialize;
		}
		/// <summary>
		/// A later registration for the same type replaces the earlier one, so a custom registry
		/// run after the standard one overrides its items.
		/// </summary>
		public void Register<T>(Func<TModel> createModel) where T : TSource {
			creators[typeof(T)] = createModel;
		}
		/// <summary>
		/// Lets each registry of the designer's owner that serves this kind of factory register
		/// its items; nothing happens without an owner.
		/// </summary>
		protected void RegisterModels<TFactory>(IReportModelOwner owner) where TFactory : ModelFactory<TSource, TModel> {
			if(owner == null || owner.ModelRegistries == null)
				return;
			foreach(var registry in owner.ModelRegistries.OfType<IModelRegistry<TFactory>>())
				registry.Register((TFactory)this);
		}
		public bool IsRegistered(Type type) {
			return FindCreator(type) != null;
		}
		public TModel GetModel(TSource source) {
			if(source == null)
				return null;
			TModel model;
			if(models.TryGetValue(source, out model))
				return model;
			var createModel = FindCreator(source.GetType());
			if(createModel == null)
				throw new NotSupportedException(string.Format("No design-surface item is registered for {0}.", source.GetType()));
			model = createModel();
			models.Add(source, model);
			initialize(model, source);
			return model;
		}
		public bool HasModel(TSource source) {
			TModel model;
			return source != null && models.TryGetValue(source, out model);
		}
		/// <summary>
		/// Null when the object offers no edit actions (smart tag) at all.
		/// </summary>
		public IEnumerable<XRComponentDesignerAction> GetEditActions(TSource source) {
			return getEditActions == null ? null : getEditActions(source);
		}
		public void MarkAsNew(TSource source) {
			if(source != null && !IsNew(source))
				newObjects.Add(source, null);
		}
		public void UnmarkAsNew(TSource source) {
			if(source != null)
				newObjects.Remove(source);
		}
		public bool IsNew(TSource source) {
			object marker;
			return source != null && newObjects.TryGetValue(source, out marker);
		}
		Func<TModel> FindCreator(Type type) {
			for(Type current = type; current != null; current = current.BaseType) {
				Func<TModel> createModel;
				if(creators.TryGetValue(current, out createModel))
					return createModel;
			}
			return type.GetInterfaces()
				.Where(creators.ContainsKey)
				.OrderByDescending(x => x.GetInterfaces().Length)
				.Select(x => creators[x])
				.FirstOrDefault();
		}
	}
}
