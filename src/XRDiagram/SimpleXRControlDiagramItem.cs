/*
 * Abstract diagram item class that adds no state or behavior of its own. Its one constructor
 * passes the in-place editing flag unchanged to SimpleXRControlDiagramItemBase, so each subclass
 * chooses that flag.
 */
using System.Windows;
using System.Windows.Controls;
using DevExpress.Diagram.Core;
using DevExpress.XtraReports.UI;
using DevExpress.Xpf.Printing;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram.Adorners;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram.Commands;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram.Helpers;
using DevExpress.XtraPrinting;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram.ContextButtons;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram.EventWrappers;

namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram {
    public abstract class SimpleXRControlDiagramItem : SimpleXRControlDiagramItemBase {
        /// <summary>
        /// This is the only declared constructor, so every subclass must supply the flag.
        /// </summary>
        public SimpleXRControlDiagramItem(bool supportInplaceEditing)
            : base(supportInplaceEditing) {
        }
    }
}
