/*
 * Bit flags for hiding properties in chart designer tabs.
 */
namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram {
	using System;

	[Flags]
	public enum PropertyGridKey {
		Common = 0,
		HideInChartDesignerPropertiesTab = 1,
		HideInChartDesignerOptionsTab = 2,
		/// <summary>
		/// Equals 3, with both tab bits set, while Common is 0 and sets none.
		/// </summary>
		HideInChartDesigner = HideInChartDesignerPropertiesTab | HideInChartDesignerOptionsTab
	}
}
