/*
 * Designer site for report components; its constructor passes the component, its new-component
 * flag and the designer host straight to DesignSite and adds no behavior.
 */
using DevExpress.XtraReports.UI;
using DevExpress.XtraReports.Native;
using System.ComponentModel;
using System.ComponentModel.Design;
namespace DevExpress.Xpf.Reports.UserDesigner.Native.ReportExtensions
{
    public sealed class XRControlDesignSite : DesignSite
    {
        public XRControlDesignSite(IComponent component, bool componentIsNew, DesignerHost designerHost) : base(component, componentIsNew, designerHost)
        {
        }
    }
}
