/*
 * Edits the parameter bindings of a subreport in the report designer. Whenever the report model or
 * the edit value changes, it finds the XRSubreport behind the edited collection and loads the
 * report named by its ReportSourceUrl through the designer's storage. That loaded report belongs
 * to this editor, which disposes it when reloading or unloading. The Sync command compares the
 * loaded report's parameters with the existing bindings, removes bindings the helper reports as
 * odd, and adds the ones it reports as missed.
 */
using System.Windows;
using System.Windows.Input;
using DevExpress.Diagram.Core;
using DevExpress.Diagram.Core.Native;
using DevExpress.Mvvm;
using DevExpress.Mvvm.Native;
using DevExpress.Mvvm.UI.Native;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;
using DevExpress.XtraReports.Native;
using DevExpress.XtraReports.UI;

namespace DevExpress.Xpf.Reports.UserDesigner.Editors {
	public class ParameterBindingCollectionUITypeEditor : ReportDesignerSingleSelectionCollectionEditor {
		ReportDesigner reportDesigner;
		XRSubreport subreport;
		XtraReport reportSource;

		static ParameterBindingCollectionUITypeEditor() {
			DependencyPropertyRegistrator<ParameterBindingCollectionUITypeEditor>.New()
				.OverrideDefaultStyleKey();
		}
		public ParameterBindingCollectionUITypeEditor() {
			syncCommand = DelegateCommandFactory.Create(Sync, CanSync);
			Unloaded += (s, e) => {
				if(reportSource != null) {
					reportSource.Dispose();
					reportSource = null;
				}
			};
		}

		readonly ICommand syncCommand;

		public ICommand SyncCommand { get { return syncCommand; } }

		public override object CreateItem() {
			return new ParameterBinding();
		}
		protected override void OnEditValueChanged() {
			base.OnEditValueChanged();
			if(EditValue == null) return;
			InitializeSubreportData();
		}
		protected override void OnReportModelChanged(DependencyPropertyChangedEventArgs e) {
			base.OnReportModelChanged(e);
			reportDesigner = ReportDesigner.GetDesigner(ReportModel);
			InitializeSubreportData();
		}
		/// <summary>
		/// All three values must be set before anything loads. A subreport without a URL leaves
		/// reportSource null, which turns the Sync command off.
		/// </summary>
		void InitializeSubreportData() {
			if(ReportModel != null && reportDesigner != null && EditValue != null) {
				if(reportSource != null) {
					reportSource.Dispose();
					reportSource = null;
				}
				subreport = GetSubreport();
				if(!string.IsNullOrEmpty(subreport.ReportSourceUrl)) {
					reportSource = reportDesigner.ReportStorage.LoadOrFail(subreport.ReportSourceUrl, reportDesigner.ReportSerializer);
				}
			}
		}
		bool CanSync() {
			if(reportSource == null)
				return false;
			var helper = new ParameterBindingHelper(reportSource.Parameters, subreport.ParameterBindings);
			// Sync is offered only when there is at least one odd or missed binding to fix.
			return helper.GetOddBindings().Length > 0 || helper.GetMissedBindings().Length > 0;
		}
		void Sync() {
			if(reportSource == null)
				return;
			var helper = new ParameterBindingHelper(reportSource.Parameters, subreport.ParameterBindings);
			var selectedItems = controller.GetCollectionEditorItems();
			foreach(var odd in helper.GetOddBindings()) {
				foreach(var item in selectedItems) {
					// RemoveItem acts on SelectedItem, so the matching editor item is selected
					// first, and the loop breaks after the first match for each odd binding.
					if(odd == SelectionModelHelper<IDiagramItem, XtraReports.UI.ParameterBinding>.GetUnderlyingItem(item)) {
						SelectedItem = item;
						RemoveItem();
						break;
					}
				}
			}
			foreach(var missed in helper.GetMissedBindings()) {
				// Each missed binding object goes straight to AddItem in place of a new one from
				// CreateItem.
				AddItem(missed);
			}
		}
		XRSubreport GetSubreport() {
			// These casts expect the edit value to come from a subreport diagram item and throw
			// InvalidCastException for any other owner.
			PropertiesProvider<IDiagramItem, ParameterBindingCollection> provider = (PropertiesProvider<IDiagramItem, ParameterBindingCollection>)EditValue.PropertiesProvider;
			XRSubreportDiagramItem xrSubreportDiagramItem = (XRSubreportDiagramItem)provider.MainComponent;
			return xrSubreportDiagramItem.XRObject;
		}
	}
}
