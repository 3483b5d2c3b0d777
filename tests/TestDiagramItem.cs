// A diagram item of the tests' own, with no diagram: the item type the library's models take where WPF's won't load.
using DevExpress.Diagram.Core;

namespace DevExpress.Xpf.Reports.UserDesigner.Tests {
    public class TestDiagramItem : IDiagramItem {
        public IDiagramItem Owner { get { return null; } }
        public bool CanCopy { get { return false; } }
        public bool CanResize { get { return false; } }
        public Sides Anchors { get { return default(Sides); } }
        public System.Collections.Generic.IList<IDiagramItem> NestedItems { get { return new IDiagramItem[0]; } }
        public DiagramItemController Controller { get { return null; } }
        public IDiagramControl Diagram { get { return null; } }
        public System.Windows.Size Size { get { return default(System.Windows.Size); } }
        public double Angle { get { return 0; } }
    }
}
