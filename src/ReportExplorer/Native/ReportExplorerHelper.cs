using System;
using System.Linq;
using DevExpress.Xpf.Reports.UserDesigner.Native;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;
using DevExpress.XtraReports.UI;
using System.Windows;

namespace DevExpress.Xpf.Reports.UserDesigner.ReportExplorer.Native {
    public static class ReportExplorerHelper {
        public static readonly DependencyProperty ContextMenuTemplateProperty = DependencyProperty.RegisterAttached("ContextMenuTemplate", typeof(DataTemplate), typeof(ReportExplorerHelper), new PropertyMetadata(null));
        public static DataTemplate GetContextMenuTemplate(DependencyObject obj) {
            return (DataTemplate)obj.GetValue(ContextMenuTemplateProperty);
        }

        public static void SetContextMenuTemplate(DependencyObject obj, DataTemplate value) {
            obj.SetValue(ContextMenuTemplateProperty, value);
        }

        public static int GetInsertControlIndex(IReportExplorerContainerItem container, XRControlDiagramItem item) {
            var controls = container.ChildItems.Cast<XRControlDiagramItem>().ToList();
            controls.Add(item);
            var sortedControls = controls.OrderBy(x => x.XRObject, new ControlComparer()).ToList();
            return sortedControls.IndexOf(item);
        }

        public static bool IsComponentGroup(object value) {
            Type type = value.GetType();
            if(type.IsGenericType && type.GetGenericTypeDefinition() == typeof(ComponentGroup<>))
                return true;
            return false;
        }
    }
}
