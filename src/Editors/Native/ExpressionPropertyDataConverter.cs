/*
 * Builds the data object for the expression property editor from two bound values. values[0] is
 * the report model and values[1] is the selected item. The selected item is unwrapped from a
 * multi-model wrapper when needed, and an expression editor context with report auto-complete is
 * attached. The conversion is one-way only.
 */
namespace DevExpress.Xpf.Reports.UserDesigner.Editors.Native {
    using System;
    using System.Globalization;
    using System.Linq;
    using DevExpress.Data.Controls.ExpressionEditor;
    using DevExpress.Diagram.Core.Native;
    using DevExpress.Xpf.DataAccess.Native.Editors;
    using DevExpress.XtraReports.Native.ExpressionEditor;
    using DevExpress.XtraReports.UI;
    using DevExpress.Mvvm.Native;
    using System.Windows;
    using System.Windows.Data;
    using DevExpress.Xpf.Reports.UserDesigner.Native;
    using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;
    public class ExpressionPropertyDataConverter : IMultiValueConverter {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture) {
            // If either binding has not resolved, no editor data is produced.
            if(values.Any(x => x == null || x == DependencyProperty.UnsetValue))
                return null;
            var selectedObject = values[1];
            var multiModel = selectedObject as IMultiModel;
            // Selection wrappers are replaced by the underlying report object before the type
            // check.
            if(multiModel != null)
                selectedObject = multiModel.GetUnderlyingXRObject<object>();
            // Only data container components get an expression editor; anything else yields null.
            if(!(selectedObject is DataContainerComponent))
                return null;
            // The third flag is true only when the selection is a FormattingRule.
            var editorContext = ExpressionEditorContextHelper.GetContext(true, true, selectedObject is FormattingRule);
            editorContext.AutoCompleteItemsProvider = new ReportsAutoCompleteItemsProvider(editorContext);
            // values[0] is cast directly, so a non-null value of another type throws
            // InvalidCastException.
            var propData = new ExpressionPropertyEditorData {
                ReportModel = (XtraReportDiagramItem)values[0],
                SelectedComponent = selectedObject,
                ExpressionEditorContext = editorContext
            };
            return propData;
        }
        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture) {
            // Any attempt to bind back throws.
            throw new NotSupportedException();
        }
    }
    /// <summary>
    /// Exposes the converter as a XAML markup extension.
    /// </summary>
    public class ExpressionPropertyDataConverterExtension : DevExpress.Xpf.Reports.UserDesigner.Native.MarkupExtension<ExpressionPropertyDataConverter> {
    }
}
