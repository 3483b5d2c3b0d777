/*
 * The parameter Value row hosts the value editor of the parameter dialog (ParameterValueEditorConverter), which
 * picks an editor by Type and MultiValue and edits DefaultValue of its data context: this gives the row that
 * context, over the row's value and the selected parameter. What the editor writes goes to the row, whose property
 * converts it to the parameter's type (ParameterValuePropertyConverter).
 */
using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Markup;
using DevExpress.Diagram.Core.Native;
using DevExpress.Xpf.PropertyGrid;
using DevExpress.XtraReports.Parameters;

namespace DevExpress.Xpf.Reports.UserDesigner.Editors.Native {
    public class ParameterValueRowConverter : IValueConverter {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture) {
            var row = value as RowData;
            var model = row == null ? null : row.Root.Value as IMultiModel;
            var reportParameter = model == null ? null : model.GetUnderlyingXRObject<Parameter>();
            return reportParameter == null ? null : new ParameterValueRow(row, reportParameter);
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
        public ParameterValueRow(RowData row, Parameter parameter) {
            this.row = row;
            Type = parameter.Type;
            MultiValue = parameter.MultiValue;
        }
        public Type Type { get; private set; }
        public bool MultiValue { get; private set; }
        public object DefaultValue {
            get { return row.Value; }
            set { row.Value = value; }
        }
    }
}
