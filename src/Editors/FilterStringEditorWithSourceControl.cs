/*
 * Builds the column list that report and parameter filter editors show. Each non-list property of
 * a data container's effective data source becomes a ColumnData wrapper added to PropertyList. A
 * FilterColumnsProvider over that list is then published through the read-only SourceControl
 * property. Subclasses decide when to fill it: changes to ReportModel, and for parameters also to
 * SelectedParameter, call OnSourceChanged, which picks the container and calls SetSourceControl.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using DevExpress.XtraReports.Native.Data;
using DevExpress.Data.Browsing;
using System.ComponentModel;
using DevExpress.Xpf.Reports.UserDesigner.ExtensionsProviding.Default;
using DevExpress.Utils;
using DevExpress.XtraReports.UI;
using DevExpress.Data.Native;
using DevExpress.Xpf.DataAccess.Native.Editors;
using DevExpress.XtraReports.Native;
using DevExpress.Mvvm.UI.Native;
using DevExpress.XtraReports;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;
using ReportExtensionsNative = DevExpress.Xpf.Reports.UserDesigner.Native.ReportExtensions;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Reports.UserDesigner.FieldList;
using System.Windows.Controls;
using DevExpress.Xpf.Reports.UserDesigner.Native.ReportExtensions;
using DataSourceFactoryService = DevExpress.Xpf.DataAccess.DataSourceFactoryService;
using DevExpress.XtraReports.Native.Localization;
using FilterColumn = DevExpress.Xpf.Reports.UserDesigner.Editors.ColumnData;
namespace DevExpress.Xpf.Reports.UserDesigner.Editors
{
    /// <summary>
    /// Presents one property descriptor as a flat, non-aggregate filter field with no parent,
    /// taking name, display name and type straight from the descriptor.
    /// </summary>
    public class ColumnData : IBoundProperty {
        private readonly PropertyDescriptor property;
        public ColumnData(PropertyDescriptor property) {
            this.property = property;
        }
        List<IBoundProperty> IBoundProperty.Children {
            // A column has no children, as HasChildren reports false, so this member is not
            // supported and throws.
            get { throw new NotSupportedException(); }
        }
        string IBoundProperty.DisplayName {
            get { return property.DisplayName; }
        }
        bool IBoundProperty.HasChildren {
            get { return false; }
        }
        bool IBoundProperty.IsAggregate {
            get { return false; }
        }
        bool IBoundProperty.IsList {
            get { return false; }
        }
        string IBoundProperty.Name {
            get { return property.Name; }
        }
        IBoundProperty IBoundProperty.Parent {
            get { return null; }
        }
        Type IBoundProperty.Type {
            get { return property.PropertyType; }
        }
    }

    public abstract class FilterStringEditorWithSourceControl : FilterStringUITypeEditorBase
    {
        public static readonly DependencyProperty ReportModelProperty;

        #region SourceControl
        protected static readonly DependencyPropertyKey SourceControlPropertyKey;
        public static readonly DependencyProperty SourceControlProperty;

        /// <summary>
        /// Registering ReportModel with OnSourceChanged as its change callback means that assigning
        /// the report model triggers the column build.
        /// </summary>
        static FilterStringEditorWithSourceControl() {
            DependencyPropertyRegistrator<FilterStringEditorWithSourceControl>
               .New()
               .RegisterReadOnly(d => d.SourceControl, out SourceControlPropertyKey, out SourceControlProperty, null)
               .Register(d => d.ReportModel, out ReportModelProperty, null, d => d.OnSourceChanged())
               .OverrideDefaultStyleKey();
        }
        #endregion
        public XtraReportDiagramItem ReportModel {
            get { return (XtraReportDiagramItem)GetValue(ReportModelProperty); }
            set { SetValue(ReportModelProperty, value); }
        }
        public object SourceControl {
            get { return GetValue(SourceControlProperty); }
            private set { SetValue(SourceControlPropertyKey, value); }
        }

        protected void SetSourceControl(IDataContainer dataContainer) {
            object dataSource = dataContainer.GetEffectiveDataSource();
            // With no data source, nothing is added and SourceControl keeps its previous value.
            if(dataSource == null)
                return;

            var dataContext = new XRDataContextServiceBase(ReportModel.XRObject).CreateDataContext(new DataContextOptions(true, true));
            // The predicate drops list properties, so collections and detail relations never
            // become filter columns.
            PropertyDescriptor[] properties = new DataContextUtils(dataContext).GetDisplayedProperties(dataSource, BindingHelper.JoinStrings(".", dataContainer.DataMember, string.Empty), x => !BindingHelper.IsList(x));
            foreach(PropertyDescriptor property in properties) {
                PropertyList.Add(new FilterColumn(property));
            }

            // Runs only after every column is in PropertyList; the provider is published
            // afterwards over that same list.
            ValidateAndSet();
            SetValue(SourceControlPropertyKey, new FilterColumnsProvider(PropertyList));
        }
        protected abstract void OnSourceChanged();
    }

    public class ParametersFilterStringEditor : FilterStringEditorWithSourceControl {
        static ParametersFilterStringEditor() {
            DependencyPropertyRegistrator<ParametersFilterStringEditor>
                .New()
                .OverrideMetadata(SelectedParameterProperty, null, d => d.OnSourceChanged())
                .OverrideMetadata(UseCascadeParametersProperty, true);
        }
        protected override void OnSourceChanged() {
            // Called on changes to either SelectedParameter or ReportModel, so it fills the
            // columns once both are set, whichever arrives last, and again for a new parameter
            // (the new-parameter dialog's editor follows its data source and member as they are picked).
            if(SelectedParameter != null && ReportModel != null) {
                // The parameter's lookup settings act as the data container, so columns come from
                // the lookup's data source and member.
                PropertyList.Clear();
                this.SetSourceControl(SelectedParameter.LookUpSettings);
            }
        }
    }

    public class ReportFilterStringEditor : FilterStringEditorWithSourceControl {
        static ReportFilterStringEditor() {
            DependencyPropertyRegistrator<ReportFilterStringEditor>
                .New()
                .OverrideMetadata(ShowOperandTypeIconProperty, true);
        }
        protected override void OnSourceChanged() {
            if (ReportModel == null)
                return;
            // Columns come from whatever item is currently selected in the designer, which need
            // not be the report itself.
            var container = ReportModel.SelectedModel.XRObject as IDataContainer;
            // Throws when the selected item's object is not an IDataContainer, instead of building
            // an empty list.
            Guard.ArgumentNotNull(container, "container");
            this.SetSourceControl(container);
        }
    }
}
