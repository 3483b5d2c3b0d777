/*
 * Lets XAML create a NodeDataTypeVisibilityConverter whose Data is copied from this extension, and
 * each ProvideValue call returns a new converter.
 */
using System;
using System.Windows.Markup;
using DevExpress.Data.Filtering;
using DevExpress.XtraCharts;

namespace DevExpress.Xpf.Reports.UserDesigner.ChartDesigner.Native
{
	public class NodeDataTypeVisibilityConverterExtension : MarkupExtension {
		public ChartElementNodeData Data { get; set; }
		public override object ProvideValue(IServiceProvider serviceProvider) {
			return new NodeDataTypeVisibilityConverter() {
	   			Data = Data
			};
		}
	}
}
