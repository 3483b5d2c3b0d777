namespace DevExpress.Xpf.Reports.UserDesigner.FieldList {
	using System.ComponentModel;
	using System.Linq;
	using System.Windows;
	using System.Windows.Input;
	using DevExpress.Mvvm.UI.Native;
	using DevExpress.Utils;
	using DevExpress.XtraReports.Native.Parameters;
	using DevExpress.XtraReports.Parameters;
	using DevExpress.XtraReports.UI;
	using DevExpress.Xpf.Diagram;
	using DevExpress.Xpf.Reports.UserDesigner.FieldList.Native;
	using DevExpress.Xpf.Reports.UserDesigner.ReportExplorer;
	using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;

	public class InteractiveReportDesignerFieldListControl : ReportDesignerFieldListControl {
		public static readonly DependencyProperty ReportProperty;
		public static readonly DependencyProperty SelectedDiagramItemProperty;

		static InteractiveReportDesignerFieldListControl() {
			var dProp = DependencyPropertyRegistrator<InteractiveReportDesignerFieldListControl>.New();
			dProp.Register(d => d.Report, out ReportProperty);
			dProp.Register(d => d.SelectedDiagramItem, out SelectedDiagramItemProperty, null, d => d.OnSelectedDiagramItemChanged()).OverrideDefaultStyleKey();
		}

		protected override void OnSelectedItemChanged() {
			if(SelectedItem == null)
				return;
			XRDiagramControl diagram = (XRDiagramControl) SelectedItem.Owner;
			
			DiagramItem item = null;
			ParametersDataSource dataSource;
			var bindingData = SelectedItem.BindingData;
			if(bindingData != null && (dataSource = bindingData.Source as ParametersDataSource) != null && !string.IsNullOrEmpty(bindingData.Member))
				item = diagram.ItemFactory(ParameterHelper.GetByName(dataSource.Parameters, bindingData.Member));
			else
				if(SelectedItem.IsCalculatedFieldNode())
					item = diagram.ItemFactory(Report.CalculatedFields[Report.CalculatedFields.FindIndex(x => x.Name == SelectedItem.DataMember.Split('.').Last())]);
				else
					if(SelectedItem.IsDataSourceNode && SelectedItem.TypeSpecifics != DevExpress.Data.Browsing.Design.TypeSpecifics.ListOfParameters)
						item = diagram.ItemFactory((IComponent) SelectedItem.DataSource);
			if(item != null)
				diagram.SelectItem(item);
		}
		protected override void OnPreviewKeyDown(KeyEventArgs e) {
			base.OnPreviewKeyDown(e);
			if(e.Key == Key.Delete && SelectedItem != null && SelectedItem.CanDeleteNode()) {
				XRDiagramControl diagram = (XRDiagramControl) SelectedItem.Owner;
				((IReportExplorerItem) diagram.PrimarySelection).Delete();
				e.Handled = true;
			}
		}

		void OnSelectedDiagramItemChanged() {
			IXRDiagramItem item = (IXRDiagramItem) SelectedDiagramItem;
			if(item == null) return;
			if(!IsFieldListItem(item))
				SelectedItem = null;
		}
		static bool IsFieldListItem(IXRDiagramItem item) {
			object component = item.XRObject;
			XRDiagramControl diagram = XRDiagramItemBase.GetDiagram((DiagramItem) item);
			bool isDataSource = diagram.RootItem.DataSources.Any(x => ReferenceEquals(x.DataSource, component));
			if(component is Parameter || component is CalculatedField) return true;
			return isDataSource;
		}

		public XtraReport Report {
			get { return (XtraReport)GetValue(ReportProperty); }
			set { SetValue(ReportProperty, value); }
		}
		public DiagramItem SelectedDiagramItem {
			get { return (DiagramItem)GetValue(SelectedDiagramItemProperty); }
			set { SetValue(SelectedDiagramItemProperty, value); }
		}
	}
}
