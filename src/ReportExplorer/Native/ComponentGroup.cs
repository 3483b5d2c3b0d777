/*
 * Presents a named group with an icon in the report explorer, whose children are the designer
 * models of the components in a given list of T, kept in the list's order. The constructor maps
 * every list element through the report's factory once, and TryAddItem later inserts a single
 * model at its list position. The group itself cannot be deleted and reports no data bindings.
 */
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows.Media;

namespace DevExpress.Xpf.Reports.UserDesigner.ReportExplorer.Native {
    sealed class ComponentGroup<T> : DevExpress.Utils.ImmutableObject, IReportExplorerContainerItem where T : class, IComponent {
        readonly XtraReportDiagramItem report;
        readonly ImageSource icon;
        readonly string name;
        readonly ObservableCollection<IReportExplorerItem> items;
        readonly IList<T> list;

        public ComponentGroup(XtraReportDiagramItem report, ImageSource icon, string name, IList<T> list) {
            this.report = report;
            this.list = list;
            this.icon = icon;
            this.name = name;
            this.items = new ObservableCollection<IReportExplorerItem>(list.Select(x => (XRComponentDiagramItemBase)report.Factory.GetModel(x)));
        }

        public bool HasDataBindings { get { return false; } }

        public ImageSource Icon { get { return icon; } }

        public ObservableCollection<IReportExplorerItem> Items2 { get { return items; } }

        public IEnumerable<IReportExplorerItem> ChildItems { get { return items; } }

        public string ControlName { get { return name; } }

        public string TypeString { get { return name; } }

        void IReportExplorerItem.Delete() { }

        public bool TryAddItem(XRComponentDiagramItemBase component) {
            // A component whose XRObject is not a T is rejected with false, and items is left
            // unchanged.
            var item = component.XRObject as T;
            if (item == null)
                return false;
            var index = list.IndexOf(item);
            // The new model goes right after the model of its predecessor in list. For example,
            // with list [a, b, c] and the models of a and c shown, adding b gives index 1 and prev
            // is a's model at position 0, so b is inserted at 1. If prev is not among items,
            // IndexOf gives -1 and the insertion falls to position 0.
            var prev = index == 0 ? null : (XRComponentDiagramItemBase)report.Factory.GetModel(list[index - 1]);
            var insertIndex = prev == null ? 0 : items.IndexOf(prev) + 1;
            items.Insert(insertIndex, component);
            return true;
        }
    }
}
