/*
 * Holds the editing state for a parameter's lookup settings. That state is a bound data source
 * with its data, value and display members and filter string, plus an editable list of static
 * lookup values. Instances come from Create, so the POCO view model source adds change
 * notification to the virtual properties and exposes the public methods as commands. When the
 * wizard helper adds a data source, a callback writes it back into DataSource.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using DevExpress.Mvvm;
using DevExpress.Mvvm.DataAnnotations;
using DevExpress.Mvvm.Native;
using DevExpress.Mvvm.POCO;
using DevExpress.Utils;
using DevExpress.Xpf.DataAccess;
using DevExpress.Xpf.DataAccess.Native;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Editors.Settings;
using DevExpress.Xpf.Reports.UserDesigner.Editors.Native;
using DevExpress.Xpf.Reports.UserDesigner.Native;
using DevExpress.Xpf.Reports.UserDesigner.Native.ReportExtensions;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;
using DevExpress.XtraReports;
using DevExpress.XtraReports.Parameters;

namespace DevExpress.Xpf.Reports.UserDesigner.Editors {
    [POCOViewModel]
    public class LookUpSettingsViewModel {
        /// <summary>
        /// Use this instead of the protected constructor; only the generated subclass supplies
        /// notifications and commands, and CanRemoveLookUpValue acts as the guard for
        /// RemoveLookUpValue.
        /// </summary>
        public static LookUpSettingsViewModel Create(ParameterEditorViewModel parameterViewModel) {
            return ViewModelSource.Create(() => new LookUpSettingsViewModel(parameterViewModel));
        }

        protected LookUpSettingsViewModel(ParameterEditorViewModel parameterViewModel) {
            this.parameterViewModel = parameterViewModel;
            lookUpValues = new ObservableCollection<LookUpValue>();
            // The callback assigns through the DataSource property rather than a field, so a
            // source added by the wizard also raises change notification.
            dataSourceWizardExtensions = new ParameterEditorDataSourceWizardExtensions(parameterViewModel.RootDiagramItem,
                dataSource => DataSource = dataSource);
        }
        
        public virtual object DataSource { get; set; }
        public virtual BindingData DataMember { get; set; }
        public virtual BindingData ValueMember { get; set; }
        public virtual BindingData DisplayMember { get; set; }
        public virtual string FilterString { get; set; }

        public virtual LookUpValue SelectedLookUpValue { get; set; }

        public ObservableCollection<LookUpValue> LookUpValues => lookUpValues;
        public IDataSourceWizardExtensions DataSourceWizardExtensions => dataSourceWizardExtensions;
        
        /// <summary>
        /// The parameter's type is read at each call, so values added after a type change start
        /// from the new type's default.
        /// </summary>
        public void AddLookUpValue() {
            LookUpValues.Add(new LookUpValue {
                Value = ParameterHelper.GetDefaultValue(parameterViewModel.Type)
            });
        }
        /// <summary>
        /// Does nothing when no value is selected.
        /// </summary>
        public void RemoveLookUpValue() {
            SelectedLookUpValue.Do(x => LookUpValues.Remove(SelectedLookUpValue));
        }
        public bool CanRemoveLookUpValue() { return SelectedLookUpValue != null; }

        private readonly ParameterEditorViewModel parameterViewModel;
        private readonly ObservableCollection<LookUpValue> lookUpValues;
        private readonly IDataSourceWizardExtensions dataSourceWizardExtensions;
    }
}
