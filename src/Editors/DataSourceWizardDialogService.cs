/*
 * The data source row's New button: runs the data source wizard from its new-data-source page with
 * the designer's services and settings that DataSourcePropertyEditorViewModel gathers. The data
 * source the finished wizard describes goes to the model's extensions, which add it to the report
 * and make it the edited object's data source in one undoable step, so the row's value is not set
 * again here.
 */
using DevExpress.DataAccess.Wizard;
using DevExpress.DataAccess.Wizard.Model;
using DevExpress.DataAccess.Wizard.Presenters;
using DevExpress.Mvvm;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.DataAccess.DataSourceWizard;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Reports.UserDesigner.Editors.Native;

namespace DevExpress.Xpf.Reports.UserDesigner.Editors {
	public class DataSourceWizardDialogService : ICustomDialogService {
		bool ICustomDialogService.ShowDialog(string title, object viewModel) {
			var editorModel = ((UITypeEditorValue)viewModel).Content as DataSourcePropertyEditorViewModel;
			if(editorModel == null)
				return false;
			IDataSourceModel model = new DataSourceModel();
			var wizard = new DataSourceWizardControl {
				StartPage = typeof(ChooseConnectionPage<IDataSourceModel>), ServicesRegistry = editorModel.ServicesRegistry,
				DataSourceWizardSettings = editorModel.DataSourceWizardSettings, DataSourceModel = model
			};
			var window = new DXDialogWindow { Title = title, Content = wizard, CommandsSource = UICommand.GenerateFromMessageButton(MessageButton.OKCancel) };
			var result = window.ShowDialogWindow();
			if(!wizard.IsCompleted || result == null || !Equals(result.Id, MessageResult.OK))
				return false;
			var dataSource = new DataComponentCreator().CreateDataComponent(model);
			if(dataSource != null)
				editorModel.DataSourceWizardExtensions.AddNewDataSource(dataSource);
			return false;
		}
	}
}
