namespace DevExpress.Xpf.Reports.UserDesigner.FieldList.Native {
	using System.Windows;
	using System.Windows.Input;
	using DevExpress.Diagram.Core.Native;
	using DevExpress.Mvvm;
	using DevExpress.Xpf.Core;
	using DevExpress.Xpf.Reports.UserDesigner.Editors;
	using DevExpress.Xpf.Reports.UserDesigner.Localization;
	using DevExpress.Xpf.Reports.UserDesigner.Native;
	using DevExpress.Xpf.Reports.UserDesigner.Native.ReportExtensions;
	using DevExpress.Xpf.Reports.UserDesigner.Themes;
	using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;
	using DevExpress.XtraReports.UI;

	public class FieldListContextMenuItemsData : XRDiagramContextMenuItemsData {
		readonly FieldListNodeBase node;

		public FieldListContextMenuItemsData(XRDiagramControl diagram, FieldListNodeBase node)
			: base(diagram) {
			this.node = node;
			AddParameterCommand = new DelegateCommand<ParameterEditorViewModel>(ShowParameterEditor, x => x != null);
			AddCalculatedFieldCommand = new DelegateCommand(AddCalculatedField, () => node != null && diagram != null);
			EditReportPropertiesCommand = new DelegateCommand(EditReportProperties, () => diagram != null);
		}
		public FieldListNodeBase Node { get { return node; } }
		/// <summary>
		/// Add Parameter: the parameter editor (the view model the menu item's parameter gives) in a dialog; OK saves
		/// the new parameter into the report as one undoable step, and does nothing while the editor can't save.
		/// </summary>
		public ICommand AddParameterCommand { get; private set; }
		/// <summary>
		/// Add Calculated Field: a new calculated field, named by the report's designer host, on the node's list
		/// (a field's list, or the list node itself) or on the object member node itself, added to the report as one undoable step.
		/// </summary>
		public ICommand AddCalculatedFieldCommand { get; private set; }
		/// <summary>
		/// Edit Parameters / Edit Calculated Fields: selects the report and shows its properties, whose Parameters and
		/// CalculatedFields rows hold the collection editors.
		/// </summary>
		public ICommand EditReportPropertiesCommand { get; private set; }

		void ShowParameterEditor(ParameterEditorViewModel viewModel) {
			var template = (DataTemplate)new FrameworkElement().TryFindResource(new ReportDesignerThemeKeyExtension { ResourceKey = ReportDesignerThemeKeys.ParameterEditorViewTemplate });
			var ok = new UICommand(MessageResult.OK, MessageResult.OK.ToString(), new DelegateCommand(viewModel.Save, viewModel.CanSave), true, false);
			var cancel = new UICommand(MessageResult.Cancel, MessageResult.Cancel.ToString(), null, false, true);
			new DialogService { ViewTemplate = template }.ShowDialog(new[] { ok, cancel }, ReportDesignerLocalizer.GetString(ReportDesignerStringId.Parameters_NewParameterEditor_Title), viewModel);
		}
		void AddCalculatedField() {
			var root = Diagram.RootItem;
			var container = node.TypeSpecifics == DevExpress.Data.Browsing.Design.TypeSpecifics.DataMember ? node : node.GetContainer() ?? node;
			var field = new CalculatedField(container.DataSource, container.DataMember) {
				Name = ((DesignSite.DesignerHost)root.DesignerHost).CreateValidName(typeof(CalculatedField))
			};
			SelectionActions.ExecuteWithSelectionRestore(Diagram, transaction => {
				AddRemoveDiagramItemActions.AddItem(transaction, Diagram.ItemFactory(field), root, null);
			}, null, true, null);
		}
		void EditReportProperties() {
			Diagram.SelectItem(Diagram.RootItem);
			Diagram.RootItem.ReportModelOwner.ShowProperties();
		}
	}
}
