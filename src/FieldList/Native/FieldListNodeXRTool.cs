/*
 * The tool a field list node becomes while it is dragged onto the design surface: it creates a
 * control bound to the node's field, a check box for a Boolean field (bound through its check
 * state) and a label for any other field (bound through its text).
 */
using DevExpress.Data.Browsing.Design;
using DevExpress.Utils;
using DevExpress.Xpf.Diagram;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;
using DevExpress.XtraReports.UI;

namespace DevExpress.Xpf.Reports.UserDesigner.FieldList.Native {
	public class FieldListNodeXRTool : XRControlToolBase {
		public FieldListNodeXRTool(XRDiagramControl diagram, FieldListNodeBase node)
			: base(IsBooleanField(node) ? typeof(XRCheckBox) : typeof(XRLabel), diagram) {
			Guard.ArgumentNotNull(node, "node");
			Node = node;
		}
		public FieldListNodeBase Node { get; private set; }
		static bool IsBooleanField(FieldListNodeBase node) {
			return node != null && (node.TypeSpecifics == TypeSpecifics.Bool || node.TypeSpecifics == TypeSpecifics.CalcBool);
		}
		protected override DiagramItem CreateItemOverride(XRDiagramControl diagram) {
			XRControl control;
			string boundProperty;
			if(IsBooleanField(Node)) {
				control = new XRCheckBox();
				boundProperty = "CheckState";
			} else {
				control = new XRLabel();
				boundProperty = "Text";
			}
			control.DataBindings.Add(Node.BindingData.GetXRBinding(boundProperty, null));
			return diagram.ItemFactory(control);
		}
	}
}
