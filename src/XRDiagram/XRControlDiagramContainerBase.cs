/*
 * Wraps the report's child controls as diagram items in Components and binds them to the nested
 * Items collection through BindDiagramItems, passing ReverseItemsOrder. It also keeps a separate
 * explorer list of the same items sorted by ControlComparer. InitializeCore builds Components,
 * binds them, then sends a Reset that builds the explorer list and subscribes to each child's
 * LocationChanged. Later adds, removes and replaces on Components flow through
 * UpdateReportExplorerItems, and each location change moves that child to the index
 * GetInsertControlIndex reports. Items exists from construction but gets its host Canvas only when
 * the template is applied.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Collections.Specialized;
using DevExpress.Diagram.Core;
using DevExpress.Xpf.Diagram;
using DevExpress.Mvvm.UI;
using DevExpress.Mvvm.UI.Native;
using DevExpress.XtraReports.UI;
using DevExpress.Mvvm.Native;
using DevExpress.Xpf.Reports.UserDesigner.Native;
using DevExpress.Xpf.Reports.UserDesigner.ReportExplorer.Native;
using DevExpress.Xpf.Reports.UserDesigner.ReportExplorer;

namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram {
	[TemplatePart(Name = ItemsPanelName, Type = typeof(Canvas))]
	[ContentProperty("Items")]
	public abstract partial class XRControlDiagramContainerBase : XRControlDiagramItem, IReportExplorerContainerItem, IReportExplorerItem {
		protected const string ItemsPanelName = "ItemsPanel";
		/// <summary>
		/// Stays null until the first Reset, and UpdateReportExplorerItems ignores every other
		/// change while it is null.
		/// </summary>
		ObservableCollection<IReportExplorerItem> items;
		Canvas panel;

		protected abstract bool ReverseItemsOrder { get; }
		public IEnumerable<IReportExplorerItem> ChildItems {
			get { return items; }
		}

		static XRControlDiagramContainerBase() {
			AssemblyInitializer.Init();
			DependencyPropertyRegistrator<XRControlDiagramContainerBase>.New()
				.OverrideMetadata(DiagramItem.CanRotateProperty, false)
				.OverrideMetadata(UIElement.ClipToBoundsProperty, true)
				.OverrideDefaultStyleKey();
		}
		protected override void InitializeCore() {
			base.InitializeCore();
			Components = XRObjectModelCollection<XRControlDiagramItem>.Create<XRControl, IComponent, XRDiagramItem>(GetComponentCollection(), Report.Factory);
			Components.CollectionChanged += (s, e) => {
				OnComponentsCollectionChanged(e);
			};
			XRObjectDiagramItem.BindDiagramItems<XRControlDiagramItem>(Components, Items, ReverseItemsOrder, false);
			// Without this Reset the explorer list would stay null and all later add and remove
			// notifications would be dropped.
			UpdateReportExplorerItems(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
		}
		protected virtual void OnComponentsCollectionChanged(NotifyCollectionChangedEventArgs e) {
			UpdateReportExplorerItems(e);
		}
		public ObservableCollection<XRControlDiagramItem> Components { get; private set; }
		protected virtual IList<XRControl> GetComponentCollection() {
			return ListAdapter<XRControl>.FromObjectList(XRObject.Controls);
		}
		internal void UpdateReportExplorerItems(NotifyCollectionChangedEventArgs e) {			
			// Reset rebuilds the whole list rather than patching it, so it needs no item lists in
			// the event arguments.
			if(e.Action == NotifyCollectionChangedAction.Reset) {
				if(items != null)
					foreach(var oldItem in items.OfType<XRControlDiagramItem>())
						oldItem.XRObject.LocationChanged -= new ChangeEventHandler(OnChildLocationChanged);
				items = InitializeReportExplorerItems();
				return;
			}
			if(items == null) return;
			switch(e.Action) {
				case NotifyCollectionChangedAction.Add:
					AddReportExplorerItems(e);
					break;
				case NotifyCollectionChangedAction.Remove:
					RemoveReportExplorerItems(e);
					break;
				// Replace removes the old items and then inserts the new ones at computed
				// positions, rather than reusing the replaced slot.
				case NotifyCollectionChangedAction.Replace:
					RemoveReportExplorerItems(e);
					AddReportExplorerItems(e);
					break;
				// Move and any other action are not handled here and throw.
				default:
					throw new NotSupportedException();
			}
		}
		protected virtual ObservableCollection<IReportExplorerItem> InitializeReportExplorerItems() {
			// The explorer order comes from ControlComparer, independent of the order of
			// Components.
			ObservableCollection<IReportExplorerItem> items = new ObservableCollection<IReportExplorerItem>(Components.OrderBy(x => x.XRObject, new ControlComparer()));
			foreach(var item in Components) {
				// Unsubscribing first means a repeated Reset leaves exactly one handler per
				// control instead of stacking duplicates.
				item.XRObject.LocationChanged -= new ChangeEventHandler(OnChildLocationChanged);
				item.XRObject.LocationChanged += new ChangeEventHandler(OnChildLocationChanged);
			}
			return items;
		}
		private void AddReportExplorerItems(NotifyCollectionChangedEventArgs e) {
			foreach(XRControlDiagramItem controlDiagramItem in e.NewItems) {
				// Each item is placed and inserted one at a time, so the index for a later new
				// item reflects the earlier inserts.
				int index = ReportExplorerHelper.GetInsertControlIndex(this, controlDiagramItem);
				controlDiagramItem.XRObject.LocationChanged += new ChangeEventHandler(OnChildLocationChanged);
				items.Insert(index, controlDiagramItem);
			}
		}
		private void RemoveReportExplorerItems(NotifyCollectionChangedEventArgs e) {
			foreach(XRControlDiagramItem controlDiagramItem in e.OldItems) {
				controlDiagramItem.XRObject.LocationChanged -= new ChangeEventHandler(OnChildLocationChanged);
				items.Remove(controlDiagramItem);
			}
		}
		[EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
		protected void MoveReportExplorerItem(XRControlDiagramItem controlDiagramItem) {
			// The item keeps its identity and only changes position, so bindings to the explorer
			// list see a move rather than a remove and add.
			var oldIndex = items.IndexOf(controlDiagramItem);
			var newIndex = ReportExplorerHelper.GetInsertControlIndex(this, controlDiagramItem);			
			items.Move(oldIndex, newIndex);
		}
		[EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
		protected virtual void OnChildLocationChanged(object sender, ChangeEventArgs e) {			
			// The sender must be the control of an item in Components, or First throws
			// InvalidOperationException.
			MoveReportExplorerItem(Components.First(x => x.XRObject == sender));
		}
	}
	partial class XRControlDiagramContainerBase {
		protected internal virtual bool CanAddItem(DiagramItem item) {
			// The base container accepts no dropped items; derived classes can override this.
			return false;
		}
	}
	partial class XRControlDiagramContainerBase {
		public XRControlDiagramContainerBase(bool supportInplaceEditing)
			: base(supportInplaceEditing) {
			// Created here, so the collection exists before any template is applied.
			Items = CreateDiagramItemCollection();
		}
		public DiagramItemCollection Items { get; private set; }
		/// <summary>
		/// Sealed so that nested items always come from the same collection as Items.
		/// </summary>
		protected internal sealed override IList<DiagramItem> NestedItems { get { return Items; } }
		public override void OnApplyTemplate() {
			base.OnApplyTemplate();
			// The template part must be a Canvas named ItemsPanel, or the cast throws.
			Items.SetHost(panel = (Canvas)GetTemplateChild(ItemsPanelName));
		}
	}
}
