/*
 * The report explorer panel's tree: the report, its bands with their controls, the cross-band
 * controls, the style and formatting-rule groups and the other components (IReportExplorerItem,
 * children from IReportExplorerContainerItem.ChildItems). Choosing an element selects it on the
 * design surface, and so does a right click, before the row's context menu; the Delete key deletes it.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using DevExpress.Diagram.Core;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;

namespace DevExpress.Xpf.Reports.UserDesigner.ReportExplorer {
	public class ReportExplorerControl : Control {
		public static readonly DependencyProperty ReportModelProperty = DependencyProperty.Register("ReportModel", typeof(XtraReportDiagramItem), typeof(ReportExplorerControl),
			new PropertyMetadata(null, (d, e) => ((ReportExplorerControl)d).SetValue(ItemsPropertyKey, e.NewValue == null ? null : new IReportExplorerItem[] { (IReportExplorerItem)e.NewValue })));
		static readonly DependencyPropertyKey ItemsPropertyKey = DependencyProperty.RegisterReadOnly("Items", typeof(IEnumerable<IReportExplorerItem>), typeof(ReportExplorerControl), new PropertyMetadata(null));
		public static readonly DependencyProperty ItemsProperty = ItemsPropertyKey.DependencyProperty;
		public static readonly DependencyProperty SelectedItemProperty = DependencyProperty.Register("SelectedItem", typeof(IReportExplorerItem), typeof(ReportExplorerControl),
			new PropertyMetadata(null, (d, e) => ((ReportExplorerControl)d).OnSelectedItemChanged()));
		TreeView tree;
		public XtraReportDiagramItem ReportModel {
			get { return (XtraReportDiagramItem)GetValue(ReportModelProperty); }
			set { SetValue(ReportModelProperty, value); }
		}
		/// <summary>
		/// The tree's root: the report.
		/// </summary>
		public IEnumerable<IReportExplorerItem> Items {
			get { return (IEnumerable<IReportExplorerItem>)GetValue(ItemsProperty); }
		}
		public IReportExplorerItem SelectedItem {
			get { return (IReportExplorerItem)GetValue(SelectedItemProperty); }
			set { SetValue(SelectedItemProperty, value); }
		}
		public override void OnApplyTemplate() {
			if(tree != null)
				tree.SelectedItemChanged -= OnTreeSelectedItemChanged;
			base.OnApplyTemplate();
			tree = GetTemplateChild("PART_Tree") as TreeView;
			if(tree != null)
				tree.SelectedItemChanged += OnTreeSelectedItemChanged;
		}
		void OnTreeSelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e) {
			SelectedItem = e.NewValue as IReportExplorerItem;
		}
		void OnSelectedItemChanged() {
			var item = SelectedItem as IDiagramItem;
			if(item != null && ReportModel != null && ReportModel.Diagram != null)
				ReportModel.Diagram.SelectItem(item);
		}
		protected override void OnPreviewMouseRightButtonDown(MouseButtonEventArgs e) {
			base.OnPreviewMouseRightButtonDown(e);
			Native.ReportExplorerHelper.SelectTreeViewItem(e);
		}
		protected override void OnPreviewKeyDown(KeyEventArgs e) {
			base.OnPreviewKeyDown(e);
			if(e.Key == Key.Delete && SelectedItem != null && SelectedItem != ReportModel) {
				SelectedItem.Delete();
				e.Handled = true;
			}
		}
	}
}
