/*
 * Implements IParameterService over a report diagram item, so data-access wizards can create and
 * add report parameters. The service keeps its own observable copy of the report's parameters.
 * Adding to that copy raises CollectionChanged, and the handler turns each new Parameter into a
 * diagram model through the factory. That model is then added to the report's components.
 * Subclasses change how that model is added by overriding AddParameterCore.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using DevExpress.Data;
using DevExpress.DataAccess.Wizard.Services;
using DevExpress.Utils;
using DevExpress.Xpf.Reports.UserDesigner.Native.ReportExtensions;
using DevExpress.Xpf.Reports.UserDesigner.Localization;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;
using DevExpress.Xpf.Reports.UserDesigner.Native;
using DevExpress.Diagram.Core;
using DevExpress.Diagram.Core.Native;

namespace DevExpress.Xpf.Reports.UserDesigner.Native.ReportExtension {
	public class ReportDesignerParameterService : ImmutableObject, IParameterService {
		readonly System.Collections.ObjectModel.ObservableCollection<IParameter> reportParameters;
		readonly IReportDesignerHost designHost;
		readonly XRControlModelFactory modelFactory;
		readonly ICollection<XRComponentDiagramItemBase> reportComponents;
		public ReportDesignerParameterService(XtraReportDiagramItem reportModel)
			: this(reportModel.XRObject.Parameters, reportModel.DesignerHost, reportModel.Factory, reportModel.Components) { }
		public ReportDesignerParameterService(IEnumerable<IParameter> reportParameters, IReportDesignerHost designHost, XRControlModelFactory modelFactory, ICollection<XRComponentDiagramItemBase> reportComponents) {
			// Each dependency must be non-null; the Guard calls check them before anything is
			// stored.
			Guard.ArgumentNotNull(reportParameters, "reportParameters");
			Guard.ArgumentNotNull(designHost, "designHost");
			Guard.ArgumentNotNull(modelFactory, "modelFactory");
			Guard.ArgumentNotNull(reportComponents, "reportComponents");
			// A new collection is built from the given parameters, so adding here does not modify
			// the source sequence. Subscribing after the copy means the initial items raise no
			// event.
			this.reportParameters = new System.Collections.ObjectModel.ObservableCollection<IParameter>(reportParameters);
			this.reportParameters.CollectionChanged += OnReportParametersCollectionChanged;
			this.designHost = designHost;
			this.modelFactory = modelFactory;
			this.reportComponents = reportComponents;
		}
		bool IParameterService.CanCreateParameters {
			get { return true; }
		}
		string IParameterService.AddParameterString {
			get { return ReportDesignerStringId.NewReportParameter.GetString(); }
		}
		/// <summary>
		/// Only builds the parameter, with a unique name from the design host; it is not added
		/// until AddParameter is called.
		/// </summary>
		IParameter IParameterService.CreateParameter(Type type) {
			var parameter = new DevExpress.XtraReports.Parameters.Parameter() { Type = type };
			parameter.Name = designHost.CreateValidName(parameter);
			return parameter;
		}
		string IParameterService.CreateParameterString {
			get { return "Report ParameterService"; }
		}
		IEnumerable<IParameter> IParameterService.Parameters {
			get { return reportParameters; }
		}
		void IParameterService.AddParameter(IParameter parameter) {
			// Triggers OnReportParametersCollectionChanged, which creates and registers the
			// diagram model for the parameter.
			reportParameters.Add(parameter);
		}
		void OnReportParametersCollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e) {
			// Only additions are handled; any other change to the collection, such as a remove or
			// reset, throws InvalidOperationException.
			if(e.Action != System.Collections.Specialized.NotifyCollectionChangedAction.Add) throw new InvalidOperationException();
			// New items that are IParameter but not report Parameter instances are filtered out
			// here and get no model.
			foreach(var parameter in e.NewItems.OfType<DevExpress.XtraReports.Parameters.Parameter>()) {
				AddParameterCore(parameter);
			}
		}
		internal virtual void AddParameterCore(DevExpress.XtraReports.Parameters.Parameter parameter) {
			// The parameter is marked as new in the factory before its model is requested, then
			// the model joins the report's component collection.
			modelFactory.MarkAsNew(parameter);
			var model = (XRComponentDiagramItemBase)modelFactory.GetModel(parameter);
			reportComponents.Add(model);
		}
	}
}
