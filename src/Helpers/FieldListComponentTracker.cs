/*
 * Calls a supplied update callback whenever the observed list of explorer items changes or a
 * diagram component in it raises PropertyChanged. The constructor runs the callback once, hooks
 * the components already present, and then listens to the collection so that added items are
 * hooked and removed ones unhooked before each further callback.
 */
using System;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using DevExpress.Internal;
using DevExpress.Xpf.Reports.UserDesigner.ReportExplorer;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;
using Action = System.Action;

namespace DevExpress.Xpf.Reports.UserDesigner.Helpers
{
	internal class FieldListComponentTracker
	{
		readonly ObservableCollection<IReportExplorerItem> fieldListComponents;
		readonly Action updateAction;

		public FieldListComponentTracker(ObservableCollection<IReportExplorerItem> fieldListComponents, Action updateAction)
		{
			this.fieldListComponents = fieldListComponents;
			this.updateAction = updateAction;
			// Runs before any subscription, so the caller's state reflects the initial contents
			// even if nothing changes later.
			updateAction();

			// Only items of the diagram-component type are hooked here; other explorer items cause
			// updates only through collection changes.
			fieldListComponents.OfType<XRComponentDiagramItemBase>()
				.ForEach(x => x.PropertyChanged += OnComponentPropertyChanged);
			this.fieldListComponents.CollectionChanged += OnComponentsCollectionChanged;
		}
		void OnComponentsCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
		{
			// Only Add and Remove adjust subscriptions, but the callback below runs for every
			// action.
			if (e.Action == NotifyCollectionChangedAction.Remove)
				foreach (XRComponentDiagramItemBase oldItem in e.OldItems)
					oldItem.PropertyChanged -= OnComponentPropertyChanged;
			else if (e.Action == NotifyCollectionChangedAction.Add)
				foreach (XRComponentDiagramItemBase newItem in e.NewItems)
					newItem.PropertyChanged += OnComponentPropertyChanged;
			updateAction();
		}
		void OnComponentPropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			updateAction();
		}
	}
}
