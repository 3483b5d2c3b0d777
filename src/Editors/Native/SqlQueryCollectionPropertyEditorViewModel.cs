/*
 * Bundles the report diagram item and the currently selected object into one view model for the
 * SQL query collection editor. A multi-binding converter builds that view model from two bound
 * values and doubles as its own markup extension.
 */
using DevExpress.Utils;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using System.Windows.Markup;

namespace DevExpress.Xpf.Reports.UserDesigner.Editors.Native {
    public class SqlQueryCollectionPropertyEditorViewModel : ImmutableObject {
        public XtraReportDiagramItem Report { get; private set; }
        public object SelectedObject { get; private set; }

        public SqlQueryCollectionPropertyEditorViewModel(XtraReportDiagramItem report, object selectedObject) {
            // Both arguments must be non-null; the Guard calls throw before any property is set.
            Guard.ArgumentNotNull(report, nameof(report));
            Guard.ArgumentNotNull(selectedObject, nameof(selectedObject));

            Report = report;
            SelectedObject = selectedObject;
        }
    }

    public class SqlQueryCollectionPropertyEditorViewModelConverter : MarkupExtension, IMultiValueConverter {
        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
            // Returns null instead of throwing while either binding is still unresolved (null or
            // UnsetValue), so the constructor's guards do not fire during binding setup.
            if(values.Any(x => x == null || x == DependencyProperty.UnsetValue))
                return null;

            // values[0] must be an XtraReportDiagramItem, otherwise the Guard call throws;
            // values[1] is passed on as it is.
            XtraReportDiagramItem report = Guard.ArgumentMatchType<XtraReportDiagramItem>(values[0], "values[0]");
            object selectedObject = values[1];
            return new SqlQueryCollectionPropertyEditorViewModel(report, selectedObject);
        }
        object[] IMultiValueConverter.ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture) {
            throw new NotSupportedException();
        }
        /// <summary>
        /// Returns itself, so the same instance serves as both the markup extension and the
        /// converter.
        /// </summary>
        public override object ProvideValue(IServiceProvider serviceProvider) {
            return this;
        }
    }
}
