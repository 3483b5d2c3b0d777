namespace DevExpress.Xpf.Reports.UserDesigner.Native {
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using DevExpress.Diagram.Core;
    using DevExpress.Diagram.Core.Native;
    using DevExpress.Utils;
    using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;
    using DevExpress.XtraReports.UI;

    /// <summary>
    /// Provides methods for inserting and removing XRControl styles in the XtraReportDiagramItem.
    /// </summary>
    public class StylesAddRemoveActions : IAddRemoveActions {

        /// <summary>
        /// Removes an XRControl style from the <see cref="XtraReportDiagramItem"/>.
        /// </summary>
        /// <typeparam name="T">The type of collection.</typeparam>
        /// <param name="transaction">A transaction.</param>
        /// <param name="owner">The object containing an XRControl style to remove from the <see cref="XtraReportDiagramItem"/>.</param>
        /// <param name="index">The index of the item to remove.</param>
        void IAddRemoveActions.RemoveItem<T>(ITransaction transaction, IItemFinder<IList<T>> owner, int index) {
            transaction.Execute(
                new RemoveItemState<T>(owner, index),
                RemoveItem,
                AddItem);
        }

        /// <summary>
        /// Inserts an XRControl style into the <see cref="XtraReportDiagramItem"/>.
        /// </summary>
        /// <typeparam name="T">The type of collection.</typeparam>
        /// <param name="transaction">A transaction.</param>
        /// <param name="owner">The object containing an XRControl style to insert into the <see cref="XtraReportDiagramItem"/>.</param>
        /// <param name="item">The item to insert.</param>
        /// <param name="index">The zero-based index of the inserted item.</param>
        void IAddRemoveActions.InsertItem<T>(ITransaction transaction, IItemFinder<IList<T>> owner, T item, int index) {
            transaction.Execute(
                new AddItemState<T>(item, owner, index, null),
                AddItem,
                RemoveItem);
        }

        RemoveItemState<T> AddItem<T>(AddItemState<T> x) {
            IList<T> collection = x.Owner.FindItem();
            collection.Insert(x.Index, x.Item);
            XRControlStyleDiagramItem diagramItem = x.Item as XRControlStyleDiagramItem;
            if (diagramItem != null && x.RestoreInfos != null) {
                XRControlStyle xrObject = diagramItem.XRObject;
                XRControlStyleRestoreHelper.ApplyRestoreStyleInfos(x.RestoreInfos, xrObject);
            }
            return new RemoveItemState<T>(x.Owner, x.Index);
        }

        AddItemState<T> RemoveItem<T>(RemoveItemState<T> x) {
            IList<T> collection = x.Owner.FindItem();
            T item = collection[x.Index];
            IEnumerable<XRControlStyleRestoreHelper.RestoreInfo> restoreInfos = null;
            XRControlStyleDiagramItem styleDiagramItem = item as XRControlStyleDiagramItem;
            if (styleDiagramItem != null) {
                XtraReportDiagramItem reportDiagramItem = (XtraReportDiagramItem)styleDiagramItem.ParentItem();
                XRControlStyle style = styleDiagramItem.XRObject;
                restoreInfos = XRControlStyleRestoreHelper.CollectRestoreStyleInfos(reportDiagramItem, style);
            }
            AddItemState<T> res = new AddItemState<T>(item, x.Owner, x.Index, restoreInfos ?? Enumerable.Empty<XRControlStyleRestoreHelper.RestoreInfo>());
            if (res.Index < 0) throw new InvalidOperationException();
            collection.RemoveAt(x.Index);
            return res;
        }

        class AddItemState<T> {
            internal readonly T Item;
            internal readonly IItemFinder<IList<T>> Owner;
            internal readonly int Index;
            internal IEnumerable<XRControlStyleRestoreHelper.RestoreInfo> RestoreInfos;
            public AddItemState(T item, IItemFinder<IList<T>> owner, int index, IEnumerable<XRControlStyleRestoreHelper.RestoreInfo> restoreInfos) {
                Item = item;
                Owner = owner;
                Index = index;
                RestoreInfos = restoreInfos;
            }
        }
        class RemoveItemState<T> {
            internal readonly IItemFinder<IList<T>> Owner;
            internal readonly int Index;
            public RemoveItemState(IItemFinder<IList<T>> owner, int index) {
                Owner = owner;
                Index = index;
            }
        }

    }
}
