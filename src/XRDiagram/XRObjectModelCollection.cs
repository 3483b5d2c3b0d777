/*
 * Builds observable collections of diagram items that mirror a report-side list of XR objects,
 * using a model factory to produce the item for each object. The nested implementation gives its
 * storage base the source list, a way to map an item back to its XR object, and a factory call
 * whose result is cast to T. A factory for report components supplies the edit actions and
 * initialization tied to the owning report item.
 */
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using DevExpress.Mvvm.Native;
using DevExpress.Xpf.Reports.UserDesigner.Native;

namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram {
	public static class XRObjectModelCollection<T>
		where T : XRObjectDiagramItem {
		class XRObjectModelCollectionImpl<TFactorySource,TFactorySourceBase,TFactoryTargetBase> : CollectionWithStorage<T, TFactorySource>
			where TFactorySource : TFactorySourceBase
			where TFactorySourceBase : class
			where TFactoryTargetBase : XRDiagramItem {
			/// <summary>
			/// Items map back to their source by casting XRObject; the as-cast yields null when the
			/// factory returns a model that is not a T.
			/// </summary>
			public XRObjectModelCollectionImpl(IList<TFactorySource> xrCollection, ModelFactory<TFactorySourceBase, TFactoryTargetBase> factory)
				: base(xrCollection, x => (TFactorySource)x.XRObject,
					 x => factory.GetModel(x) as T) {
			}
		}
		public static ObservableCollection<T> Create<TFactorySource, TFactorySourceBase, TFactoryTargetBase>(IList<TFactorySource> xrCollection, ModelFactory<TFactorySourceBase, TFactoryTargetBase> factory)
			where TFactorySource : TFactorySourceBase
			where TFactorySourceBase : class
			where TFactoryTargetBase : XRDiagramItem {
			return new XRObjectModelCollectionImpl<TFactorySource, TFactorySourceBase, TFactoryTargetBase>(xrCollection, factory);
		}
		/// <summary>
		/// Accepts a non-generic list by wrapping it in a ListAdapter typed to the factory's source
		/// base, so both source type arguments are the same.
		/// </summary>
		public static ObservableCollection<T> Create<TFactorySourceBase, TFactoryTargetBase>(IList xrCollection, ModelFactory<TFactorySourceBase, TFactoryTargetBase> factory)
			where TFactorySourceBase : class
			where TFactoryTargetBase : XRDiagramItem {
			return new XRObjectModelCollectionImpl<TFactorySourceBase, TFactorySourceBase, TFactoryTargetBase>(ListAdapter<TFactorySourceBase>.FromObjectList(xrCollection), factory);
		}
	}
	public sealed class XRControlModelFactory : ModelFactory<System.ComponentModel.IComponent, XRDiagramItem> {
		/// <summary>
		/// Edit actions for each component come from ContainerDiagramItem, using the report item's
		/// Site and ReportModelOwner. Each created item is initialized with its component and the
		/// report item.
		/// </summary>
		public XRControlModelFactory(XtraReportDiagramItem reportItem) : base(x => Containers.ContainerDiagramItem.GetEditActions(x, reportItem.Site, reportItem.ReportModelOwner), (item, component) => item.Initialize(component, reportItem)) { ReportItem = reportItem; }
		public XtraReportDiagramItem ReportItem { get; private set; }
	}
}
