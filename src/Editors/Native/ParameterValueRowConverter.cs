/*
 * The parameter Value row hosts the value editor of the parameter dialog (ParameterValueEditorConverter), which
 * picks an editor by Type and MultiValue and edits DefaultValue of its data context: this gives the row that
 * context, over the row's value and the selected parameter. What the editor writes goes to the row, whose property
 * converts it to the parameter's type (ParameterValuePropertyConverter). A static list's value row, in the look-up values
 * editor, gets the same context for one value of the owning parameter's type, and converts with SetLookUpValueAction.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Markup;
using DevExpress.Diagram.Core;
using DevExpress.Diagram.Core.Native;
using DevExpress.Xpf.PropertyGrid;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;
using DevExpress.XtraReports.Parameters;

namespace DevExpress.Xpf.Reports.UserDesigner.Editors.Native {
    public class ParameterValueRowConverter : IValueConverter {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture) {
            var row = value as RowData;
            var model = row == null ? null : row.Root.Value as IMultiModel;
            // A static list's value (an item of the look-up values editor) is one value of the type of the parameter that owns the list.
            var lookUpValue = model == null ? null : model.PropertiesProvider as PropertiesProvider<IDiagramItem, LookUpValue>;
            var reportParameter = lookUpValue != null ? ((ParameterDiagramItem)lookUpValue.MainComponent).XRObject : model == null ? null : model.GetUnderlyingXRObject<Parameter>();
            return reportParameter == null ? null : new ParameterValueRow(row, reportParameter.Type, lookUpValue == null && reportParameter.MultiValue);
        }
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) {
            throw new NotSupportedException();
        }
    }
    public class ParameterValueRowConverterExtension : MarkupExtension {
        public override object ProvideValue(IServiceProvider serviceProvider) {
            return new ParameterValueRowConverter();
        }
    }
    public class ParameterValueRow {
        readonly RowData row;
        public ParameterValueRow(RowData row, Type type, bool multiValue) {
            this.row = row;
            Type = type;
            MultiValue = multiValue;
        }
        public Type Type { get; set; }
        public bool MultiValue { get; set; }
        public object DefaultValue {
            get { return row.Value; }
            set { row.Value = value; }
        }
    }
}
