/*
 * Turns group and sort edits from the report designer's group/sort panel into undoable changes on
 * the active report's bands. Each public operation runs inside a diagram transaction as a chain of
 * steps. Every step has a redo delegate that returns the state its undo needs, and an undo
 * delegate that returns the state the next redo needs. Bands are carried through that state as
 * diagram item finders and looked up again each time a step runs. Adding or removing a header or
 * footer also adds or removes its diagram item. The caller's update action refreshes the panel
 * once the other steps of a change have run.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using DevExpress.Diagram.Core;
using DevExpress.Diagram.Core.InteractiveLayout;
using DevExpress.Diagram.Core.Native;
using DevExpress.Mvvm;
using DevExpress.Mvvm.Native;
using DevExpress.Utils;
using DevExpress.Data.Filtering.Exceptions;
using DevExpress.Xpf.Diagram.Native;
using DevExpress.Xpf.Reports.UserDesigner.Helpers;
using DevExpress.Xpf.Reports.UserDesigner.Native;
using DevExpress.Xpf.Reports.UserDesigner.Native.MoveActions;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;
using DevExpress.XtraReports.Localization;
using DevExpress.XtraReports.UI;
using DevExpress.XtraReports.Native;

namespace DevExpress.Xpf.Reports.UserDesigner.GroupSort.Native {
    /// <summary>
    /// Holds the diagram item of the root report together with the report whose bands are edited,
    /// which can be a different, nested report.
    /// </summary>
    public class GroupSortModifyStrategy {
        /// <summary>
        /// Root diagram item; its Factory maps bands to their diagram items and back.
        /// </summary>
        readonly XtraReportDiagramItem reportModel;
        /// <summary>
        /// Report whose Bands, Groups and OrderedBands every operation reads and changes.
        /// </summary>
        readonly XtraReportBase activeReport;
        protected XtraReportDiagramItem ReportModel { get { return reportModel; } }
        protected XRDiagramControl Diagram { get { return ReportModel.Diagram; } }
        protected XtraReportBase ActiveReport {
            get { return activeReport; }
        }
        /// <summary>
        /// Converts between XRControl bands and diagram item finders, so that transaction state
        /// points to diagram items rather than to band objects.
        /// </summary>
        static class Utils {
            /// <summary>
            /// Builds a finder from the diagram item that the factory returns for the given
            /// control.
            /// </summary>
            public static IItemFinder<IDiagramItem> GetDiagramItemFinder<T>(T item, XtraReportDiagramItem reportModel) where T : XRControl {
                return new DiagramItemFinder(reportModel.Factory.GetModel(item));
            }
            /// <summary>
            /// Resolves the finder again and returns the XRObject behind the item, cast to T.
            /// </summary>
            public static T GetControlFromFinder<T>(IItemFinder<IDiagramItem> finder) where T : XRControl {
                return finder.FindItem().GetXRObject<T>();
            }
        }
        public GroupSortModifyStrategy(XtraReportDiagramItem reportModel, XtraReportBase activeReport) {
            this.reportModel = reportModel;
            this.activeReport = activeReport;
        }
        /// <summary>
        /// Adds a new group header on fieldName; the detail band's current sort fields move in
        /// front of the new field, so with detail sorts [A, B] and field F the header ends up
        /// grouping on [A, B, F].
        /// </summary>
        public void AddGroup(string fieldName, Action updateAction) {
            GuardHelper.ArgumentNotNull(fieldName, "fieldName");
            if(ActiveReport.IsDisposed)
                throw new InvalidOperationException();
            // The new header starts at level -1 so that the ordered insert index is computed
            // before its level is set to 0.
            GroupHeaderBand groupHeader = CreateGroupHeader(fieldName);
            int insertIndex = BandsOrderingHelper.GetOrderedBandIndex(ActiveReport, groupHeader);
            groupHeader.Level = 0;
            ReportModel.Factory.MarkAsNew(groupHeader);
            var groupHeaderItem = ReportModel.Factory.GetModel(groupHeader);
            // The last argument passed here is a predicate that rejects the new header's item.
            Diagram.ExecuteWithUpdateBandLevelsAndSelectionRestore((transaction) => {
                // Calls update only on undo; undo runs the steps backwards, so the refresh comes
                // after the later steps have been reversed.
                transaction.Execute(new {UpdateAction = updateAction}, redo => new { UpdateAction = redo.UpdateAction }, undo => {
                    undo.UpdateAction();
                    return new {UpdateAction = undo.UpdateAction};
                });
                // Puts the header's item into the report container at the ordered index found
                // above.
                AddRemoveDiagramItemActions.AddItems(transaction, Diagram, new ItemAddInfo(groupHeaderItem, GetReportContainer(), insertIndex).Yield());
                var groupHeaderFinder = Utils.GetDiagramItemFinder(groupHeader, ReportModel);
                // The detail band is captured now by finder and resolved again on each redo or
                // undo.
                var detailBandFinder = Utils.GetDiagramItemFinder(ActiveReport.Bands[BandKind.Detail], ReportModel);
                transaction.Execute(new {
                    DetailBandFinder = detailBandFinder,
                    GroupHeaderFinder = groupHeaderFinder,
                    Update = updateAction
                }, redo => {
                    DetailBand detailBand = Utils.GetControlFromFinder<DetailBand>(redo.DetailBandFinder);
                    GroupHeaderBand groupBand = Utils.GetControlFromFinder<GroupHeaderBand>(redo.GroupHeaderFinder);
                    // Keeps a copy of the detail sort fields, which undo adds back to the detail
                    // band.
                    var undo = new {
                        DetailBandFinder = redo.DetailBandFinder,
                        GroupHeaderFinder = redo.GroupHeaderFinder,
                        SortFields = detailBand.SortFields.ToArray(),
                        Update = redo.Update
                    };
                    // Inserting at index i keeps the original order of the detail sorts ahead of
                    // the header's own field.
                    for(int i = 0; i < undo.SortFields.Length; i++)
                        groupBand.GroupFields.Insert(i, undo.SortFields[i]);
                    // Sets the level to 0 again after the fields are copied.
                    groupBand.Level = 0;
                    redo.Update();
                    return undo;
                }, undo => {
                    DetailBand detailBand = Utils.GetControlFromFinder<DetailBand>(undo.DetailBandFinder);
                    // Hands the saved sort fields back to the detail band; the header's item is
                    // removed by undoing the earlier add step.
                    detailBand.SortFields.AddRange(undo.SortFields);
                    return new {
                        DetailBandFinder = undo.DetailBandFinder,
                        GroupHeaderFinder = undo.GroupHeaderFinder,
                        Update = updateAction
                    };
                });
            }, item => item != groupHeaderItem);
        }
        /// <summary>
        /// The header has no level yet when it is returned; -1 is written through SetLevelCore.
        /// </summary>
        GroupHeaderBand CreateGroupHeader(string fieldName) {
            GroupHeaderBand groupHeader = new GroupHeaderBand();
            groupHeader.GroupFields.Add(new GroupField(fieldName));
            groupHeader.SetLevelCore(-1);
            return groupHeader;
        }
        /// <summary>
        /// Appends a sort on fieldName to the end of the detail band's sort list.
        /// </summary>
        public void AddSort(string fieldName, Action updateAction) {
            GuardHelper.ArgumentNotNull(fieldName, "bindingData");
            if(ActiveReport.IsDisposed)
                throw new InvalidOperationException();
            // Only the finder is stored for the detail band, so redo and undo always act on the
            // band the diagram resolves at that moment.
            var redoState = new {
                DetailBandFinder = Utils.GetDiagramItemFinder(ActiveReport.Bands[BandKind.Detail], ReportModel),
                FieldName = fieldName,
                Update = updateAction
            };
            Diagram.ExecuteWithSelectionRestore(transaction => transaction.Execute(redoState, redo => {
                DetailBand detailBand = Utils.GetControlFromFinder<DetailBand>(redo.DetailBandFinder);
                var field = new GroupField(fieldName);
                // Added at the end, so IndexOf returns the last index; with two existing sorts the
                // new one is at index 2.
                detailBand.SortFieldsInternal.Add(field);
                redo.Update();
                return new {
                    DetailBandFinder = redo.DetailBandFinder,
                    Index = detailBand.SortFieldsInternal.IndexOf(field), Update = redo.Update
                };
            }, undo => {
                // Undo removes by the index saved at redo and hands the field's name back in the
                // state for the next redo.
                DetailBand detailBand = Utils.GetControlFromFinder<DetailBand>(undo.DetailBandFinder);
                var field = detailBand.SortFieldsInternal[undo.Index];
                detailBand.SortFieldsInternal.Remove(field);
                undo.Update();
                return new {
                    DetailBandFinder = undo.DetailBandFinder,
                    FieldName = field.FieldName,
                    Update = undo.Update
                };
            }));
        }
        /// <summary>
        /// Renames a group or sort field through an undoable property set; the field is located
        /// through a FakeFinder built from the field itself.
        /// </summary>
        public void ChangeField(GroupField field, string fieldName, Action update) {
            ExecuteWithUpdate(transaction => transaction.SetProperty(fieldName, field,
                x => x.FieldName, x => new FakeFinder<GroupField>(x)), update);
        }
        /// <summary>
        /// Changes a field's sort order by the same property-set path as ChangeField.
        /// </summary>
        public void ChangeSortOrder(GroupField field, XRColumnSortOrder sortOrder, Action update) {
            ExecuteWithUpdate(transaction => transaction.SetProperty(sortOrder, field,
                x => x.SortOrder, x => new FakeFinder<GroupField>(x)), update);
        }
        // The panel is listed again once the change is done, undone or redone (undo runs the steps back).
        void ExecuteWithUpdate(Action<ITransaction> action, Action update) {
            // Both update steps wrap the action in one undo unit.
            Diagram.UndoManager.Execute(transaction => {
                // This step is a no-op on redo and calls update on undo; since undo goes last to
                // first, it refreshes after the action is reversed.
                transaction.Execute(update, x => x, x => { x(); return x; });
                action(transaction);
                // This step calls update on redo after the action and is a no-op on undo.
                transaction.Execute(update, x => { x(); return x; }, x => x);
            });
        }
        /// <summary>
        /// Moving an item up is done as moving its parent, the item directly above, down one place;
        /// Single throws unless exactly one item has that Id.
        /// </summary>
        public void MoveUp(GroupSortItem item, ICollection<GroupSortItem> items, Action update) {
            GroupSortItem nextItem = items.Single(x => x.Id == item.ParentId);
            MoveDown(nextItem, items, update);
        }
        /// <summary>
        /// Swaps the item with the item below it, the one whose ParentId is item.Id, picking one of
        /// four band moves from whether each shows a header. A following item must exist, because
        /// nextItem is used without a null check.
        /// </summary>
        public void MoveDown(GroupSortItem item, ICollection<GroupSortItem> items, Action updateAction) {
            GroupSortItem nextItem = items.FirstOrDefault(x => x.ParentId == item.Id);
            // Header followed by header: the two group bands swap places. Header followed by a
            // sort: the sort moves into the header's band. Sort followed by a header: the sort
            // moves to the band after that header. Sort followed by sort: they swap inside one
            // band.
            if(item.ShowHeader && nextItem.ShowHeader)
                ReplaceGroups(item, nextItem, updateAction);
            else if(item.ShowHeader && !nextItem.ShowHeader)
                ReplaceGroupAndSort(item.GroupField.Band, nextItem.GroupField, updateAction);
            else if(!item.ShowHeader && nextItem.ShowHeader)
                ReplaceSortAndGroup(GetNextBand(nextItem, items), item.GroupField, updateAction);
            else if(!item.ShowHeader && !nextItem.ShowHeader)
                ReplaceSorts(item.GroupField, updateAction);
        }
        /// <summary>
        /// Swaps a sort field with the one after it in the same band; when it is already last,
        /// nothing is recorded.
        /// </summary>
        void ReplaceSorts(GroupField currentSortField, Action update) {
            var redoState = new {
                BandFinder = Utils.GetDiagramItemFinder(currentSortField.Band, ReportModel),
                Index = currentSortField.Band.SortFieldsInternal.IndexOf(currentSortField),
                Update = update
            };
            // With three fields and Index 2, 3 is not less than 3, so the move is skipped.
            if(redoState.Index+1 < currentSortField.Band.SortFieldsInternal.Count) {
                Diagram.ExecuteWithSelectionRestore(transaction => transaction.Execute(redoState, redo => {
                    Band band = Utils.GetControlFromFinder<Band>(redo.BandFinder);
                    GroupField item = band.SortFieldsInternal[redo.Index];
                    // Removing first and inserting at Index+1 swaps neighbours: [A, B, C] with
                    // Index 0 becomes [B, A, C]. The returned Index 1 lets undo move A back to 0.
                    band.SortFieldsInternal.RemoveAt(redo.Index);
                    band.SortFieldsInternal.Insert(redo.Index + 1, item);
                    redo.Update();
                    return new { BandFinder = redo.BandFinder, Index = redo.Index + 1, Update = redo.Update };
                }, undo => {
                    Band band = Utils.GetControlFromFinder<Band>(undo.BandFinder);
                    GroupField item = band.SortFieldsInternal[undo.Index];
                    band.SortFieldsInternal.RemoveAt(undo.Index);
                    band.SortFieldsInternal.Insert(undo.Index - 1, item);
                    undo.Update();
                    return new { BandFinder = undo.BandFinder, Index = undo.Index - 1, Update = undo.Update };
                }));
            }
        }
        /// <summary>
        /// Moves the first field of the band below into the header's band, ahead of the header's
        /// last field, which is the one shown as its header.
        /// </summary>
        void ReplaceGroupAndSort(Band destinationBand, GroupField field, Action update) {
            var redoState = new {
                GroupBandFinder = Utils.GetDiagramItemFinder(destinationBand, ReportModel),
                SortBandFinder = Utils.GetDiagramItemFinder(field.Band, ReportModel),
                Update = update
            };
            Diagram.ExecuteWithSelectionRestore(transaction => transaction.Execute(redoState, redo => {
                Band groupBand = Utils.GetControlFromFinder<Band>(redo.GroupBandFinder);
                Band sortedBand = Utils.GetControlFromFinder<Band>(redo.SortBandFinder);
                // Count-1 places the field just before the header band's last field: header [X]
                // and next band [S, T] give header [S, X].
                groupBand.SortFieldsInternal.Insert(groupBand.SortFieldsInternal.Count - 1, sortedBand.SortFieldsInternal[0]);
                redo.Update();
                return new {
                    GroupBandFinder = redo.GroupBandFinder,
                    SortBandFinder = redo.SortBandFinder,
                    Update = redo.Update
                };
            }, undo => {
                Band groupBand = Utils.GetControlFromFinder<Band>(undo.GroupBandFinder);
                Band sortedBand = Utils.GetControlFromFinder<Band>(undo.SortBandFinder);
                // Count-2 is the field that redo put before the last one; undo inserts it at
                // position 0 of the band it came from.
                sortedBand.SortFieldsInternal.Insert(0, groupBand.SortFieldsInternal[groupBand.SortFieldsInternal.Count - 2]);
                undo.Update();
                return new {
                    GroupBandFinder = undo.GroupBandFinder,
                    SortBandFinder = undo.SortBandFinder,
                    Update = undo.Update
                };
            }));
        }
        /// <summary>
        /// Moves the field that sits just before a band's header field to the front of the band
        /// that follows, which is the next group band or else the detail band.
        /// </summary>
        void ReplaceSortAndGroup(Band nextBand, GroupField currentSortField, Action update) {
            var redoState = new {
                NextBandFinder = Utils.GetDiagramItemFinder(nextBand, ReportModel),
                SortBandFinder = Utils.GetDiagramItemFinder(currentSortField.Band, ReportModel),
                Update = update
            };
            Diagram.ExecuteWithSelectionRestore(transaction => transaction.Execute(redoState, redo => {
                Band nextBand1 = Utils.GetControlFromFinder<Band>(redo.NextBandFinder);
                Band sortBand = Utils.GetControlFromFinder<Band>(redo.SortBandFinder);
                // Take(Count-1).Last() is the second-to-last field: in [A, S, G] with G as the
                // header field, S goes to index 0 of the next band.
                nextBand1.SortFieldsInternal.Insert(0, sortBand.SortFieldsInternal.Take(sortBand.SortFieldsInternal.Count - 1).Last());
                redo.Update();
                // The finders are swapped in the returned state, so undo takes the first field of
                // the band that received S and inserts it back before the last field of the band
                // it came from.
                return new {
                    SortBandFinder = redo.NextBandFinder,
                    PreviosBandFinder = redo.SortBandFinder,
                    Update = redo.Update
                };
            }, undo => {
                Band nextBand1 = Utils.GetControlFromFinder<Band>(undo.PreviosBandFinder);
                Band sortBand = Utils.GetControlFromFinder<Band>(undo.SortBandFinder);
                nextBand1.SortFieldsInternal.Insert(nextBand1.SortFieldsInternal.Count - 1, sortBand.SortFieldsInternal[0]);
                undo.Update();
                return new {
                    NextBandFinder = undo.SortBandFinder,
                    SortBandFinder = undo.PreviosBandFinder,
                    Update = undo.Update
                };
            }));
        }
        /// <summary>
        /// Swaps two adjacent group headers: the fields of the upper band, apart from its last one,
        /// move to the front of the lower band, whose diagram item is then placed at the upper
        /// band's index.
        /// </summary>
        void ReplaceGroups(GroupSortItem group, GroupSortItem nextGroup, Action updateAction) {
            IXRDiagramContainer container = GetReportContainer();
            XRDiagramItem groupItem = ReportModel.Factory.GetModel(group.GroupField.Band);
            // Read before the transaction so that the lower band's item can be put back at the
            // position the upper band's item holds now.
            int insertIndex = container.NestedItems.IndexOf(groupItem);
            XRDiagramItem nextBandItem = ReportModel.Factory.GetModel(nextGroup.GroupField.Band);
            // Each step's state swaps the two finders, so redo and undo always pass the band that
            // gives up fields first.
            var redoState = new { GroupBandFinder = Utils.GetDiagramItemFinder(group.GroupField.Band, ReportModel), PreviosBandFinder = Utils.GetDiagramItemFinder(nextGroup.GroupField.Band, reportModel), Update = updateAction };
            Diagram.ExecuteWithUpdateBandLevelsAndSelectionRestore((transaction) => {
                transaction.Execute(redoState, redo => {
                    ReplaceGroupsCore(redo.GroupBandFinder, redo.PreviosBandFinder);
                    return new { GroupBandFinder = redo.PreviosBandFinder, PreviosBandFinder = redo.GroupBandFinder, Update = redo.Update };
                }, undo => {
                    // Undo also copies the receiving band's level onto the band that gives up its
                    // fields.
                    ReplaceGroupsCore(undo.GroupBandFinder, undo.PreviosBandFinder, true);
                    undo.Update();
                    return new { GroupBandFinder = undo.PreviosBandFinder, PreviosBandFinder = undo.GroupBandFinder, Update = undo.Update };
                });
                // Removing the lower band's item and adding it again at insertIndex moves it above
                // the upper band.
                AddRemoveDiagramItemActions.RemoveItem(transaction, nextBandItem);
                AddRemoveDiagramItemActions.AddItems(transaction, Diagram, new ItemAddInfo(nextBandItem, container, insertIndex).Yield());
                // The refresh runs on redo after the fields and items have moved; on undo the
                // first step refreshes instead, since it is undone last.
                transaction.Execute(new { Update = updateAction}, redo => {
                    redo.Update();
                    return new { Update = redo.Update };
                }, undo => new { Update = undo.Update });
            });
        }
        /// <summary>
        /// Inserts every field of first except its last one at the front of second, keeping their
        /// order; with first [A, B, G] and second [H], second gets A at 0 and B at 1, giving [A, B,
        /// H].
        /// </summary>
        void ReplaceGroupsCore(IItemFinder<IDiagramItem> first, IItemFinder<IDiagramItem> second, bool replaceLevels = false) {
            Band groupBand = Utils.GetControlFromFinder<Band>(first);
            Band sortedBand = Utils.GetControlFromFinder<Band>(second);
            GroupField[] groupFields = Enumerable.ToArray(groupBand.SortFieldsInternal.Take(groupBand.SortFieldsInternal.Count - 1));
            for(int i = 0; i < groupFields.Length; i++)
                sortedBand.SortFieldsInternal.Insert(i, groupFields[i]);
            // When asked, gives first the level that second holds now.
            if(replaceLevels)
                groupBand.LevelInternal = sortedBand.LevelInternal;
        }
        /// <summary>
        /// Finds the band that follows the band of item in the panel list, or the detail band when
        /// none follows.
        /// </summary>
        Band GetNextBand(GroupSortItem item, ICollection<GroupSortItem> items) {
            Band band = GetNextBandCore(item, items);
            return band ?? ActiveReport.Bands[BandKind.Detail];
        }
        /// <summary>
        /// Walks items by Id+1 from item until one sits in a different band; it returns null when
        /// the walk runs past the last Id.
        /// </summary>
        Band GetNextBandCore(GroupSortItem item, ICollection<GroupSortItem> items) {
            GroupSortItem nextItem = items.FirstOrDefault(x => x.Id == item.Id + 1);
            if(nextItem != null) {
                if(item.GroupField.Band != nextItem.GroupField.Band)
                    return nextItem.GroupField.Band;
                return GetNextBandCore(nextItem, items);
            }
            return null;
        }
        /// <summary>
        /// Asks for confirmation only when the item's group header or footer holds controls; fields
        /// that are not in a group band can always be removed.
        /// </summary>
        public bool CanRemove(GroupSortItem item, Action<Action<IMessageBoxService>> doWithMessageBoxService) {
            bool canRemove = true;
            XRGroup group = GetGroup(ActiveReport, item.GroupField);
            // GetGroup returns null for fields whose band is not a group band, such as detail
            // sorts.
            if(group == null)
                return true;
            // canRemove starts true, so it stays true unless the callback runs and the answer is
            // not Yes.
            if(BandContainsControls(@group.Header) || BandContainsControls(group.Footer))
                doWithMessageBoxService(x => {
                    canRemove = ShowRemoveWarning(x) == MessageResult.Yes;
                });
            return canRemove;
        }
        /// <summary>
        /// Removes a group: its fields apart from the last move to the front of the next group's
        /// band, or of the detail band when nextGroupField is null, and the header and footer items
        /// are removed.
        /// </summary>
        public void RemoveGroup(GroupField field, GroupField nextGroupField, Action updateAction) {
            IXRDiagramContainer container = GetReportContainer();
            XRGroup fieldGroup = GetGroup(field.Band.Report, field);
            // FooterBandFinder is null when the group has no footer. The group's position in
            // Groups and the header level are saved so that undo can rebuild them.
            var redoState = new { BandFinder = Utils.GetDiagramItemFinder(field.Band, ReportModel), FooterBandFinder = fieldGroup.Footer.With(x => Utils.GetDiagramItemFinder(x, ReportModel)), 
                BandLevel = field.Band.LevelInternal, NextBandFinder = Utils.GetDiagramItemFinder(nextGroupField.Return(x => x.Band, () => ActiveReport.Bands[BandKind.Detail]), ReportModel), GroupIndex = field.Band.Report.Groups.IndexOf(fieldGroup), Update = updateAction };
            Diagram.ExecuteWithSelectionRestore(transaction => {
                // This step reads the group at GroupIndex, so it comes ahead of the item removals
                // below.
                transaction.Execute(redoState, redo => {
                    var nextBand = Utils.GetControlFromFinder<Band>(redo.NextBandFinder);
                    var groupFields = nextBand.Report.Groups[redo.GroupIndex].GroupFields.ToArray();
                    // The loop stops at Length-1, so the group's last field is dropped; [A, B, G]
                    // passes A and B to the next band and FieldsCount becomes 2.
                    for(int i = 0; i < groupFields.Length - 1; i++) {
                        nextBand.SortFieldsInternal.Insert(i, groupFields[i]);
                    }
                    return new { BandFinder = redo.BandFinder, FooterBandFinder = redo.FooterBandFinder,
                        BandLevel = redo.BandLevel, NextBandFinder = redo.NextBandFinder, FieldsCount = groupFields.Length - 1, GroupIndex = redo.GroupIndex, Update = redo.Update
                    };
                }, undo => {
                    // The header and footer come back from undoing the item removals first; this
                    // step then returns the fields and levels.
                    var header = Utils.GetControlFromFinder<Band>(undo.BandFinder);
                    Band footer = undo.FooterBandFinder.With(x => Utils.GetControlFromFinder<Band>(x));
                    var nextBand = Utils.GetControlFromFinder<Band>(undo.NextBandFinder);
                    // Take then Reverse then insert at 0 puts the moved fields back in their
                    // original order ahead of the header's own field.
                    var groupFields = nextBand.SortFieldsInternal.Take(undo.FieldsCount).Reverse().ToArray();
                    groupFields.ForEach(x => header.SortFieldsInternal.Insert(0, x));
                    header.LevelInternal = undo.BandLevel;
                    footer.Do(x => x.LevelInternal = undo.BandLevel);
                    undo.Update();
                    return new { BandFinder = undo.BandFinder, FooterBandFinder = undo.FooterBandFinder,
                        BandLevel = header.LevelInternal, NextBandFinder = undo.NextBandFinder, GroupIndex = undo.GroupIndex, Update = undo.Update
                    };
                });
                // The footer item is removed only when the group has one.
                AddRemoveDiagramItemActions.RemoveItem(transaction, ReportModel.Factory.GetModel(field.Band));
                fieldGroup.Footer.Do(x => AddRemoveDiagramItemActions.RemoveItem(transaction, ReportModel.Factory.GetModel(x)));
                transaction.Execute(new { Update = updateAction}, redo => {
                    redo.Update();
                    return new { Update = redo.Update };
                }, undo => new { Update = undo.Update });
            }, RestoreSelectionInfo.RestoreSpecificItems(new IXRDiagramContainer[] { container }));
        }
        /// <summary>
        /// Removes a sort field and keeps its index, name and order, so that undo can insert an
        /// equal field at the same spot.
        /// </summary>
        public void RemoveSort(GroupField field, Action updateAction) {
            Diagram.ExecuteWithSelectionRestore((transaction) => {
                // The index is read when the transaction starts, before anything is removed.
                var redoState = new { BandFinder = Utils.GetDiagramItemFinder(field.Band, ReportModel), FieldIndex = field.Band.SortFieldsInternal.IndexOf(field), Update = updateAction };
                transaction.Execute(redoState, redo => {
                    var band = Utils.GetControlFromFinder<Band>(redo.BandFinder);
                    var groupField = band.SortFieldsInternal[redo.FieldIndex];
                    band.SortFieldsInternal.Remove(groupField);
                    redo.Update();
                    return new {
                        BandFinder = redo.BandFinder, FieldIndex = redo.FieldIndex,
                        FieldName = groupField.FieldName, Sort = groupField.SortOrder, Update = redo.Update
                    };
                }, undo => {
                    var band = Utils.GetControlFromFinder<Band>(undo.BandFinder);
                    // Undo inserts a new GroupField rebuilt from the saved name and order rather
                    // than the removed object.
                    var groupField = new GroupField(undo.FieldName, undo.Sort);
                    band.SortFieldsInternal.Insert(undo.FieldIndex, groupField);
                    undo.Update();
                    return new {
                        BandFinder = undo.BandFinder, FieldIndex = undo.FieldIndex, Update = undo.Update
                    };
                });
            });
        }
        /// <summary>
        /// Turns a sort field into a group: a new header is put in place of the field's band, one
        /// level below it, and it takes the fields up to and including this one.
        /// </summary>
        public void ShowHeader(GroupField field, Action update) {
            var group = GetGroup(ActiveReport, field);
            GroupHeaderBand groupHeader = new GroupHeaderBand();
            Band fieldBand = field.Band;
            int index = field.Index;
            // The header is added to the diagram first and its level is set as a separate undoable
            // property change.
            ReportModel.Factory.MarkAsNew(groupHeader);
            XRDiagramItem groupHeaderItem = ReportModel.Factory.GetModel(groupHeader);
            Diagram.ExecuteWithUpdateBandLevelsAndSelectionRestore(transaction => {
                transaction.Execute(new { Update = update }, redo => new { Update = redo.Update }, undo => {
                    undo.Update();
                    return new { Update = undo.Update };
                });
                // The new item goes at the index the field's band holds in OrderedBands, so it
                // sits in front of that band.
                AddRemoveDiagramItemActions.AddItems(transaction, Diagram, new ItemAddInfo(groupHeaderItem, GetReportContainer(), ActiveReport.OrderedBands.IndexOf(field.Band)).Yield());
                PropertyDescriptor property = PropertyDescriptorHelper.GetProperty((GroupHeaderBand x) => x.Level);
                // Gives the header the field band's level plus one through a property set, so the
                // level is undone as well.
                transaction.SetProperty(field.Band.LevelInternal + 1, groupHeader, property, x => new FakeFinder<GroupHeaderBand>(x));
                // FieldsCount is the field's index plus one: for field B in [A, B, C] it is 2, and
                // A and B move.
                var redoState = new { CurrentBandFinder = Utils.GetDiagramItemFinder(fieldBand, ReportModel), GroupFinder = (IItemFinder<IDiagramItem>)new DiagramItemFinder(groupHeaderItem), FieldsCount = field.Index + 1, Update = update };
                transaction.Execute(redoState, redo => {
                    Band currentBand = Utils.GetControlFromFinder<Band>(redo.CurrentBandFinder);
                    GroupHeaderBand groupBand = Utils.GetControlFromFinder<GroupHeaderBand>(redo.GroupFinder);
                    // Reversing and inserting each at 0 keeps the order, so [A, B] arrive as [A,
                    // B] at the front of GroupFields.
                    currentBand.SortFieldsInternal.Take(redo.FieldsCount).Reverse().ForEach(x => groupBand.GroupFields.Insert(0, x));
                    redo.Update();
                    return new { GroupFinder = redo.GroupFinder, CurrentBandFinder = redo.CurrentBandFinder, Update = redo.Update };
                }, undo => {
                    Band currentBand = Utils.GetControlFromFinder<Band>(undo.CurrentBandFinder);
                    GroupHeaderBand groupBand = Utils.GetControlFromFinder<GroupHeaderBand>(undo.GroupFinder);
                    // The header's current field count is saved before the fields go back, so the
                    // next redo moves the same number again.
                    var newState = new { CurrentBandFinder = undo.CurrentBandFinder, GroupFinder = undo.GroupFinder, FieldsCount = groupBand.GroupFields.Count, Update = undo.Update };
                    groupBand.GroupFields.Reverse().ForEach(x => currentBand.SortFieldsInternal.Insert(0, x));
                    return newState;
                });
            });
        }
        /// <summary>
        /// Turns a group into plain sorts: all of the header band's fields move to the front of the
        /// next group's band, or of the detail band, and the header and footer items are removed.
        /// </summary>
        public void HideHeader(GroupField groupField, GroupField nextGroupField, Action<Action<IMessageBoxService>> doWithMessageBoxService, Action update) {
            GroupHeaderBand groupHeaderBand = groupField.Band as GroupHeaderBand;
            GroupFooterBand footerBand = GetGroup(ActiveReport, groupField).Footer;
            // If the band holds controls and the user answers No, only update runs, which
            // refreshes the panel without a change.
            if(!CanHideBand(groupHeaderBand, doWithMessageBoxService)) {
                update();
                return;
            }
            // The destination falls back to the detail band when nextGroupField is null.
            var redoState = new {
                CurrentBandFinder = Utils.GetDiagramItemFinder(groupField.Band, ReportModel),
                DestinationBandFinder = Utils.GetDiagramItemFinder(nextGroupField.With(x => x.Band) ?? ActiveReport.Bands[BandKind.Detail], ReportModel),
                BandLevel = groupField.Band.LevelInternal,
                Update = update
            };
            Diagram.ExecuteWithUpdateBandLevelsAndSelectionRestore((transaction) => {
                transaction.Execute(redoState, redo => {
                    Band currentBand = Utils.GetControlFromFinder<Band>(redo.CurrentBandFinder);
                    int fieldsCount = currentBand.SortFieldsInternal.Count;
                    Band destinationBand = Utils.GetControlFromFinder<Band>(redo.DestinationBandFinder);
                    // Every field of the header band moves, including its last one, and in the
                    // same order, so [A, G] ahead of detail [S] gives [A, G, S].
                    currentBand.SortFieldsInternal.Reverse().ForEach(x => destinationBand.SortFieldsInternal.Insert(0, x));
                    return new { CurrentBandFinder = redo.CurrentBandFinder, DestinationBandFinder = redo.DestinationBandFinder, FieldsCount = fieldsCount, BandLevel = redo.BandLevel, Update = redo.Update };
                }, undo => {
                    Band currentBand = Utils.GetControlFromFinder<Band>(undo.CurrentBandFinder);
                    Band destinationBand = Utils.GetControlFromFinder<Band>(undo.DestinationBandFinder);
                    // Undo takes back exactly FieldsCount fields from the front of the destination
                    // band and restores the header's level.
                    destinationBand.SortFieldsInternal.Take(undo.FieldsCount).Reverse().ForEach(x => currentBand.SortFieldsInternal.Insert(0, x));
                    currentBand.LevelInternal = undo.BandLevel;
                    undo.Update();
                    return new { CurrentBandFinder = undo.CurrentBandFinder, DestinationBandFinder = undo.DestinationBandFinder, BandLevel = undo.BandLevel, Update = undo.Update };
                });
                // The header item is removed after its fields have moved; the footer item is
                // removed only if a footer exists.
                AddRemoveDiagramItemActions.RemoveItem(transaction, ReportModel.Factory.GetModel(groupHeaderBand));
                footerBand.Do(x => AddRemoveDiagramItemActions.RemoveItem(transaction, ReportModel.Factory.GetModel(x)));
                transaction.Execute(new { Update = update}, redo => {
                    redo.Update();
                    return new { Update = redo.Update };
                }, undo => new { Update = undo.Update });
            });
        }
        /// <summary>
        /// Adds a footer to the field's group at the same level as its header; if the field is not
        /// in a group band, it only refreshes.
        /// </summary>
        public void ShowFooter(GroupField field, Action update) {
            XRGroup group = GetGroup(ActiveReport, field);
            if(group == null) {
                update();
                return;
            }
            GroupFooterBand groupFooter = new GroupFooterBand();
            // The level is set before the insert index is computed, so ordering can place the
            // footer for this group.
            groupFooter.LevelInternal = field.Band.LevelInternal;
            // Computed once, before the transaction, and then used to add the item.
            int insertIndex = BandsOrderingHelper.GetOrderedBandIndex(ActiveReport, groupFooter);
            ReportModel.Factory.MarkAsNew(groupFooter);
            XRDiagramItem diagramItem = ReportModel.Factory.GetModel(groupFooter);
            Diagram.ExecuteWithUpdateBandLevelsAndSelectionRestore(transaction => {
                transaction.Execute(new { Update = update }, redo => new { Update = redo.Update }, undo => {
                    undo.Update();
                    return new { Update = undo.Update };
                });
                AddRemoveDiagramItemActions.AddItems(transaction, Diagram, new ItemAddInfo(diagramItem, GetReportContainer(), insertIndex).Yield());
                var redoState = new { BandFinder = Utils.GetDiagramItemFinder(groupFooter, ReportModel), Level = field.Band.LevelInternal, Update = update };
                // This step writes the level again after the item is added, on redo only; undo
                // leaves it to the removal of the item.
                transaction.Execute(redoState, redo => {
                    Band controlFromFinder = Utils.GetControlFromFinder<Band>(redo.BandFinder);
                    controlFromFinder.LevelInternal = redo.Level;
                    redo.Update();
                    return new { BandFinder = redo.BandFinder, Level = redo.Level, Update = redo.Update };
                }, undo => new { BandFinder = undo.BandFinder, Level = undo.Level, Update = undo.Update });
            }, null);
        }
        /// <summary>
        /// Removes the group's footer after the same confirmation check as for a header; when there
        /// is no group, or the user declines, it only refreshes.
        /// </summary>
        public void HideFooter(GroupField field, Action<Action<IMessageBoxService>> doWithMessageBoxService, Action update) {
            XRGroup group = GetGroup(ActiveReport, field);
            if(group == null) {
                update();
                return;
            }
            if(CanHideBand(group.Footer, doWithMessageBoxService)) {
                var redoState = new { Finder = Utils.GetDiagramItemFinder(group.Footer, ReportModel), Level = group.Footer.Level, Update = update };
                Diagram.ExecuteWithUpdateBandLevelsAndSelectionRestore(transaction => {
                    // A no-op on redo; on undo it runs after the item is re-added and puts back
                    // the footer's saved level before refreshing.
                    transaction.Execute(redoState, redo => new { Finder = redo.Finder, Level = redo.Level, Update = redo.Update }, undo => {
                        Band band = Utils.GetControlFromFinder<Band>(undo.Finder);
                        band.LevelInternal = undo.Level;
                        undo.Update();
                        return new { Finder = undo.Finder, Level = undo.Level, Update = undo.Update };
                    });
                    // Takes the footer's item out of the diagram; the refresh step follows it.
                    AddRemoveDiagramItemActions.RemoveItem(transaction, ReportModel.Factory.GetModel(group.Footer));
                    transaction.Execute(new { Update = update }, redo => {
                        redo.Update();
                        return new { Update = redo.Update };
                    }, undo => new { Update = undo.Update });
                });
            } else
                update();
        }
        /// <summary>
        /// Returns false only when the band holds controls and the user does not confirm the
        /// warning; a null band counts as empty.
        /// </summary>
        bool CanHideBand(GroupBand band, Action<Action<IMessageBoxService>> doWithMessageBoxService) {
            bool canRemove = true;
            if(BandContainsControls(band))
                doWithMessageBoxService(x => {
                    canRemove = ShowRemoveWarning(x) == MessageResult.Yes;
                });
            return canRemove;
        }
        /// <summary>
        /// Strips the data member prefix from a binding path: with "Orders" and "Orders.Total" it
        /// returns "Total". When both are the same it returns null, and otherwise the path is
        /// returned unchanged.
        /// </summary>
        internal static string GetValidFieldName(string dataSourceMember, string bindingMember) {
            if(!String.IsNullOrEmpty(dataSourceMember) && bindingMember.StartsWith(dataSourceMember + "."))
                return bindingMember.Substring(dataSourceMember.Length + 1);
            else if(dataSourceMember == bindingMember)
                return null;
            return bindingMember;
        }
        /// <summary>
        /// Finds the XRGroup whose header or footer is the field's band, using
        /// Groups.FindGroupByBand; when the band is not a GroupBand the fallback gives null.
        /// </summary>
        public static XRGroup GetGroup(XtraReportBase activeReport, GroupField field) {
            return (field.Band as GroupBand).Return(activeReport.Groups.FindGroupByBand, () => null);
        }
        /// <summary>
        /// New bands go into the active report's own diagram item when that report is not the root
        /// report, and into the root model otherwise.
        /// </summary>
        protected IXRDiagramContainer GetReportContainer() {
            if(!Equals(ActiveReport, ReportModel.XRObject)) {
                XRDiagramItem activeReportModel = ReportModel.Factory.GetModel(ActiveReport);
                return (IXRDiagramContainer)activeReportModel;
            }
            return ReportModel;
        }
        /// <summary>
        /// A null band or a null control collection counts as having no controls.
        /// </summary>
        protected static bool BandContainsControls(Band band) {
            return band != null && band.Controls != null && band.Controls.Count > 0;
        }
        /// <summary>
        /// Shows the localized Yes/No warning about child controls and returns the user's answer.
        /// </summary>
        protected static MessageResult ShowRemoveWarning(IMessageBoxService message) {
            return message.ShowMessage(ReportLocalizer.GetString(ReportStringId.UD_MessageThereAreChildControls),
                ReportLocalizer.GetString(ReportStringId.UD_DeleteWithContentsLabel), MessageButton.YesNo, MessageIcon.Warning);
        }
    }
}
