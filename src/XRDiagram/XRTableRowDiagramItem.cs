/*
 * Design-surface item of a table row: a horizontal list of its cells. Weight, its share of the
 * table's height, and RowHeightF, its height in report units, go back to the row.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Data;
using System.Windows.Media;
using DevExpress.Diagram.Core.Native;
using DevExpress.Mvvm.UI.Native;
using DevExpress.Xpf.Diagram;
using DevExpress.Xpf.Reports.UserDesigner.Native;
using DevExpress.XtraReports.UI;

namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram {
	/// <summary>
	/// The cell items are kept as the list's items, and only cells are accepted.
	/// </summary>
	public class XRTableRowDiagramItem : XRDiagramList {
		public static readonly DependencyProperty RowHeightFProperty = DependencyProperty.Register("RowHeightF", typeof(float), typeof(XRTableRowDiagramItem), new PropertyMetadata(0f));
		static XRTableRowDiagramItem() {
			// By default a row cannot be moved or copied on its own.
			DependencyPropertyRegistrator<XRTableRowDiagramItem>.New()
				.OverrideMetadata(CanMoveProperty, false)
				.OverrideMetadata(CanCopyProperty, false)
				.OverrideDefaultStyleKey();
		}
		public XRTableRowDiagramItem() {
			// Horizontal, so the row's cells lie side by side.
			Orientation = OrientationKind.Horizontal;
		}
		public override ImageSource Icon { get { return ReportDesignerImageLoader.GetImageSource("ReportExplorer16x16/XRTableRow"); } }
		public new XRTableRow XRObject { get { return (XRTableRow)base.XRObject; } }
		public float RowHeightF {
			get { return (float)GetValue(RowHeightFProperty); }
			set { SetValue(RowHeightFProperty, value); }
		}
		/// <summary>
		/// Keeps the cells in their list order instead of reversing it.
		/// </summary>
		protected override bool ReverseItemsOrder { get { return false; } }
		protected override void InitializeCore() {
			base.InitializeCore();
			// The row's values are read before binding because the OneWayToSource bindings push
			// the item's current values into the row. For example, a row whose HeightF is 25 is
			// first set to the default 0, and assigning the saved 25 then restores it.
			var weight = XRObject.Weight;
			var heightF = XRObject.HeightF;
			SetBinding(WeightProperty, new Binding("Weight") { Source = XRObject, Mode = BindingMode.OneWayToSource });
			SetBinding(RowHeightFProperty, new Binding("HeightF") { Source = XRObject, Mode = BindingMode.OneWayToSource });
			Weight = weight;
			RowHeightF = heightF;
		}
		protected override IEnumerable<PropertyDescriptor> GetEditableProperties() {
			// Shows RowHeightF in the grid under the row's name HeightF.
			return base.GetEditableProperties().InjectProperty(XRDiagramItemProperties.RowHeightFProperty, "HeightF");
		}
		/// <summary>
		/// Any item other than a table cell is refused.
		/// </summary>
		protected internal override bool CanAddItem(DiagramItem item) {
			return item is XRTableCellDiagramItem;
		}
	}
}
