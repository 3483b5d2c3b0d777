/*
 * Clears references to a component that is being removed from a report, so that neither data
 * containers nor control bindings keep pointing at it. Data containers whose source is the removed
 * component lose their DataSource, DataMember and DataAdapter first. Then each non-band control
 * either drops its bindings to a removed Parameter or has the DataSource of its bindings to the
 * component set to null. Every change goes through the given transaction with redo and undo steps,
 * so the removal can be undone.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using DevExpress.Data;
using DevExpress.Data.Native;
using DevExpress.Diagram.Core.Native;
using DevExpress.Mvvm.Native;
using DevExpress.Utils;
using DevExpress.Xpf.Reports.UserDesigner.Helpers;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;
using DevExpress.XtraReports.Native;
using DevExpress.XtraReports.Parameters;
using DevExpress.XtraReports.Serialization;
using DevExpress.XtraReports.UI;

namespace DevExpress.Xpf.Reports.UserDesigner.Native {
    public static class DataBindingsValidator {
        /// <summary>
        /// A null transaction is rejected by Guard. A null removed component means there is nothing
        /// to check, so the method returns without changes. Data sources are handled before control
        /// bindings.
        /// </summary>
        public static void ValidateDataBindings(this XtraReportDiagramItem reportItem, ITransaction transaction, IComponent removedComponent) {
            Guard.ArgumentNotNull(transaction, "transaction");
            if(removedComponent == null)
                return;
            ValidateDataSources(reportItem, transaction, removedComponent);
            ValidateControlBindings(reportItem, transaction, removedComponent);
        }
        static void ValidateDataSources(this XtraReportDiagramItem reportItem, ITransaction transaction, IComponent removedComponent) {
            EnumerateDataContainers(reportItem.XRObject).ForEach(dataContainerBase => {
                // The list-source check does not depend on the container, so a component that is
                // not a list source leaves every container untouched.
                if(!removedComponent.IsListSource())
                    return;
                var dataSource = dataContainerBase.DataSource;
                // A container matches when its source is the removed component itself, or when
                // converting that source to a DataSet yields the removed component.
                if(Equals(dataSource, removedComponent) || Equals(DataSourceHelper.ConvertToDataSet(dataSource), removedComponent))
                    ClearDataSource(reportItem, transaction, dataContainerBase, removedComponent);
            });
        }
        static void ClearDataSource(XtraReportDiagramItem reportItem, ITransaction transaction, IDataContainerBase dataContainerBase, IComponent removedComponent) {
            // DataAdapter exists only on IDataContainer, so it is cleared only when the container
            // implements that interface.
            reportItem.MakeChanges(transaction, changes => {
                changes.SetPropertyUnsafe(dataContainerBase, x => x.DataMember, "");
                changes.SetPropertyUnsafe(dataContainerBase, x => x.DataSource, null);
                (dataContainerBase as IDataContainer).Do(dataContainer => changes.SetPropertyUnsafe(dataContainer, x => x.DataAdapter, null));
            });
        }
        static void ValidateControlBindings(this XtraReportDiagramItem reportItem, ITransaction transaction, IComponent removedComponent) {
            var enumerator = new NestedComponentEnumerator(reportItem.XRObject.Bands);
            while(enumerator.MoveNext()) {
                if(enumerator.Current is Band)
                    continue;
                // A removed Parameter is matched against binding parameters; any other component
                // is matched against binding data sources.
                if(removedComponent is Parameter)
                    enumerator.Current.ClearParameterBindings(reportItem, transaction, (Parameter)removedComponent);
                else
                    enumerator.Current.ClearDataBindings(reportItem, transaction, removedComponent);
            }
        }
        static void ClearDataBindings(this XRControl control, XtraReportDiagramItem reportItem, ITransaction transaction, IComponent removedComponent) {
            var controlItem = reportItem.Factory.GetModel(control);
            var removedComponentItem = reportItem.Factory.GetModel(removedComponent);
            // This check runs first so that no transaction step is recorded for a control that has
            // no binding to the removed component.
            if(control.GetInvalidDataBindings(removedComponent).Any())
                transaction.Execute(new { ControlFinder = new DiagramItemFinder(controlItem), RemovedComponentFinder = new DiagramItemFinder(removedComponentItem) }, redo => {
                    var xrControl = ((XRControlDiagramItem)redo.ControlFinder.FindItem()).XRObject;
                    var xrComponent = ((XRComponentDiagramItem)redo.RemovedComponentFinder.FindItem()).XRObject;
                    // Invalid bindings are found again on each redo. Their property names are kept
                    // so that undo can look the same bindings up again by key.
                    var invalidDataBindings = xrControl.GetInvalidDataBindings(xrComponent);
                    invalidDataBindings.ForEach(x => x.DataSource = null);
                    return new {
                        redo.ControlFinder,
                        RestoredComponentFinder = redo.RemovedComponentFinder,
                        BindingIndices = invalidDataBindings.Select(x => x.PropertyName).ToArray()
                    };
                }, undo => {
                    var xrControl = ((XRControlDiagramItem)undo.ControlFinder.FindItem()).XRObject;
                    var restoredComponent = ((XRDiagramItem)undo.RestoredComponentFinder.FindItem()).XRObject;
                    // For example, if Text and Tag were bound to the removed component, undo sets
                    // DataBindings["Text"] and DataBindings["Tag"] back to the restored component.
                    undo.BindingIndices.ForEach(property => xrControl.DataBindings[property].DataSource = restoredComponent);
                    return new { undo.ControlFinder, RemovedComponentFinder = undo.RestoredComponentFinder };
                });
        }
        static void ClearParameterBindings(this XRControl control, XtraReportDiagramItem reportItem, ITransaction transaction, Parameter removedParameter) {
            // Each matching binding gets its own transaction step. The list is a snapshot array,
            // so removing bindings from DataBindings inside a step does not disturb this loop.
            control.GetInvalidParameterBindings(removedParameter).ForEach(x => {
                var controlItem = reportItem.Factory.GetModel(control);
                transaction.Execute(new { ControlFinder = new DiagramItemFinder(controlItem), XRBindingFinder = new FakeFinder<XRBinding>(x) }, redo => {
                    var xrControl = ((XRControlDiagramItem)redo.ControlFinder.FindItem()).XRObject;
                    var xrBinding = redo.XRBindingFinder.FindItem();
                    xrControl.DataBindings.Remove(xrBinding);
                    // The parameter's diagram item is resolved from the removed binding, and undo
                    // finds the parameter again through it.
                    var parameterItem = reportItem.Factory.GetModel(xrBinding.Parameter);
                    return new {
                        redo.ControlFinder,
                        XRBindingProperty = xrBinding.PropertyName,
                        xrBinding.FormatString,
                        ParameterFinder = new DiagramItemFinder(parameterItem)
                    };
                }, undo => {
                    var xrControl = ((XRControlDiagramItem)undo.ControlFinder.FindItem()).XRObject;
                    var parameter = ((ParameterDiagramItem)undo.ParameterFinder.FindItem()).XRObject;
                    // Undo builds a new binding from the parameter, property name and format
                    // string rather than reinserting the removed instance. The next redo then
                    // targets this new instance through its FakeFinder.
                    var newBinding = new XRBinding(parameter, undo.XRBindingProperty, undo.FormatString);
                    xrControl.DataBindings.Add(newBinding);
                    return new { undo.ControlFinder, XRBindingFinder = new FakeFinder<XRBinding>(newBinding) };
                });
            });
        }

        static bool ContainsInvalidBindings(this XRControl control, IComponent removedComponent) {
            return control.GetInvalidDataBindings(removedComponent).Any() || control.GetInvalidParameterBindings(removedComponent).Any();
        }
        /// <summary>
        /// Matching is by reference. ToArray materializes the result, so callers can change
        /// DataBindings while they iterate it.
        /// </summary>
        static IEnumerable<XRBinding> GetInvalidDataBindings(this XRControl control, IComponent removedComponent) {
            return control.DataBindings.Where(x => ReferenceEquals(x.DataSource, removedComponent)).ToArray();
        }
        static IEnumerable<XRBinding> GetInvalidParameterBindings(this XRControl control, IComponent removedComponent) {
            return control.DataBindings.Where(x => ReferenceEquals(x.Parameter, removedComponent)).ToArray();
        }
        static IEnumerable<IDataContainerBase> EnumerateDataContainers(XtraReport rootReport) {
            return new DataContainerEnumerator().EnumerateDataContainers(rootReport);
        }
    }
}
