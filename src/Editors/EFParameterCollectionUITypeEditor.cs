/*
 * Edits the values of an Entity Framework stored procedure's parameters, not the collection's
 * membership, so the list stays fixed to the procedure's own parameters. Setting
 * StoredProcedureInfo caches its data source. On first load the connection is opened and each
 * stored parameter becomes an editable view model in Parameters. ShowPreview evaluates those
 * values against the report parameters that ParameterService supplies once EditValue is set, then
 * shows the returned data. On commit the collection is rebuilt from Parameters, while message
 * boxes, wait forms and the preview dialog come from services built from the template properties.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using DevExpress.Data;
using DevExpress.DataAccess;
using DevExpress.DataAccess.EntityFramework;
using DevExpress.DataAccess.Native.EntityFramework;
using DevExpress.DataAccess.Native.Sql;
using DevExpress.DataAccess.UI.Localization;
using DevExpress.DataAccess.Wizard.Native;
using DevExpress.DataAccess.Wizard.Services;
using DevExpress.Mvvm;
using DevExpress.Mvvm.Native;
using DevExpress.Mvvm.UI;
using DevExpress.Mvvm.UI.Interactivity;
using DevExpress.Mvvm.UI.Native;
using DevExpress.Xpf.DataAccess.DataSourceWizard;
using DevExpress.Xpf.DataAccess.WaitForm;
using DevExpress.Xpf.Diagram;
using DevExpress.Xpf.Diagram.Native;
using DevExpress.Xpf.Reports.UserDesigner.Native.ReportExtension;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;

namespace DevExpress.Xpf.Reports.UserDesigner.Editors {
    public class EFParameterCollectionUITypeEditor : CollectionEditorBase {
        public static readonly DependencyProperty StoredProcedureInfoProperty;

        public static readonly DependencyProperty ParametersProperty;
        static readonly DependencyPropertyKey ParametersPropertyKey;

        public static readonly DependencyProperty ParameterServiceProperty;
        static readonly DependencyPropertyKey ParameterServicePropertyKey;

        /// <summary>
        /// Connection opening and preview report errors and wait states through exceptionHandler
        /// and waitFormActivator, which are routed to the template-based message box and splash
        /// screen services.
        /// </summary>
        public EFParameterCollectionUITypeEditor() {
            Loaded += OnEFParameterCollectionUITypeEditorLoaded;
            this.showPreviewCommand = DelegateCommandFactory.Create(ShowPreview);
            exceptionHandler = new ExceptionHandler(DoWithMessageBoxService, null);
            waitFormActivator = new WaitFormActivator(DoWithSplashScreenService);
        }
        public ICommand ShowPreviewCommand { get { return showPreviewCommand; } }
        public EFStoredProcedureInfo StoredProcedureInfo {
            get { return (EFStoredProcedureInfo)GetValue(StoredProcedureInfoProperty); }
            set { SetValue(StoredProcedureInfoProperty, value); }
        }
        void OnStoredProcedureInfoChanged() {
            // A null value leaves the previously cached data source in place. A non-null one takes
            // the data source that owns the procedure's collection, which the Loaded handler and
            // preview use for the connection.
            if(StoredProcedureInfo == null) return;
            dataSource = StoredProcedureInfo.ParentCollection.DataSource;
        }
        public IEnumerable<IParameter> Parameters {
            get { return (IEnumerable<IParameter>)GetValue(ParametersProperty); }
            private set { SetValue(ParametersPropertyKey, value); }
        }
        public IParameterService ParameterService {
            get { return (IParameterService)GetValue(ParameterServiceProperty); }
            private set { SetValue(ParameterServicePropertyKey, value); }
        }
        /// <summary>
        /// Each DoWith method hands the action to an accessor produced by
        /// RegisterServiceTemplateProperty in the static constructor, and that accessor supplies
        /// the service built from the matching template property.
        /// </summary>
        protected void DoWithMessageBoxService(Action<IMessageBoxService> action) { messageBoxServiceAccessor(this, action); }
        public DataTemplate MessageBoxServiceTemplate {
            get { return (DataTemplate)GetValue(MessageBoxServiceTemplateProperty); }
            set { SetValue(MessageBoxServiceTemplateProperty, value); }
        }
        public static readonly DependencyProperty MessageBoxServiceTemplateProperty;
        static readonly Action<EFParameterCollectionUITypeEditor, Action<IMessageBoxService>> messageBoxServiceAccessor;

        protected void DoWithSplashScreenService(Action<ISplashScreenService> action) { splashScreenServiceAccessor(this, action); }
        public DataTemplate SplashScreenServiceTemplate {
            get { return (DataTemplate)GetValue(SplashScreenServiceTemplateProperty); }
            set { SetValue(SplashScreenServiceTemplateProperty, value); }
        }
        public static readonly DependencyProperty SplashScreenServiceTemplateProperty;
        static readonly Action<EFParameterCollectionUITypeEditor, Action<ISplashScreenService>> splashScreenServiceAccessor;

        protected void DoWithPreviewDialogService(Action<IDialogService> action) { previewDialogServiceAccessor(this, action); }
        public DataTemplate PreviewDialogServiceTemplate {
            get { return (DataTemplate)GetValue(PreviewDialogServiceTemplateProperty); }
            set { SetValue(PreviewDialogServiceTemplateProperty, value); }
        }
        public static readonly DependencyProperty PreviewDialogServiceTemplateProperty;
        static readonly Action<EFParameterCollectionUITypeEditor, Action<IDialogService>> previewDialogServiceAccessor;

        void OnEFParameterCollectionUITypeEditorLoaded(object sender, RoutedEventArgs e) {
            // Unsubscribes first so the connection and parameter setup run only on the first load,
            // even if the editor is loaded again.
            Loaded -= OnEFParameterCollectionUITypeEditorLoaded;
            try {
                // StoredProcedureInfo must already be set, because dataSource comes from it. A
                // false result or an exception closes the editor window before Parameters is
                // filled.
                if(!ConnectionHelper.OpenConnection(dataSource.Connection, exceptionHandler, waitFormActivator)) {
                    CloseEditorWindow();
                    return;
                }
            } catch(Exception ex) {
                // Exceptions that escape OpenConnection are shown directly with their message
                // instead of going through exceptionHandler.
                DoWithMessageBoxService(dialog => dialog.ShowMessage(ex.Message, "Error", MessageButton.OK, MessageIcon.Error));
                CloseEditorWindow();
                return;
            }
            // Each stored parameter is wrapped in a new EFParameter and a view model that also
            // receives the full parameter list. ToArray builds the sequence once, so the view and
            // BeforeCommitAction work on the same objects.
            Parameters = StoredProcedureInfo.Parameters.Select(x => ParameterViewModel.Create(new EFParameter(x), StoredProcedureInfo.Parameters)).ToArray();
        }
        /// <summary>
        /// Closes the window found through the first CurrentWindowService behavior attached to the
        /// editor; First throws if none is attached.
        /// </summary>
        void CloseEditorWindow() {
            ((WindowAwareServiceBase)Interaction.GetBehaviors(this).OfType<CurrentWindowService>().First()).ActualWindow.Close();
        }
        void ShowPreview() {
            DoWithPreviewDialogService(dialog => {
                // Edited values are evaluated against the report parameters from ParameterService,
                // so EditValue must be set before preview, and the evaluated values are what the
                // query receives.
                IEnumerable<IParameter> actualParameters = ParametersEvaluator.EvaluateParameters(
                    ParameterService.Parameters,
                    Parameters.Select(DataSourceParameterBase.FromIParameter));
                object previewData = EFPreviewHelper.GetPreviewData(dataSource.Connection, StoredProcedureInfo, actualParameters, exceptionHandler, waitFormActivator);
                dialog.ShowDialog(MessageButton.OK, DataAccessUILocalizer.GetString(DataAccessUIStringId.PreviewDataWindowCaption), previewData);
            });
        }
        protected override void OnEditValueChanged() {
            base.OnEditValueChanged();
            if(EditValue == null) return;
            // The collection owner must be a DiagramItem. The parameter service is built from the
            // root item of the owner's diagram.
            ParameterService = new ReportDesignerParameterService(XRDiagramItemBase.GetDiagram((DiagramItem)controller.GetCollectionOwner()).RootItem);
        }
        internal override void BeforeCommitAction() {
            base.BeforeCommitAction();
            // Clears the collection and re-adds one EFParameter per edited entry, in Parameters
            // order, so the committed collection matches the editor's list. This relies on the
            // Loaded handler having filled Parameters.
            RemoveAllItems();
            foreach(IParameter item in Parameters)
                AddItem(EFParameter.FromIParameter(item));
        }
        public override object CreateItem() {
            // Items are never created here, because the parameter set comes only from the stored
            // procedure.
            throw new NotSupportedException();
        }
        /// <summary>
        /// Selection, reordering and removal are all disabled, which keeps the list aligned with
        /// the procedure's parameters.
        /// </summary>
        protected override void SetSelected(object item) {
        }
        protected override bool ItemIsSelected(object item) {
            return false;
        }
        protected override void MoveItems(bool moveDown) {
        }
        protected override bool CanExecuteMoveUpCommand() {
            return false;
        }
        protected override bool CanExecuteMoveDownCommand() {
            return false;
        }
        protected override bool CanExecuteRemoveItemCommand() {
            return false;
        }
        static EFParameterCollectionUITypeEditor() {
            // Parameters and ParameterService are registered read-only, so only this class sets
            // them, through their keys. Each service template registration also yields the
            // accessor used by the matching DoWith method.
            DependencyPropertyRegistrator<EFParameterCollectionUITypeEditor>.New()
                .Register(d => d.StoredProcedureInfo, out StoredProcedureInfoProperty, (EFStoredProcedureInfo)null, d => d.OnStoredProcedureInfoChanged())
                .RegisterReadOnly(d => d.Parameters, out ParametersPropertyKey, out ParametersProperty, (IEnumerable<IParameter>)null)
                .RegisterReadOnly(d => d.ParameterService, out ParameterServicePropertyKey, out ParameterServiceProperty, (IParameterService)null)
                .RegisterServiceTemplateProperty(d => d.MessageBoxServiceTemplate, out MessageBoxServiceTemplateProperty, out messageBoxServiceAccessor)
                .RegisterServiceTemplateProperty(d => d.SplashScreenServiceTemplate, out SplashScreenServiceTemplateProperty, out splashScreenServiceAccessor)
                .RegisterServiceTemplateProperty(d => d.PreviewDialogServiceTemplate, out PreviewDialogServiceTemplateProperty, out previewDialogServiceAccessor)
                .OverrideDefaultStyleKey();
        }
        readonly IExceptionHandler exceptionHandler;
        readonly IWaitFormActivator waitFormActivator;
        readonly ICommand showPreviewCommand;
        /// <summary>
        /// Cached by OnStoredProcedureInfoChanged, and null until StoredProcedureInfo is first set
        /// to a non-null value.
        /// </summary>
        EFDataSource dataSource;
    }
}
