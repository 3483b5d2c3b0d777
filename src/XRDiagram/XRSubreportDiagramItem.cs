/*
 * Design-surface item of a subreport. ReportSource and ReportSourceUrl mirror the subreport's
 * properties and write edits back to it. A double click opens the subreport in the designer that
 * hosts the report.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using DevExpress.Mvvm.UI.Native;
using DevExpress.Xpf.Reports.UserDesigner.Native;
using DevExpress.XtraReports.UI;

namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram {
	public class XRSubreportDiagramItem : SimpleXRControlDiagramItem {
		public static readonly DependencyProperty ReportSourceProperty = DependencyProperty.Register("ReportSource", typeof(XtraReport), typeof(XRSubreportDiagramItem), new PropertyMetadata(null));
		public static readonly DependencyProperty ReportSourceUrlProperty = DependencyProperty.Register("ReportSourceUrl", typeof(string), typeof(XRSubreportDiagramItem), new PropertyMetadata(string.Empty));
		static XRSubreportDiagramItem() {
			DependencyPropertyRegistrator<XRSubreportDiagramItem>.New()
				.OverrideDefaultStyleKey();
		}
		public XRSubreportDiagramItem() : base(false) { }
		public override ImageSource Icon { get { return ReportDesignerImageLoader.GetImageSource("ReportExplorer16x16/XRSubreport"); } }
		public new XRSubreport XRObject { get { return (XRSubreport)base.XRObject; } }
		public XtraReport ReportSource {
			get { return (XtraReport)GetValue(ReportSourceProperty); }
			set { SetValue(ReportSourceProperty, value); }
		}
		public string ReportSourceUrl {
			get { return (string)GetValue(ReportSourceUrlProperty); }
			set { SetValue(ReportSourceUrlProperty, value); }
		}
		/// <summary>
		/// The subreport's values are read before binding because setting a OneWayToSource binding
		/// pushes the item's current values into the subreport at once. At that moment those are
		/// the registered defaults, null and an empty string, so without this step the subreport
		/// would lose its source. Assigning the saved values afterwards writes them back through
		/// the bindings.
		/// </summary>
		protected override void InitializeCore() {
			base.InitializeCore();
			var reportSource = XRObject.ReportSource;
			var reportSourceUrl = XRObject.ReportSourceUrl;
			// The bindings only carry values from the item to the subreport, so these properties
			// do not pick up changes made on the subreport directly.
			SetBinding(ReportSourceProperty, new Binding("ReportSource") { Source = XRObject, Mode = BindingMode.OneWayToSource });
			SetBinding(ReportSourceUrlProperty, new Binding("ReportSourceUrl") { Source = XRObject, Mode = BindingMode.OneWayToSource });
			ReportSource = reportSource;
			ReportSourceUrl = reportSourceUrl;
		}
		/// <summary>
		/// Adds the two mirrored properties to the base set under the subreport's property names,
		/// so the grid edits this item and the bindings carry each edit on.
		/// </summary>
		protected override IEnumerable<PropertyDescriptor> GetEditableProperties() {
			return base.GetEditableProperties()
				.InjectProperty(XRDiagramItemProperties.ReportSourceProperty, "ReportSource")
				.InjectProperty(XRDiagramItemProperties.ReportSourceUrlProperty, "ReportSourceUrl");
		}
		/// <summary>
		/// Opens the subreport; nothing happens while the report has no designer.
		/// </summary>
		public void OpenSubreport() {
			var owner = GetIReportModelOwnerService();
			if(owner != null)
				owner.OpenSubreport(this);
		}
		/// <summary>
		/// The base handler runs first, so its handling of the double click comes before the
		/// subreport opens.
		/// </summary>
		protected override void OnMouseDoubleClick(MouseButtonEventArgs e) {
			base.OnMouseDoubleClick(e);
			// Only the left button opens the subreport. A double click with another button is left
			// unhandled. Marking the event handled stops it from reaching elements further up the
			// tree.
			if(e.ChangedButton == MouseButton.Left) {
				OpenSubreport();
				e.Handled = true;
			}
		}
	}
}
