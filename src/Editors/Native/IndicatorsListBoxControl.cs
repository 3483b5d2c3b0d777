/*
 * The list of indicator kinds in the indicator type editor (its PART_IndicatorsListBoxControl),
 * styled by the theme under its own type.
 */
using System.Windows;
using System.Windows.Controls;

namespace DevExpress.Xpf.Reports.UserDesigner.Editors.Native {
	public class IndicatorsListBoxControl : ListBox {
		static IndicatorsListBoxControl() {
			DefaultStyleKeyProperty.OverrideMetadata(typeof(IndicatorsListBoxControl), new FrameworkPropertyMetadata(typeof(IndicatorsListBoxControl)));
		}
	}
}
