/*
 * Edits a query's group filter instead of its row filter. It reuses the parent's dialog flow,
 * transaction and save path, but targets GroupFilterString. Before editing, table names are
 * prepended to the stored filter; the field list comes from a virtual schema built from the query,
 * the loaded schema and the service's parameters; before saving, table names are cut off again.
 * Unlike the parent, it does not subscribe to ParameterCreated and does not pass existing
 * parameters to the view.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using DevExpress.Data;
using DevExpress.DataAccess.Native.Sql.QueryBuilder;
using DevExpress.DataAccess.Native.Sql;
using DevExpress.DataAccess.Sql;
using DevExpress.Diagram.Core;
using DevExpress.Diagram.Core.Native;
using DevExpress.Mvvm.Native;
using DevExpress.Mvvm.UI;
using DevExpress.Mvvm.UI.Native;
using DevExpress.Utils;
using DevExpress.Xpf.DataAccess.Native.Editors;
using DevExpress.Xpf.Diagram;
using DevExpress.Xpf.Diagram.Native;
using DevExpress.Xpf.Reports.UserDesigner.Native;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;
using DevExpress.XtraReports.Design;
using System.Windows.Threading;
using DevExpress.DataAccess.Sql.DataApi;
using DevExpress.DataAccess.Wizard.Native;
using DevExpress.DataAccess.Wizard.Services;
using DevExpress.DataAccess.Wizard.Views;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.DataAccess.Native;
using DevExpress.Xpf.DataAccess.WaitForm;
using DevExpress.Mvvm;
using DevExpress.Xpo.DB;

namespace DevExpress.Xpf.Reports.UserDesigner.Editors {
    public class SelectQueryGroupFilterStringEditor : SelectQueryFilterStringEditor
    {
        internal override PropertyDescriptor FilterStringPropertyDescriptor
        {
            get
            {
                return XRProxyPropertyDescriptor.Create(
                    PropertyDescriptorHelper.GetProperty<SelectQuery, string>(x => x.GroupFilterString),
                    (SelectQuery x) => x);
            }
        }

        internal override FiltersView CreateFiltersView(DBSchema dbSchema)
        {
            // Table names are prepended so that the stored filter's fields match the names in the
            // virtual schema below.
            string patchedFilter = GroupFilterPatcher.PrependTableNames(SelectQuery.GroupFilterString, SelectQuery);
            FilterModel filterModel = new FilterModel(patchedFilter, SelectQuery.Parameters);
            // Keyed by Name, so a duplicate name makes ToDictionary throw. If there is no
            // parameter service, an empty parameter list is used.
            IDictionary<string, DBTable> groupTables = GroupFilterPatcher.GetVirtualSchema(SelectQuery, dbSchema, GetParameterService().With(x => x.Parameters) ?? Enumerable.Empty<IParameter>()).ToDictionary(x => x.Name);
            var view = FiltersView.Create(x => { }, GetParameterService());
            var presenter = new FilterPresenter<FilterModel, FiltersView>(filterModel, view, SelectQuery, groupTables);
            presenter.InitView();
            return view;
        }

        internal override string CoerceFilterString(string filterString)
        {
            // Reads EditValue rather than the argument. Save passes EditValue anyway, so the
            // stored value is the edited filter with its table names removed.
            return GroupFilterPatcher.CutOffTableNames(EditValue, SelectQuery);
        }
    }
}
