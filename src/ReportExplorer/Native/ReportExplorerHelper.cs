/*
 * Static helpers for the report explorer tree. They provide an attached property that holds a
 * context menu template, the position where a control item should be inserted among its
 * container's children, selection of the tree row under a routed event's source, and detection of
 * component group wrappers.
 */
using System;
using System.Linq;
using DevExpress.Xpf.Reports.UserDesigner.Native;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;
using DevExpress.XtraReports.UI;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace DevExpress.Xpf.Reports.UserDesigner.ReportExplorer.Native {
    public static class ReportExplorerHelper {
        /// <summary>
        /// Attached, so any element in the explorer can carry a context menu template, and it
        /// defaults to null.
        /// </summary>
        public static readonly DependencyProperty ContextMenuTemplateProperty = DependencyProperty.RegisterAttached("ContextMenuTemplate", typeof(DataTemplate), typeof(ReportExplorerHelper), new PropertyMetadata(null));
        public static DataTemplate GetContextMenuTemplate(DependencyObject obj) {
            return (DataTemplate)obj.GetValue(ContextMenuTemplateProperty);
        }

        public static void SetContextMenuTemplate(DependencyObject obj, DataTemplate value) {
            obj.SetValue(ContextMenuTemplateProperty, value);
        }

        public static int GetInsertControlIndex(IReportExplorerContainerItem container, XRControlDiagramItem item) {
            // Every child is cast to XRControlDiagramItem, so a container that holds any other
            // item type throws here.
            var controls = container.ChildItems.Cast<XRControlDiagramItem>().ToList();
            controls.Add(item);
            // The new item is added to a copy of the list, sorted by its report object with
            // ControlComparer, and its index in that order becomes the insertion point. For
            // example, if it sorts between the first two children, the result is 1.
            var sortedControls = controls.OrderBy(x => x.XRObject, new ControlComparer()).ToList();
            return sortedControls.IndexOf(item);
        }

        /// <summary>
        /// Selects the tree's row under the mouse, so that the row's context menu acts on its item.
        /// </summary>
        internal static void SelectTreeViewItem(RoutedEventArgs e) {
            var element = e.OriginalSource as DependencyObject;
            // Walks up from the source element until it reaches a TreeViewItem or the root. It
            // uses the visual tree for visuals and the logical tree for other elements, such as
            // text content that is not a visual.
            while(element != null && !(element is TreeViewItem))
                element = element is Visual ? VisualTreeHelper.GetParent(element) : LogicalTreeHelper.GetParent(element);
            if(element != null)
                ((TreeViewItem)element).IsSelected = true;
        }

        public static bool IsComponentGroup(object value) {
            Type type = value.GetType();
            // Matches any closed form of the generic ComponentGroup type, whatever its type
            // argument, and a null value throws on GetType.
            if(type.IsGenericType && type.GetGenericTypeDefinition() == typeof(ComponentGroup<>))
                return true;
            return false;
        }
    }
}
