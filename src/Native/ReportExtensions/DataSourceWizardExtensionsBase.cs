/*
 * Adds a data source created by the data source wizard to the report design surface. It then binds
 * the source to whatever the subclass exposes as SelectedObject. AddNewDataSource first prepares
 * the component: it gives it the report's printing system as connection provider service and a
 * unique name. It then runs SetDataProperties inside a diagram transaction, which adds the
 * component as a diagram item and sets DataSource and DataMember on the selected object when that
 * object has them. A multi-model selection also syncs these properties to its nested components
 * within the same transaction.
 */
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Linq.Expressions;
using static DevExpress.Xpf.Reports.UserDesigner.Native.ReportExtensions.DesignSite;
using DevExpress.Data;
using DevExpress.Diagram.Core;
using DevExpress.Diagram.Core.Native;
using DevExpress.Mvvm.Native;
using DevExpress.Utils;
using DevExpress.DataAccess;
using DevExpress.Xpf.DataAccess.Native;
using DevExpress.Xpf.Reports.UserDesigner.Editors;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram.Native;
using DevExpress.DataAccess.Wizard.Services;

namespace DevExpress.Xpf.Reports.UserDesigner.Native.ReportExtensions {
    public abstract class DataSourceWizardExtensionsBase : IDataSourceWizardExtensions {
        protected readonly XtraReportDiagramItem ReportModel;

        /// <summary>
        /// The names come from expressions, so the descriptor lookups below match the
        /// IDataContainerBase member names.
        /// </summary>
        static readonly string nameofDataSource = ExpressionHelper.GetPropertyName((IDataContainerBase x) => x.DataSource);
        static readonly string nameofDataMember = ExpressionHelper.GetPropertyName((IDataContainerBase x) => x.DataMember);

        protected abstract object SelectedObject { get; }

        protected DataSourceWizardExtensionsBase(XtraReportDiagramItem reportModel) {
            ReportModel = reportModel;
        }

        public void AddNewDataSource(object source) {
            var dataSource = source as IComponent;
            // Objects that are not components are ignored without error.
            if(dataSource == null)
                return;
            (dataSource as IServiceContainer).Do(x =>  x.OptionalReplaceService<IConnectionProviderService>(ReportModel.XRObject.PrintingSystem));
            var dataComponent = dataSource as IDataComponent;
            var designerHost = ReportModel.DesignerHost as DesignerHost;
            // A name is assigned only when the source is a data component and the host is the
            // concrete DesignerHost; otherwise the component keeps its current name.
            if(dataComponent != null && designerHost != null)
                dataComponent.Name = designerHost.CreateValidName(dataComponent.GetType());
            var diagramControl = ReportModel.Diagram;
            diagramControl.ExecuteWithSelectionRestore(t => SetDataProperties(t, dataSource));
        }

        void SetDataProperties(ITransaction transaction, IComponent dataSource) {
            ReportModel.Factory.MarkAsNew(dataSource);
            var dataComponentDiagramItem = (XRComponentDiagramItemBase)ReportModel.Factory.GetModel(dataSource);
            AddRemoveDiagramItemActions.AddItem(transaction, dataComponentDiagramItem, ReportModel);
            var properties = SelectedObject.GetPropertyDescriptors();
            // Each binding step runs only when SelectedObject has a matching property descriptor;
            // otherwise that step is skipped.
            properties[nameofDataSource].Do(property =>
                PropertyActions.SetProperty(transaction, dataSource, SelectedObject, property, x => new FakeFinder<object>(SelectedObject)));
            var dataComponent = dataSource as IDataComponent;
            if(dataComponent != null) {
                var property = SelectedObject.GetPropertyDescriptors()[nameofDataMember];
                // The value set here is the DataMember the new component already carries.
                property.Do(
                    p => PropertyActions.SetProperty(transaction,
                        dataComponent.DataMember, SelectedObject, p, x => new FakeFinder<object>(SelectedObject)));
            }
            // The underlying item takes part only if it supports syncing properties; the sync runs
            // within this same transaction.
            var multiModel = SelectedObject as IMultiModel;
            if(multiModel != null)
                SyncDataSourceToNestedComponentsSafe(multiModel.GetUnderlyingItem() as ISupportSyncProperties, transaction);
        }

        void SyncDataSourceToNestedComponentsSafe(ISupportSyncProperties selectedObject, ITransaction transaction) {
            if(selectedObject != null) 
                selectedObject.Sync(transaction);
        }
    }
}
