/*
 * Gives diagram items an extra list of logical children, stored in an attached dependency
 * property, so elements added this way join the item's logical tree enumeration. The list is
 * created on first access and reused afterwards. Callers add and remove children, then merge them
 * after the item's own children when enumerating.
 */
using System.Collections;
using System.Collections.Generic;
using System.Windows;
using DevExpress.Mvvm.UI.Native;
using DevExpress.Xpf.Core.Native;
using DevExpress.Xpf.Diagram;

namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram {
    abstract class XRDiagramItemLogicalTreeHelper {
        [IgnoreDependencyPropertiesConsistencyChecker]
        static readonly DependencyProperty LogicalChildrenProperty;
        static XRDiagramItemLogicalTreeHelper() {
            var typeRegistrator = DependencyPropertyRegistrator<XRDiagramItemLogicalTreeHelper>.New();
            typeRegistrator.RegisterAttached<DiagramItem, List<object>>(d => GetLogicalChildren(d), out LogicalChildrenProperty, null);
        }

        public static void AddLogicalChild(DiagramItem d, object child) {
            GetLogicalChildren(d).Add(child);
        }
        /// <summary>
        /// Removing a child that is not present does nothing, and only the first equal entry is
        /// removed.
        /// </summary>
        public static void RemoveLogicalChild(DiagramItem d, object child) {
            GetLogicalChildren(d).Remove(child);
        }
        public static IEnumerator GetLogicalChildrenEnumerator(DiagramItem d, IEnumerator baseChildren) {
            // baseChildren come first, then the extra children. The list is read live, and a
            // List<object> enumerator throws if the list changes during enumeration.
            return new MergedEnumerator(new IEnumerator[] { baseChildren, GetLogicalChildren(d).GetEnumerator() });
        }
        static List<object> GetLogicalChildren(DiagramItem d) {
            var children = (List<object>)d.GetValue(LogicalChildrenProperty);
            // The registered default is null, so each item gets its own list here on first use
            // instead of sharing one.
            if(children == null) {
                children = new List<object>();
                d.SetValue(LogicalChildrenProperty, children);
            }
            return children;
        }
    }
}
