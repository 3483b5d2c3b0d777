/*
 * Gives a property editor the component it edits: the report object behind the item selected in
 * the property grid's multi-object model.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using DevExpress.Diagram.Core;
using DevExpress.Diagram.Core.Native;

namespace DevExpress.Xpf.Reports.UserDesigner.Editors {
	public class PropertyEditorSelectedComponentDataConverter : IValueConverter {
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture) {
			var model = value as IMultiModel;
			if(model == null)
				return value;
			return model.PropertiesProvider is PropertiesProvider<IDiagramItem, IDiagramItem> ? model.GetUnderlyingXRObject<object>() : null;
		}
		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) {
			throw new NotSupportedException();
		}
	}
}
