/*
 * Edits the data filters of a chart's series template and exposes the collection's ConjunctionMode
 * as a dependency property that stays in step with the chart. When EditValue changes, the editor
 * walks from the properties provider's main component up the parent chain to the owning
 * XRChartDiagramItem and reads ConjunctionMode from it through a proxy descriptor. When
 * ConjunctionMode changes, the editor writes it back to that same item through the editor
 * transaction. Separately, the editor subscribes to whichever filter is selected, so that a
 * ColumnName change is also announced as a DataType change.
 */
using DevExpress.Diagram.Core;
using DevExpress.Diagram.Core.Native;
using DevExpress.Internal;
using DevExpress.Mvvm.UI.Native;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;
using System;
using System.ComponentModel;
using System.Linq.Expressions;
using System.Windows;
using DevExpress.Utils.Localization.Internal;
using DevExpress.XtraCharts;
using DevExpress.XtraReports.UI;
using DevExpress.XtraReports.Native.Parameters;
using DevExpress.Xpf.Reports.UserDesigner.ParametersRequest;
using DevExpress.Xpf.Reports.UserDesigner.Parameters;
using System.Collections.Generic;
using DevExpress.Xpf.Reports.UserDesigner.Native;
using DevExpress.Xpf.Grid;
namespace DevExpress.Xpf.Reports.UserDesigner.Editors {
	public class DataFilterCollectionUITypeEditor : ReportDesignerSingleSelectionCollectionEditor {
		public static readonly DependencyProperty ConjunctionModeProperty;
		/// <summary>
		/// Reads and writes the filters' ConjunctionMode when handed an XRChartDiagramItem instead
		/// of the filter collection itself.
		/// </summary>
		private readonly PropertyDescriptor conjunctionModeProperty;
		static DataFilterCollectionUITypeEditor() {
			DependencyPropertyRegistrator<DataFilterCollectionUITypeEditor>.New()
				.Register(d => d.ConjunctionMode, out ConjunctionModeProperty, ConjunctionTypes.And, d => d.OnConjunctionModeChanged())
				.OverrideDefaultStyleKey();
			// SelectedItem is inherited, so its metadata is overridden here only to attach the
			// callback that moves the change subscription to each new selection.
			SingleSelectionCollectionEditor.SelectedItemProperty.OverrideMetadata(typeof(DataFilterCollectionUITypeEditor), new FrameworkPropertyMetadata(null, OnSelectedItemChanged));
		}
		public ConjunctionTypes ConjunctionMode {
			get { return (ConjunctionTypes)GetValue(ConjunctionModeProperty); } 
			set { SetValue(ConjunctionModeProperty, value); }
		}
		public DataFilterCollectionUITypeEditor() {
			PropertyDescriptor property = PropertyDescriptorHelper.GetProperty((DataFilterCollection x) => x.ConjunctionMode);
			// The lambda tells the proxy how to reach the collection from a chart diagram item:
			// take the XRChart, then its SeriesTemplate.DataFilters.
			conjunctionModeProperty = ProxyPropertyDescriptor.Create<XRChartDiagramItem>(property, x => x.GetXRObject<XRChart>().SeriesTemplate.DataFilters);
		}
		public override object CreateItem() {
			return new XRDataFilter();
		}
		protected override void OnEditValueChanged() {
			base.OnEditValueChanged();
			// With no edit value there is no provider to resolve a chart from, so ConjunctionMode
			// keeps its last value.
			if(EditValue == null)
				return;
			// SetCurrentValue changes the value without replacing any binding or local value set
			// on ConjunctionMode.
			SetCurrentValue(ConjunctionModeProperty, conjunctionModeProperty.GetValue(GetChartDiagramItem()));
		}
		private XRChartDiagramItem GetChartDiagramItem() {
			var propertiesProvider = (PropertiesProvider<IDiagramItem, IList<DataFilter>>)EditValue.PropertiesProvider;
			return GetOwnerByType<XRChartDiagramItem>(propertiesProvider.MainComponent);
		}
		static void OnSelectedItemChanged(DependencyObject d, DependencyPropertyChangedEventArgs e) {
			var editor = (DataFilterCollectionUITypeEditor)d;
			(e.OldValue as SelectionModel<DataFilter>).Do(x => x.PropertyChanged -= editor.OnDataFilterPropertyChanged);
			(e.NewValue as SelectionModel<DataFilter>).Do(x => x.PropertyChanged += editor.OnDataFilterPropertyChanged);
		}		
		private void OnDataFilterPropertyChanged(object sender, PropertyChangedEventArgs e) {
			// A ColumnName change is re-announced on the selection model as DataType, so anything
			// bound to DataType refreshes after the column changes.
			if(e.PropertyName == ExpressionHelper.GetPropertyName<DataFilter, string>(x => x.ColumnName))
				((SelectionModel<DataFilter>)SelectedItem).RaisePropertyChanged(ExpressionHelper.GetPropertyName<DataFilter, Type>(x => x.DataType));
		}
		void OnConjunctionModeChanged() {
			DiagramPropertyActions.SetItemProperty(controller.GetEditorTransaction(), GetChartDiagramItem(), ConjunctionMode, conjunctionModeProperty);
		}
		/// <summary>
		/// Recurses up ParentItem until an item of type TOwner is found; for example, a filter item
		/// whose parent is the chart item returns that chart item.
		/// </summary>
		TOwner GetOwnerByType<TOwner>(IDiagramItem diagramItem) where TOwner : DevExpress.Xpf.Diagram.DiagramItem {
			var owner = diagramItem as TOwner;
			return owner ?? GetOwnerByType<TOwner>(diagramItem.ParentItem());
		}
	}
}
