/*
 * Exposes one property of an annotation item's XRObject under a name chosen by the caller, through
 * the non-expandable proxy base.
 */
using System.ComponentModel;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;

namespace DevExpress.Xpf.Reports.UserDesigner.Native {
	class AnnotationItemPropertyDescriptor : NonExpandablePropertyDescriptor<AnnotationDiagramItem> {
		readonly string name;
		public AnnotationItemPropertyDescriptor(string name, PropertyDescriptor property) : base(property, x => x.XRObject) {
			this.name = name;
		}
		public override string Name {
			get { return name; }
		}
	}
}
