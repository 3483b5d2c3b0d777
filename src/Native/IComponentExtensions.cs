/*
 * Extension methods that sort components for the designer by their Windows Forms Control type,
 * their XRControl type and their design-time visibility attribute.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraReports.UI;

namespace DevExpress.Xpf.Reports.UserDesigner.Native {
    public static class IComponentExtensions {

        public static bool IsVisible(this IComponent comp) {
            // Windows Forms controls are always reported as not visible, whatever their attributes
            // say.
            if(comp is Control)
                return false;

            AttributeCollection attributes = TypeDescriptor.GetAttributes(comp);
            // Hidden only when the component carries DesignTimeVisible(false); a component without
            // the attribute counts as visible.
            return !attributes.Contains(new DesignTimeVisibleAttribute(false));
        }
        public static bool IsVisual(this IComponent comp) {
            return comp is XRControl || comp is Control;
        }
    }
}
