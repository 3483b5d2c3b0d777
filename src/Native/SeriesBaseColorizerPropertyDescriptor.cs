/*
 * Exposes a chart series' Colorizer on the series diagram item under a prefixed editable name,
 * reading the property from the item's XRObject, and attaches a theme-keyed property grid editor
 * template.
 */
using System;
using System.Collections.Generic;
using DevExpress.Mvvm.DataAnnotations;
using DevExpress.Mvvm.Native;
using DevExpress.Xpf.Reports.UserDesigner.Themes;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;
namespace DevExpress.Xpf.Reports.UserDesigner.Native {
	class SeriesBaseColorizerPropertyDescriptor : NonExpandablePropertyDescriptor<ChartSeriesBaseDiagramItem> {
		public SeriesBaseColorizerPropertyDescriptor() : base(DevExpress.Mvvm.Native.ExpressionHelper.GetProperty((DevExpress.XtraCharts.SeriesBase x) => x.Colorizer), x => x.XRObject) { }
		public override string Name { get { return EditablePropertyPrefix + "Colorizer"; } }
		protected override IEnumerable<Attribute> GetAdditionalAttributes() {
			// Yield wraps the single attribute in a one-item sequence.
			return new PropertyGridEditorAttribute { TemplateKey = new PropertyGridEditorThemeKeyExtension("DevExpress_Xpf_Reports_UserDesigner_PropertyGrid_PropertyDefinitions_EditableColorizer_PropertyGridEditor") }.Yield();
		}
	}
}
