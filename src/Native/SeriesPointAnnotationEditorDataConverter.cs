/*
 * Multi-binding converter that packs three values into one object for an annotation editor: the
 * report diagram item, the selected series point item and its annotations collection model. It
 * expects the report item first and the selection model second. It returns null while any value is
 * null or unset. ConvertBack is not supported.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using System.Windows.Markup;
using DevExpress.Diagram.Core;
using DevExpress.Diagram.Core.Native;
using DevExpress.Utils;
using DevExpress.Xpf.Diagram;
using DevExpress.Xpf.Reports.UserDesigner.Editors;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;
using DevExpress.XtraReports.UI;

namespace DevExpress.Xpf.Reports.UserDesigner.Native {
	public class SeriesPointAnnotationEditorDataConverter : IMultiValueConverter {
		public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
			// UnsetValue appears while a binding source is not yet resolved, and returning null
			// avoids casting it.
			if(values.Any(x => x == null || x == DependencyProperty.UnsetValue))
				return null;
			XtraReportDiagramItem reportDiagramItem = (XtraReportDiagramItem)values[0];
			var selectedItem = (SelectionModel<DiagramItem>)values[1];
			ChartSeriesPointDiagramItem selectedComponent = null;
			CollectionModel<IDiagramItem, IList<DiagramItem>, DiagramItem> annotationItemsModel = null;
			// Any failure in the casts or the property lookup is swallowed. If the first cast
			// fails, both stay null; if the annotation lookup fails, only the model stays null.
			// Either way the editor data still carries the report item.
			try {
				selectedComponent = (ChartSeriesPointDiagramItem)((IMultiModel)selectedItem).GetUnderlyingItem();
				// Reads the Annotations property of the selected SeriesPoint through the selection
				// model, cast to a collection model of diagram items.
				annotationItemsModel = (CollectionModel<IDiagramItem, IList<DiagramItem>, DiagramItem>)selectedItem.GetPropertyValueCore<DevExpress.XtraCharts.SeriesPoint, DevExpress.XtraCharts.AnnotationCollection>(x => x.Annotations);
			}
			catch { }
			return new EditorData(reportDiagramItem, selectedComponent, annotationItemsModel);
		}
		public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture) { throw new NotSupportedException(); }

		/// <summary>
		/// Read-only holder whose three fields are set once in the constructor.
		/// </summary>
		class EditorData : ImmutableObject {
			readonly XtraReportDiagramItem reportDiagramItem;
			readonly ChartSeriesPointDiagramItem selectedComponent;
			readonly CollectionModel<IDiagramItem, IList<DiagramItem>, DiagramItem> value;

			public EditorData(XtraReportDiagramItem reportDiagramItem, ChartSeriesPointDiagramItem selectedComponent, CollectionModel<IDiagramItem, IList<DiagramItem>, DiagramItem> value) {
				this.reportDiagramItem = reportDiagramItem;
				this.selectedComponent = selectedComponent;
				this.value = value;
			}
			public XtraReportDiagramItem ReportDiagramItem {
				get { return reportDiagramItem; }
			}
			public ChartSeriesPointDiagramItem SelectedComponent {
				get { return selectedComponent; }
			}
			public CollectionModel<IDiagramItem, IList<DiagramItem>, DiagramItem> Value {
				get { return value; }
			}
		}
	}

	public class SeriesPointAnnotationEditorDataConverterExtension : MarkupExtension {
		public override object ProvideValue(System.IServiceProvider serviceProvider) {
			return new SeriesPointAnnotationEditorDataConverter();
		}
	}
}
