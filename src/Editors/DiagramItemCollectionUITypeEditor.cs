/*
 * Supplies the report designer's collection editors for chart indicators, chart legends and pivot
 * grid field sort conditions. A generic base limits the editor to entries of one diagram item
 * type, climbs the item tree to find the item that owns a collection, and makes unique numbered
 * names. The indicator editor lets the user pick an indicator in a dialog, copies it, names it and
 * wraps it through the owning chart's item factory. The sort condition editor reports add failures
 * and duplicate fields in a message box.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using DevExpress.Diagram.Core;
using DevExpress.Diagram.Core.Native;
using DevExpress.Mvvm;
using DevExpress.Mvvm.DataAnnotations;
using DevExpress.Mvvm.Native;
using DevExpress.Mvvm.UI;
using DevExpress.Mvvm.UI.Native;
using DevExpress.Xpf.Diagram;
using DevExpress.Xpf.Printing;
using DevExpress.Xpf.Reports.UserDesigner.Localization;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;
using DevExpress.XtraCharts;
using DevExpress.XtraPivotGrid;

namespace DevExpress.Xpf.Reports.UserDesigner.Editors {
	public abstract class DiagramItemCollectionUITypeEditor<T> : ReportDesignerSingleSelectionCollectionEditor
				 where T : DiagramItem {
		/// <summary>
		/// An entry counts as an item of this editor only when the diagram item beneath its
		/// selection model is of type T.
		/// </summary>
		public override Predicate<IMultiModel> IsEditorItem { get { return item => SelectionModelHelper<IDiagramItem, DiagramItem>.GetUnderlyingItem(item) is T; } }
		/// <summary>
		/// Returns the given item itself if it is a TOwner; otherwise it recurses through
		/// ParentItem() and returns the nearest ancestor of that type.
		/// </summary>
		protected TOwner GetOwnerByType<TOwner>(IDiagramItem diagramItem) where TOwner : DiagramItem {
			var result = diagramItem as TOwner;
			if(result == null)
				result = GetOwnerByType<TOwner>(diagramItem.ParentItem());
			return result;
		}
#pragma warning disable 612,618
		/// <summary>
		/// Appends a counter that starts at 1 and goes up until no current collection item has that
		/// Name, so the lowest free number is used. For example, with "Legend1" and "Legend3"
		/// present, "Legend" gives "Legend2".
		/// </summary>
		protected string GetDisplayPropertyName(string baseName) {
			int i = 0;
			string name = baseName + (++i);
			while(controller.GetCollectionEditorItems().Cast<SelectionModel<DiagramItem>>().Any(x=>x.GetPropertyValueEx(y => y.Name) == name))
				name = baseName + (++i);
			return name;
		}
#pragma warning restore 612,618
	}
	public class IndicatorCollectionUITypeEditor : DiagramItemCollectionUITypeEditor<IndicatorDiagramItem> {
		public static readonly DependencyProperty IndicatorTypeEditorTemplateProperty;
        /// <summary>
        /// Set during static registration; it runs an action against the IDialogService built from
        /// IndicatorTypeEditorTemplate.
        /// </summary>
        static readonly Action<IndicatorCollectionUITypeEditor, Action<IDialogService>> indicatorTypeEditorAccessor;
		static IndicatorCollectionUITypeEditor() {
			DependencyPropertyRegistrator<IndicatorCollectionUITypeEditor>.New()
#pragma warning disable 612,618
				.RegisterServiceTemplateProperty<IndicatorCollectionUITypeEditor, IDialogService>(d => d.IndicatorTypeEditorTemplate, out IndicatorTypeEditorTemplateProperty, out indicatorTypeEditorAccessor, null)
				.OverrideDefaultStyleKey();
#pragma warning restore 612,618
		}
		protected void DoWithIndicatorTypeEditor(Action<IDialogService> action) {
			indicatorTypeEditorAccessor(this, action);
		}
		public DataTemplate IndicatorTypeEditorTemplate {
			get { return (DataTemplate)GetValue(IndicatorTypeEditorTemplateProperty); }
			set { SetValue(IndicatorTypeEditorTemplateProperty, value); }
		}
		/// <summary>
		/// Indicators are added only through the dialog in AddItem, so the generic create path is
		/// rejected.
		/// </summary>
		public override object CreateItem() {
			throw new NotSupportedException();
		}
		/// <summary>
		/// The item argument is ignored. The dialog's command passes the chosen indicator to
		/// applyFunc, which stores it in the local variable.
		/// </summary>
		protected override void AddItem(object item) {
			var result = MessageResult.None;
			Indicator indicator = null;
			Action<Indicator> applyFunc = x => { indicator = x; };
#pragma warning disable 612,618
			DoWithIndicatorTypeEditor(dialog => result = dialog.ShowDialog(MessageButton.OKCancel, "Indicator Type",
				DelegateCommandFactory.Create(applyFunc)));
#pragma warning restore 612,618
			// If the user cancels or picks nothing, the collection is left unchanged.
			if(result != MessageResult.OK || indicator == null)
				return;
			// A clone is inserted instead of the instance the dialog returned.
			indicator = (Indicator)indicator.Clone();
			// The base name is the indicator name plus a space, so results look like
			// "<IndicatorName> 1", then "<IndicatorName> 2".
			indicator.Name = GetDisplayPropertyName(string.Format("{0} ", indicator.IndicatorName));
			// The chart diagram item above the collection owner builds the diagram item that wraps
			// the new indicator.
			var owner = GetOwnerByType<XRChartDiagramItem>(controller.GetCollectionOwner());
#pragma warning disable 612,618
			base.AddItem(owner.ItemFactory(indicator));
#pragma warning restore 612,618
		}
	}
	public class LegendCollectionUITypeEditor : DiagramItemCollectionUITypeEditor<ChartLegendDiagramItem> {
		static LegendCollectionUITypeEditor() {
			DependencyPropertyRegistrator<LegendCollectionUITypeEditor>.New().OverrideDefaultStyleKey();
		}
		public override Predicate<IMultiModel> IsEditorItem {
			get {
#pragma warning disable 612,618
				// Leaves out the legend whose XRObject is the parent chart's own Legend, so only
				// the chart's extra legends are listed. The parent item is cast to
				// XRChartDiagramItem.
				return item => SelectionModelHelper<IDiagramItem, DiagramItem>.GetUnderlyingItem(item) is ChartLegendDiagramItem && !ReferenceEquals(((ChartLegendDiagramItem)SelectionModelHelper<IDiagramItem, DiagramItem>.GetUnderlyingItem(item)).XRObject, ((XRChartDiagramItem)((ChartLegendDiagramItem)SelectionModelHelper<IDiagramItem, DiagramItem>.GetUnderlyingItem(item)).ParentItem()).XRObject.Legend);
#pragma warning restore 612,618
			}
		}
		public override object CreateItem() {
			var owner = GetOwnerByType<XRChartDiagramItem>(controller.GetCollectionOwner());
			// New legends get the next free name, such as "Legend1", and the owning chart wraps
			// them as diagram items.
			return (ChartLegendDiagramItem)owner.ItemFactory(new Legend(GetDisplayPropertyName("Legend")));
		}
	}
	public class PivotGridFieldSortConditionEditor : ReportDesignerSingleSelectionCollectionEditor {
		public static readonly DependencyProperty MessageBoxServiceTemplateProperty;
        static readonly Action<PivotGridFieldSortConditionEditor, Action<IMessageBoxService>> messageBoxServiceAccessor;
		static PivotGridFieldSortConditionEditor() {
			DependencyPropertyRegistrator<PivotGridFieldSortConditionEditor>.New()
#pragma warning disable 612,618
				.RegisterServiceTemplateProperty<PivotGridFieldSortConditionEditor, IMessageBoxService>(d => d.MessageBoxServiceTemplate, out MessageBoxServiceTemplateProperty, out messageBoxServiceAccessor, null)
				.OverrideDefaultStyleKey();
#pragma warning restore 612,618
		}
		/// <summary>
		/// Runs the action against the IMessageBoxService built from MessageBoxServiceTemplate.
		/// </summary>
		public void DoWithMessageBoxService(Action<IMessageBoxService> action) {
			messageBoxServiceAccessor(this, action);
		}
		public DataTemplate MessageBoxServiceTemplate {
			get { return (DataTemplate)GetValue(MessageBoxServiceTemplateProperty); }
			set { SetValue(MessageBoxServiceTemplateProperty, value); }
		}
		public override object CreateItem() {
#pragma warning disable 612,618
			return new PivotGridFieldSortCondition();
#pragma warning restore 612,618
		}
		/// <summary>
		/// Adds a freshly created condition no matter what item is passed in. An ArgumentException
		/// from the base add appears as an error message and is not rethrown.
		/// </summary>
		protected override void AddItem(object item) {
			try {
				base.AddItem(CreateItem());
			} catch(ArgumentException e) {
				DoWithMessageBoxService(x => x.ShowMessage(e.Message, PrintingLocalizer.GetString(PrintingStringId.MsgError), MessageButton.OK, MessageIcon.Error));
			}
		}
		/// <summary>
		/// Compares every pair of entries once; for three entries that is (0,1), (0,2) and (1,2).
		/// If two conditions refer to the same Field object, it shows the duplicate-field error and
		/// returns false before base validation runs.
		/// </summary>
		protected override bool Validate() {
#pragma warning disable 612,618
			var items = (IList<IMultiModel>)EditableCollectionModel;
			for(int i = 0; i < items.Count; i++) {
				for(int j = i + 1; j < items.Count; j++) {
					var sc1 = SelectionModelHelper<IDiagramItem, PivotGridFieldSortCondition>.GetUnderlyingItem(items[i]);
					var sc2 = SelectionModelHelper<IDiagramItem, PivotGridFieldSortCondition>.GetUnderlyingItem(items[j]);
#pragma warning restore 612,618
					if(ReferenceEquals(sc1.Field, sc2.Field)) {
#pragma warning disable 612,618
						DoWithMessageBoxService(x => x.ShowMessage(ReportDesignerLocalizer.GetString(ReportDesignerStringId.PivotGridFieldSortCondition_DuplicateFieldEntry_MessageText),
							PrintingLocalizer.GetString(PrintingStringId.MsgError), MessageButton.OK, MessageIcon.Error));
#pragma warning restore 612,618
						return false;
					}
				}
			}
			return base.Validate();
		}
	}
}
