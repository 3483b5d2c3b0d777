/*
 * Holds the converters that build the parameter editing UI from XAML bindings. One turns a report
 * diagram item into a parameter editor view model; the others turn a parameter type into a
 * BaseEdit loaded from the template that matches that type. Each built editor binds EditValue
 * through a MultiBinding to ParameterValueConverter. That converter receives the raw value, the
 * parameter type and a multi-value flag, and coerces the value to the type where it can. The
 * lookup-value editor reads grid row data with the flag fixed at false, while the default-value
 * editor reads DefaultValue, Type and MultiValue from its data context.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Data;
using System.Windows.Markup;
using DevExpress.Mvvm.Native;
using DevExpress.Xpf.Core.Native;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Reports.UserDesigner.Native;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram.Native;
using DevExpress.XtraReports;
using DevExpress.XtraReports.Parameters;
using DevExpress.XtraPrinting.Native;
using DevExpress.Utils;
using DevExpress.Xpf.DataAccess;
using DevExpress.Xpf.DataAccess.Native;
using DevExpress.Xpf.Reports.UserDesigner.Editors;
using DevExpress.Xpf.Reports.UserDesigner.Native.ReportExtensions;

namespace DevExpress.Xpf.Reports.UserDesigner.Native {
    public class ReportModelToParameterViewModelConverter : IValueConverter {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture) {
            // The bound value must be an XtraReportDiagramItem, otherwise the cast throws; every
            // conversion creates a new view model.
            var reportModel = (XtraReportDiagramItem)value;
            return ParameterEditorViewModel.Create(reportModel);
        }
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) {
            throw new NotSupportedException();
        }
    }
    public class ReportModelToParameterViewModelConverterExtension : MarkupExtension {
        public override object ProvideValue(IServiceProvider serviceProvider) {
            return new ReportModelToParameterViewModelConverter();
        }
    }
}

namespace DevExpress.Xpf.Reports.UserDesigner.Editors.Native {
    public class ParameterLookUpValueEditorConverter : IValueConverter {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture) {
            var type = (Type)value;
            // Lookup values are single values, so the template is always chosen for the
            // non-multi-value case.
            var dataTemplate = ParameterTemplateFinder.FindTemplate(type, false);
            var editor = TemplateHelper.LoadFromTemplate<BaseEdit>(dataTemplate);
            // For numeric types, EditValueType makes the editor produce values of that exact type.
            if(PSNativeMethods.IsNumericalType(type))
                editor.EditValueType = type;
            // The paths expect the editor inside a grid cell: the row's Value and the parameter
            // Type from the view's data context. The constant false keeps the converter out of its
            // multi-value branch.
            BindingOperations.SetBinding(editor, BaseEdit.EditValueProperty, new MultiBinding {
                Bindings = {
                    new Binding("RowData.Row.Value") { ValidatesOnDataErrors = true },
                    new Binding("RowData.View.DataContext.Type"),
                    new Binding { Source = false, Mode = BindingMode.OneWay },
                },
                Converter = new ParameterValueConverter(),
                UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged
            });
            return editor;
        }
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) {
            throw new NotSupportedException();
        }
    }

    public class ParameterLookUpValueEditorConverterExtension : MarkupExtension {
        public override object ProvideValue(IServiceProvider serviceProvider) {
            return new ParameterLookUpValueEditorConverter();
        }
    }
    
    class ParameterValueConverter : IMultiValueConverter {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture) {
            if(values.Any(x => x == DependencyProperty.UnsetValue))
                return null;
            var value = values[0];
            var parameterType = (Type)values[1];
            var multiValue = (bool)values[2];
            // A value already of the target type passes through unchanged.
            if (parameterType.IsInstanceOfType(value))
                return value;
            try {
                // In multi-value mode the value is returned as it is. Otherwise it is converted:
                // for example, the string "5" with type int goes through the int TypeConverter and
                // becomes 5.
                return multiValue
                    ? value
                    : ParameterValueProcessor.ConverterValue(value, parameterType, false);
            } catch {
                return value;
            }
        }
        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture) {
            // The edited value is returned as a one-element array, so it maps back to the first
            // binding, the value.
            return value.YieldToArray();
        }
    }
    public class ParameterValueEditorConverter : IMultiValueConverter {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture) {
            if(values.Any(x => x == DependencyProperty.UnsetValue))
                return null;
            var type = (Type)values[0];
            var multiValue = (bool)values[1];
            // Unlike the lookup editor, the template here depends on MultiValue, so a multi-value
            // parameter can get a different editor.
            var dataTemplate = ParameterTemplateFinder.FindTemplate(type, multiValue);
            var editor = TemplateHelper.LoadFromTemplate<BaseEdit>(dataTemplate);
            if(PSNativeMethods.IsNumericalType(type))
                editor.EditValueType = type;
            // The relative paths resolve against the editor's data context, which must expose
            // DefaultValue, Type and MultiValue.
            BindingOperations.SetBinding(editor, BaseEdit.EditValueProperty, new MultiBinding {
                Bindings = {
                    new Binding("DefaultValue") { ValidatesOnDataErrors = true },
                    new Binding("Type"),
                    new Binding("MultiValue"),
                },
                Converter = new ParameterValueConverter(),
                UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged
            });
            return editor;
        }
        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture) {
            throw new NotSupportedException();
        }
    }

    public class ParameterValueEditorConverterExtension : MarkupExtension {
        public override object ProvideValue(IServiceProvider serviceProvider) {
            return new ParameterValueEditorConverter();
        }
    }
}
