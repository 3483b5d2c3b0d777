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
    /// Provides methods for inserting and removing formatting rules in the <see cref="FormattingRuleCollection"/>.
    /// </summary>
    public class FormattingRulesAddRemoveActions : IAddRemoveActions {

        /// <summary>
        /// Removes a specified formatting rule from the <see cref="FormattingRuleCollection"/>.
        /// </summary>
        /// <typeparam name="T">The type of rule.</typeparam>
        /// <param name="transaction">A specified transaction.</param>
        /// <param name="owner">The object containing an item to delete from the <see cref="FormattingRuleCollection"/>.</param>
        /// <param name="index">The index of the item to delete.</param>
        void IAddRemoveActions.RemoveItem<T>(ITransaction transaction, IItemFinder<IList<T>> owner, int index) {
            transaction.Execute(
                new RemoveItemState<T>(owner, index),
                RemoveItem,
                AddItem);
        }

        /// <summary>
        /// Adds a specified formatting rule to the <see cref="FormattingRuleCollection"/>.
        /// </summary>
        /// <typeparam name="T">The type of rule.</typeparam>
        /// <param name="transaction">A specified transaction.</param>
        /// <param name="owner">The object containing a collection of formatting rules.</param>
        /// <param name="item">The formatting rule to add to the collection.</param>
        /// <param name="index">The zero-based index of the inserted item.</param>
        void IAddRemoveActions.InsertItem<T>(ITransaction transaction, IItemFinder<IList<T>> owner, T item, int index) {
            transaction.Execute(
                new AddItemState<T>(item, owner, index, null),
                AddItem,
                RemoveItem);
        }

        RemoveItemState<T> AddItem<T>(AddItemState<T> x) {
            FormattingRuleDiagramItem diagramItem = x.Item as FormattingRuleDiagramItem;
            if (diagramItem != null && x.RestoreInfos != null) {
                FormattingRule xrObject = diagramItem.XRObject;
                FormattingRuleRestoreHelper.ApplyRestoreStyleInfos(x.RestoreInfos, xrObject);
            }
            IList<T> collection = x.Owner.FindItem();
            collection.Insert(x.Index, x.Item);
            return new RemoveItemState<T>(x.Owner, x.Index);
        }

        AddItemState<T> RemoveItem<T>(RemoveItemState<T> x) {
            IList<T> collection = x.Owner.FindItem();
            T item = collection[x.Index];
            FormattingRuleDiagramItem diagramItem = item as FormattingRuleDiagramItem;
            IEnumerable<FormattingRuleRestoreHelper.RestoreInfo> restoreInfos = null;
            if (diagramItem != null) {
                XtraReportDiagramItem reportDiagramItem = (XtraReportDiagramItem)diagramItem.ParentItem();
                FormattingRule xrObject = ((IDiagramItem)diagramItem).GetXRObject<FormattingRule>();
                restoreInfos = FormattingRuleRestoreHelper.CollectRestoreStyleInfos(reportDiagramItem, xrObject);
            }
            AddItemState<T> res = new AddItemState<T>(item, x.Owner, x.Index, restoreInfos ?? Enumerable.Empty<FormattingRuleRestoreHelper.RestoreInfo>());
            if (res.Index < 0) throw new InvalidOperationException();
            collection.RemoveAt(x.Index);
            return res;
        }
        class AddItemState<T> {
            internal readonly T Item;
            internal readonly IItemFinder<IList<T>> Owner;
            internal readonly int Index;
            internal IEnumerable<FormattingRuleRestoreHelper.RestoreInfo> RestoreInfos;
            public AddItemState(T item, IItemFinder<IList<T>> owner, int index, IEnumerable<FormattingRuleRestoreHelper.RestoreInfo> restoreInfos) {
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
