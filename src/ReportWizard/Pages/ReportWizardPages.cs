/*
 * Four WPF wizard page view models each implement a page view interface for the report wizard.
 * User actions leave them only as events raised through that interface, and data comes in through
 * its Fill methods. Incoming data is stored in virtual properties, which POCO view model
 * generation turns into change-notifying bindable properties. Any code that subscribes must fill a
 * page's collections before selections change, because the selection handlers and
 * SetSelectedColumns read those collections.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;
using DevExpress.Data.XtraReports.DataProviders;
using DevExpress.Mvvm;
using DevExpress.Mvvm.DataAnnotations;
using DevExpress.Mvvm.Native;
using DevExpress.Utils;
using DevExpress.Xpf.Reports.UserDesigner.Localization;
using DevExpress.XtraReports.Wizards.Labels;
using DevExpress.XtraReports.Wizards.Views;

namespace DevExpress.Xpf.Reports.UserDesigner.ReportWizard.Pages {
    /// <summary>
    /// POCO generation exposes each public void method (Add, AddAll, Remove, RemoveAll) as a
    /// command. Each command's enabled state comes from the matching Can method.
    /// </summary>
    [POCOViewModel]
    public class SelectColumnsPage : DevExpress.Xpf.DataAccess.DataSourceWizard.WizardPageBase, ISelectColumnsPageView, IReportWizardPage {
        /// <summary>
        /// These flags hold the enable state pushed in through the interface. They stay false until
        /// an Enable method is called, so all four commands start disabled.
        /// </summary>
        bool canAddAll;
        bool canAdd;
        bool canRemove;
        bool canRemoveAll;
        /// <summary>
        /// Changing the highlighted available or selected columns calls OnActiveColumnsChanged,
        /// which raises activeColumnsChanged.
        /// </summary>
        [BindableProperty(OnPropertyChangedMethodName = "OnActiveColumnsChanged")]
        public virtual IEnumerable<ColumnInfo> ActiveAvailableColumns { get; set; }
        [BindableProperty(OnPropertyChangedMethodName = "OnActiveColumnsChanged")]
        public virtual IEnumerable<ColumnInfo> ActiveSelectedColumns { get; set; }
        public virtual IEnumerable<ColumnInfo> AvailableColumns { get; protected set; }
        public override string Description {
            get { return ReportDesignerStringId.ReportWizard_SelectColumns.GetString(); }
        }
        public virtual IEnumerable<ColumnInfo> SelectedColumns { get; protected set; }
        /// <summary>
        /// The backing events are private and can only be subscribed through the explicit
        /// ISelectColumnsPageView accessors below.
        /// </summary>
        event System.EventHandler activeColumnsChanged;
        event System.EventHandler addAllColumnsClicked;
        event System.EventHandler addColumnsClicked;
        event System.EventHandler removeAllColumnsClicked;
        event System.EventHandler removeColumnsClicked;
        event EventHandler ISelectColumnsPageView.ActiveColumnsChanged {
            add { activeColumnsChanged += value; }
            remove { activeColumnsChanged -= value; }
        }
        event EventHandler ISelectColumnsPageView.AddAllColumnsClicked {
            add { addAllColumnsClicked += value; }
            remove { addAllColumnsClicked -= value; }
        }
        event EventHandler ISelectColumnsPageView.AddColumnsClicked {
            add { addColumnsClicked += value; }
            remove { addColumnsClicked -= value; }
        }
        event EventHandler ISelectColumnsPageView.RemoveAllColumnsClicked {
            add { removeAllColumnsClicked += value; }
            remove { removeAllColumnsClicked -= value; }
        }
        event EventHandler ISelectColumnsPageView.RemoveColumnsClicked {
            add { removeColumnsClicked += value; }
            remove { removeColumnsClicked -= value; }
        }
        /// <summary>
        /// The page moves no columns itself; it only signals the subscriber, which is expected to
        /// update the lists through FillAvailableColumns and FillSelectedColumns.
        /// </summary>
        public void Add() {
            addColumnsClicked.Raise(this);
        }
        public bool CanAdd() {
            return canAdd;
        }
        public void AddAll() {
            addAllColumnsClicked.Raise(this);
        }
        public bool CanAddAll() {
            return canAddAll;
        }
        public void Remove() {
            removeColumnsClicked.Raise(this);
        }
        public bool CanRemove() {
            return canRemove;
        }
        public void RemoveAll() {
            removeAllColumnsClicked.Raise(this);
        }
        public bool CanRemoveAll() {
            return canRemoveAll;
        }
        /// <summary>
        /// The flag is stored first and the command is then told to re-query CanAddAll. Without
        /// that call, the bound button would keep its previous enabled state.
        /// </summary>
        void ISelectColumnsPageView.EnableAddAllColumnsButton(bool enable) {
            canAddAll = enable;
            RaiseCanExecuteChanged(() => AddAll());
        }
        void ISelectColumnsPageView.EnableAddColumnsButton(bool enable) {
            canAdd = enable;
            RaiseCanExecuteChanged(() => Add());
        }
        void ISelectColumnsPageView.EnableRemoveAllColumnsButton(bool enable) {
            canRemoveAll = enable;
            RaiseCanExecuteChanged(() => RemoveAll());
        }
        void ISelectColumnsPageView.EnableRemoveColumnsButton(bool enable) {
            canRemove = enable;
            RaiseCanExecuteChanged(() => Remove());
        }
        /// <summary>
        /// Available columns are ordered by DisplayName, for example "Price", "City" shows as City,
        /// Price. Selected columns keep the order they were given in.
        /// </summary>
        void ISelectColumnsPageView.FillAvailableColumns(ColumnInfo[] columns) {
            AvailableColumns = columns.OrderBy(x => x.DisplayName);
        }
        void ISelectColumnsPageView.FillSelectedColumns(ColumnInfo[] columns) {
            SelectedColumns = columns;
        }
        /// <summary>
        /// A null selection (nothing highlighted yet) becomes an empty array, so callers always
        /// receive an array.
        /// </summary>
        ColumnInfo[] ISelectColumnsPageView.GetActiveAvailableColumns() {
            return (ActiveAvailableColumns ?? Enumerable.Empty<ColumnInfo>()).ToArray();
        }
        ColumnInfo[] ISelectColumnsPageView.GetActiveSelectedColumns() {
            return (ActiveSelectedColumns ?? Enumerable.Empty<ColumnInfo>()).ToArray();
        }
        protected void OnActiveColumnsChanged() {
            activeColumnsChanged.Raise(this);
        }
        /// <summary>
        /// The wait indicator request is ignored by this page.
        /// </summary>
        void ISelectColumnsPageView.ShowWaitIndicator(bool show) { }
    }
    [POCOViewModel]
    public class MultiQuerySelectFieldsPage : DevExpress.Xpf.DataAccess.DataSourceWizard.WizardPageBase, IMultiQuerySelectFieldsPageView, IReportWizardPage {
        public virtual IEnumerable<ColumnInfo> AvailableColumns { get; protected set; }
        public virtual IEnumerable<TableInfo> AvailableTables { get; protected set; }
        public override string Description {
            get { return ReportDesignerStringId.ReportWizard_MultiQuerySelectFieldsPage.GetString(); }
        }
        public virtual IEnumerable<string> SelectedColumns { get; set; }
        public virtual string SelectedTable { get; set; }
        /// <summary>
        /// This event is raised from OnSelectedTableChanged, which the POCO naming convention calls
        /// whenever SelectedTable changes.
        /// </summary>
        event System.EventHandler activeTableChanged;
        event EventHandler IMultiQuerySelectFieldsPageView.ActiveTableChanged {
            add { activeTableChanged += value; }
            remove { activeTableChanged -= value; }
        }
        void IMultiQuerySelectFieldsPageView.FillColumns(ColumnInfo[] columns) {
            AvailableColumns = columns;
        }
        /// <summary>
        /// Selecting the first table's name here also triggers OnSelectedTableChanged. Filling the
        /// tables therefore raises ActiveTableChanged as a side effect.
        /// </summary>
        void IMultiQuerySelectFieldsPageView.FillTables(TableInfo[] tables) {
            AvailableTables = tables;
            SelectedTable = tables.FirstOrDefault().With(x => x.Name);
        }
        /// <summary>
        /// The current selection is returned as a new array, so later edits to the returned array
        /// do not touch SelectedColumns.
        /// </summary>
        string[] IMultiQuerySelectFieldsPageView.GetSelectedColumns() {
            return SelectedColumns.ToArray();
        }
        /// <summary>
        /// Only names that exist in AvailableColumns are kept, and they follow the available order.
        /// For example, with available A, B, C and input [C, X, A], the result is [A, C].
        /// FillColumns must run first so AvailableColumns is set.
        /// </summary>
        void IMultiQuerySelectFieldsPageView.SetSelectedColumns(string[] columns) {
            SelectedColumns = AvailableColumns
                .Where(x => columns.Contains(x.Name))
                .Select(x => x.Name)
                .ToArray();
        }
        protected void OnSelectedTableChanged() {
            activeTableChanged.Raise(this);
        }
    }
    /// <summary>
    /// The page keeps the product and size lists, plus the current selection of each, for the label
    /// wizard step.
    /// </summary>
    [POCOViewModel]
    public class SelectLabelTypePage : DevExpress.Xpf.DataAccess.DataSourceWizard.WizardPageBase, ISelectLabelTypePageView, IReportWizardPage {
        public virtual IEnumerable<LabelProduct> AvailableProducts { get; protected set; }
        public virtual IEnumerable<LabelDetails> AvailableLabelDetails { get; protected set; }
        public override string Description {
            get { return ReportDesignerStringId.ReportWizard_SelectLabelType.GetString(); }
        }
        /// <summary>
        /// The paper kind data is only stored here for binding, with no logic attached.
        /// </summary>
        public virtual PaperKindData CurrentPaperKindData { get; set; }
        public virtual LabelDetails SelectedDetails { get; set; }
        public virtual LabelProduct SelectedProduct { get; set; }
        event System.EventHandler selectedLabelProductChanged;
        event System.EventHandler selectedLabelProductDetailsChanged;
        event System.EventHandler ISelectLabelTypePageView.SelectedLabelProductChanged {
            add { selectedLabelProductChanged += value; }
            remove { selectedLabelProductChanged -= value; }
        }
        event System.EventHandler ISelectLabelTypePageView.SelectedLabelProductDetailsChanged {
            add { selectedLabelProductDetailsChanged += value; }
            remove { selectedLabelProductDetailsChanged -= value; }
        }
        /// <summary>
        /// Replacing the details list does not reset SelectedDetails; only a later selection change
        /// applies the default rule below.
        /// </summary>
        void ISelectLabelTypePageView.FillLabelDetails(IEnumerable<LabelDetails> details) {
            AvailableLabelDetails = details;
        }
        void ISelectLabelTypePageView.FillLabelProducts(IEnumerable<LabelProduct> products) {
            AvailableProducts = products;
        }
        /// <summary>
        /// The page does nothing when asked to refresh label information.
        /// </summary>
        void ISelectLabelTypePageView.UpdateLabelInformation() { }
        /// <summary>
        /// A null selection is replaced by the first available item, and that assignment re-enters
        /// this method with a non-null value. For example, clearing the selection while items [X,
        /// Y] exist sets X, and the event is then raised once, for X. If the list is empty, the
        /// event is raised with a null selection.
        /// </summary>
        protected void OnSelectedDetailsChanged() {
            if(SelectedDetails == null && AvailableLabelDetails.Any()) {
                SelectedDetails = AvailableLabelDetails.First();
            } else {
                selectedLabelProductDetailsChanged.Raise(this);
            }
        }
        /// <summary>
        /// This follows the same rule as the details handler: a null product becomes the first
        /// available product, so the event fires once, for that product. With no products, it fires
        /// with null.
        /// </summary>
        protected void OnSelectedProductChanged() {
            if(SelectedProduct == null && AvailableProducts.Any()) {
                SelectedProduct = AvailableProducts.First();
            } else {
                selectedLabelProductChanged.Raise(this);
            }
        }
    }
    /// <summary>
    /// The page only holds the report title as a bindable, change-notifying string.
    /// </summary>
    [POCOViewModel]
    public class SetReportTitlePage : DevExpress.Xpf.DataAccess.DataSourceWizard.WizardPageBase, ISetReportTitlePageView, IReportWizardPage {
        public override string Description {
            get { return ReportDesignerStringId.ReportWizard_SetReportTitle.GetString(); }
        }
        public virtual string Title { get; set; }
    }
}
