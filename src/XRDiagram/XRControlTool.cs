/*
 * The toolbox tool of a report control type: it creates a new control of that type, sized to the
 * tool's default size (fixed, or computed from the diagram, such as the width of a band), and
 * returns the control's design-surface item. The control is marked as new, so its item sets it up
 * as a freshly dropped control.
 */
using System;
using System.Windows;
using DevExpress.Xpf.Diagram;
using DevExpress.Xpf.Reports.UserDesigner.Native;
using DevExpress.XtraReports.UI;

namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram {
	public class XRControlTool<T> : XRControlToolBase where T : XRControl, new() {
		readonly Func<XRDiagramControl, Size> getDefaultSize;
		public XRControlTool(XRDiagramControl diagram)
			: this(diagram, XRDefaults<T>.Size) {
		}
		public XRControlTool(XRDiagramControl diagram, Size defaultSize)
			: this(diagram, _ => defaultSize) {
		}
		public XRControlTool(XRDiagramControl diagram, Func<XRDiagramControl, Size> getDefaultSize)
			: base(typeof(T), diagram) {
			this.getDefaultSize = getDefaultSize ?? (_ => XRDefaults<T>.Size);
		}
		public override string ToolName { get { return typeof(T).Name; } }
		/// <summary>
		/// The size, in diagram units, a control dropped from the toolbox gets.
		/// </summary>
		public Size GetItemSize(XRDiagramControl diagram) {
			return getDefaultSize(diagram);
		}
		protected override DiagramItem CreateItemOverride(XRDiagramControl diagram) {
			var size = GetItemSize(diagram);
			var control = new T();
			control.SizeF = BoundsConverter.ToSizeF(size, XRDiagramItemBase.GetDpi(diagram.RootItem));
			var item = diagram.ItemFactory(control);
			item.Width = size.Width;
			item.Height = size.Height;
			return item;
		}
	}
}
