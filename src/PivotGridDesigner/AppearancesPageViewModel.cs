/*
 * Backs a designer page that lists nine pivot-grid appearance objects and lets the user select
 * them, reset the selected ones to defaults, select all with Ctrl+A, and load or save the whole
 * appearance set as XML. Each appearance is wrapped as a selection model, reached through the
 * diagram's selection model of the pivot grid item. Editors bind to SelectedItemsArray. It is
 * recomputed from SelectedItems and re-announced whenever the list changes, and also after Load
 * and ResetToDefault, because those change the underlying objects without replacing the list. File
 * dialogs come from caller-supplied delegates that hand a dialog service to an action.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using DevExpress.Mvvm;
using DevExpress.Mvvm.DataAnnotations;
using DevExpress.Mvvm.Native;
using DevExpress.Mvvm.POCO;
using DevExpress.Xpf.Reports.UserDesigner.Editors;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram.Serializable;
using System.Windows.Input;
using DevExpress.Xpf.Printing.Native;
using DevExpress.Diagram.Core;
namespace DevExpress.Xpf.Reports.UserDesigner.PivotGridDesigner {
    /// <summary>
    /// The POCO attribute lets ViewModelSource generate a subclass in which the virtual
    /// SelectedItems raises change notification and calls OnSelectedItemsChanged by naming
    /// convention.
    /// </summary>
    [POCOViewModel]
    public class AppearancesPageViewModel : PageViewModelBase {
        readonly Action<Action<IOpenFileDialogService>> doWithOpenFileDialogService;
        readonly Action<Action<ISaveFileDialogService>> doWithSaveFileDialogService;
        readonly KeyValuePair<string, SelectionModel<XtraReports.UI.XRAppearanceObject>>[] appearances;
        /// <summary>
        /// Use this factory rather than the protected constructor. Only the generated POCO subclass
        /// gives SelectedItems its change notification.
        /// </summary>
        public static AppearancesPageViewModel Create(GroupViewModel group, XRPivotGridDiagramItem pivotGridDiagramItem, Action<Action<IOpenFileDialogService>> doWithOpenFileDialogService, Action<Action<ISaveFileDialogService>> doWithSaveFileDialogService) {
            return ViewModelSource.Create(() => new AppearancesPageViewModel(group, pivotGridDiagramItem, doWithOpenFileDialogService, doWithSaveFileDialogService));
        }
        /// <summary>
        /// Each caller-supplied delegate receives an action and must invoke it with a dialog
        /// service. Building the appearances calls GetPivotGridSelectionModel once per entry, which
        /// selects the pivot grid item on the diagram, so constructing this page changes the
        /// diagram's selection.
        /// </summary>
        protected AppearancesPageViewModel(GroupViewModel group, XRPivotGridDiagramItem pivotGridDiagramItem, Action<Action<IOpenFileDialogService>> doWithOpenFileDialogService, Action<Action<ISaveFileDialogService>> doWithSaveFileDialogService) 
            : base(pivotGridDiagramItem, group, "Appearances") {
                this.doWithOpenFileDialogService = doWithOpenFileDialogService;
                this.doWithSaveFileDialogService = doWithSaveFileDialogService;
                // The array order is the order in which appearances are listed. Each key is the
                // property name taken from the lambda, so x => x.Cell gives "Cell".
                appearances = new[] {
                    CreateAppearance(x => x.Cell),
                    CreateAppearance(x => x.CustomTotalCell),
                        CreateAppearance(x => x.FieldHeader),
                        CreateAppearance(x => x.FieldValue),
                        CreateAppearance(x => x.FieldValueGrandTotal),
                        CreateAppearance(x => x.FieldValueTotal),
                        CreateAppearance(x => x.GrandTotalCell),
                        CreateAppearance(x => x.Lines),
                        CreateAppearance(x => x.TotalCell)
                    };
            }
        public override string Description {
            get { return "Select one or more of the Appearance objects to customize the printing appearances of the corresponding visual elements."; }
        }
        public virtual List<object> SelectedItems { get; set; }
        /// <summary>
        /// Called by the generated setter after SelectedItems is replaced. SelectedItemsArray is
        /// computed, so it must be announced separately.
        /// </summary>
        protected void OnSelectedItemsChanged() {
            this.RaisePropertyChanged(x => x.SelectedItemsArray);
        }
        /// <summary>
        /// Yields null when SelectedItems is null, otherwise a new array copy on every read.
        /// </summary>
        public object[] SelectedItemsArray {
            get { return SelectedItems.With(x => x.ToArray()); }
        }
        public KeyValuePair<string, SelectionModel<XtraReports.UI.XRAppearanceObject>>[] Appearances {
            get { return appearances; }
        }
        /// <summary>
        /// If the dialog is cancelled, nothing changes. On confirmation, every appearance of the
        /// pivot grid is restored from the file, not only the selected ones, and bound editors are
        /// told to reread the values.
        /// </summary>
        public void Load() {
            doWithOpenFileDialogService(dialog => {
                dialog.Filter = "XML files (*.xml)|*.xml|All files|*.*";
                if(dialog.ShowDialog()) {
                    GetXRPivotGrid().Appearance.RestoreLayoutFromXml(dialog.GetFullFileName());
                    this.RaisePropertyChanged(x => x.SelectedItemsArray);
                }
            });
        }
        /// <summary>
        /// Writes all appearances of the pivot grid to the chosen file regardless of selection. If
        /// the dialog is cancelled, nothing is written.
        /// </summary>
        public void Save() {
            doWithSaveFileDialogService(dialog => {
                dialog.Filter = "XML files (*.xml)|*.xml|All files|*.*";
                if(dialog.ShowDialog(null, null))
                    GetXRPivotGrid().Appearance.SaveLayoutToXml(dialog.GetFullFileName());
            });
        }
        /// <summary>
        /// Assigns a new list instead of filling the existing one, so the generated setter fires
        /// and SelectedItemsArray is re-announced. Items follow the Appearances order.
        /// </summary>
        public void SelectAll() {
            SelectedItems = new List<object>(Appearances.Select(x => x.Value));
        }
        /// <summary>
        /// Returns silently when nothing was ever selected. Each item is cast to the appearance
        /// selection model, so any other object in SelectedItems would throw InvalidCastException.
        /// The list itself is unchanged, hence the explicit notification.
        /// </summary>
        public void ResetToDefault() {
            if(SelectedItems == null)
                return;
            foreach(var selectionModel in SelectedItems)
                GetXRAppearanceObject((SelectionModel<XtraReports.UI.XRAppearanceObject>)selectionModel).Reset();
            this.RaisePropertyChanged(x => x.SelectedItemsArray);
        }
        /// <summary>
        /// Only the Control bit is tested, so Ctrl+Shift+A also selects all. Keys other than A and
        /// D are ignored, and the event is not marked handled.
        /// </summary>
        public void AppearancesKeyDown(KeyEventArgs e) {
            if((e.KeyboardDevice.Modifiers & ModifierKeys.Control) == 0) return;
            if(e.Key == Key.A)
                SelectAll();
            if(e.Key == Key.D)
                ResetToDefault();
        }
        /// <summary>
        /// Unwraps a selection model to the XRAppearanceObject it stands for, the object whose
        /// Reset is called.
        /// </summary>
        XtraReports.UI.XRAppearanceObject GetXRAppearanceObject(SelectionModel<XtraReports.UI.XRAppearanceObject> selectionModel) {
            return SelectionModelHelper<IDiagramItem, XtraReports.UI.XRAppearanceObject>
                    .GetUnderlyingItem(selectionModel);
        }
        /// <summary>
        /// Works in two steps: first the pivot grid's Appearance property as a selection model,
        /// then the sub-property named by the expression within it. The key is the property name,
        /// so x =&gt; x.FieldHeader yields "FieldHeader".
        /// </summary>
        KeyValuePair<string, SelectionModel<XtraReports.UI.XRAppearanceObject>> CreateAppearance(Expression<Func<XtraReports.UI.PivotGrid.XRPivotGridAppearances, XtraReports.UI.XRAppearanceObject>> expression) {
            var appearance = (SelectionModel<XtraReports.UI.PivotGrid.XRPivotGridAppearances>)GetPivotGridSelectionModel()
                .GetPropertyValueCore<XtraReports.UI.XRPivotGrid, XtraReports.UI.PivotGrid.XRPivotGridAppearances>(x => x.Appearance);
            var selectionModel = (SelectionModel<XtraReports.UI.XRAppearanceObject>)appearance
                .GetPropertyValueCore<XtraReports.UI.PivotGrid.XRPivotGridAppearances, XtraReports.UI.XRAppearanceObject>(expression);
            return new KeyValuePair<string, SelectionModel<XtraReports.UI.XRAppearanceObject>>(ExpressionHelper.GetPropertyName(expression), selectionModel);
        }
    }
}
