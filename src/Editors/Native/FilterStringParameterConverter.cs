/*
 * Supplies what a filter editor needs for a lookup parameter. The multi-value converter turns a
 * data source and a data member binding into a new Parameter whose dynamic lookup settings point
 * at that source, and its markup extension lets XAML create the converter inline. The wizard
 * extension class passes a newly created data source to the report's regular data source handling
 * and then reports it to a callback. The lookup settings view model uses that callback to fill its
 * DataSource.
 */
using System;
using System.Drawing.Design;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using System.Windows.Markup;
using static DevExpress.Xpf.Reports.UserDesigner.Native.ReportExtensions.DesignSite;
using DevExpress.Mvvm.Native;
using DevExpress.Xpf.DataAccess.Native;
using DevExpress.Xpf.Reports.UserDesigner.Editors;
using DevExpress.Xpf.Reports.UserDesigner.Native;
using DevExpress.Xpf.Reports.UserDesigner.Native.ReportExtensions;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;
using DevExpress.XtraReports;
using DevExpress.XtraReports.Parameters;

namespace DevExpress.Xpf.Reports.UserDesigner.Editors.Native {
    public class FilterStringParameterConverter : IMultiValueConverter {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture) {
            // Until every binding has resolved, the result is null rather than a parameter with
            // missing settings.
            if(values.Any(x => x == DependencyProperty.UnsetValue))
                return null;
            var dataSource = values[0];
            // Expects the data source first and the data member binding second; a null binding
            // leaves DataMember null through With.
            var dataMember = (BindingData)values[1];
            var lookUpSettings = new DynamicListLookUpSettings {
                DataSource = dataSource,
                DataMember = dataMember.With(x => x.Member)
            };
            return new Parameter { LookUpSettings = lookUpSettings };
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture) {
            throw new NotSupportedException();
        }
    }

    /// <summary>
    /// Each use in XAML creates a separate converter instance.
    /// </summary>
    public class FilterStringParameterConverterExtension : MarkupExtension {
        public override object ProvideValue(IServiceProvider serviceProvider) {
            return new FilterStringParameterConverter();
        }
    }

    class ParameterEditorDataSourceWizardExtensions : IDataSourceWizardExtensions {
        readonly Action<object> dataSourceAddedCallback;
        readonly WrappedDataSourceWizardExtensions originalDataSourceExtensions;

        public ParameterEditorDataSourceWizardExtensions(XtraReportDiagramItem rootDiagramItem, Action<object> dataSourceAddedCallback) {
            this.dataSourceAddedCallback = dataSourceAddedCallback;
            originalDataSourceExtensions = new WrappedDataSourceWizardExtensions(rootDiagramItem);
        }

        void IDataSourceWizardExtensions.AddNewDataSource(object dataSource) {
            // The report registers the data source first, and only then does the callback expose
            // it to the editor.
            originalDataSourceExtensions.AddNewDataSource(dataSource);
            dataSourceAddedCallback(dataSource);
        }

        class WrappedDataSourceWizardExtensions : DataSourceWizardExtensionsBase {
            public WrappedDataSourceWizardExtensions(XtraReportDiagramItem rootDiagramItem) : base(rootDiagramItem) { }
            /// <summary>
            /// A plain object has neither a DataSource nor a DataMember property and is not a
            /// multi-model. The base class therefore adds the data source to the report but skips
            /// every binding step.
            /// </summary>
            protected override object SelectedObject => new object();
        }
    }
}
