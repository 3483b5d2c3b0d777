/*
 * Declares design-surface items for data source components. Each one gives its own explorer icon,
 * and all other behaviour comes from SimpleXRComponentDiagramItem.
 */
using DevExpress.DataAccess.Excel;
using DevExpress.XtraReports.Native.Expressions;
using DevExpress.Xpf.Reports.UserDesigner.Native;
using System.Windows.Media;

namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram {
    public class ExcelDataSourceDiagramItem : SimpleXRComponentDiagramItem {
        /// <summary>
        /// Narrows the base object to ExcelDataSource. The cast throws if the item wraps any other
        /// component.
        /// </summary>
        public new ExcelDataSource XRObject { get { return (ExcelDataSource)base.XRObject; } }
        public override ImageSource Icon { get { return ReportDesignerImageLoader.GetImageSource("ReportExplorer16x16/ExcelDataSource"); } }
    }
    public class ObjectDataSourceDiagramItem : SimpleXRComponentDiagramItem {
        public override ImageSource Icon { get { return ReportDesignerImageLoader.GetImageSource("ReportExplorer16x16/ObjectDataSource"); } }
    }
    public class EFDataSourceDiagramItem : SimpleXRComponentDiagramItem {
        public override ImageSource Icon { get { return ReportDesignerImageLoader.GetImageSource("ReportExplorer16x16/EFDataSource"); } }
    }
}
