/*
 * The editor of a SQL data source's relations (the Relations row). It offers a relation group per query,
 * listing the relations whose master is that query with their key column conditions (`RelationGroupControl`,
 * `RelationControl`), and the queries' result columns as `Tables`. OK writes the groups' relations back to
 * the edited collection in the editor's transaction, so the edit undoes as one step; Cancel drops it.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using DevExpress.DataAccess.Sql;
using DevExpress.Mvvm.UI.Native;
using DevExpress.Utils;
using DevExpress.Xpf.DataAccess.Native.Editors;
using DevExpress.Xpf.Reports.UserDesigner.Editors.Native;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;
using DevExpress.Xpo.DB;

namespace DevExpress.Xpf.Reports.UserDesigner.Editors {
    public class MasterDetailInfoCollectionUITypeEditor : ReportDesignerSingleSelectionCollectionEditor {
        readonly Dictionary<string, DBTable> tables = new Dictionary<string, DBTable>();
        readonly ObservableCollection<RelationGroup> relationGroups = new ObservableCollection<RelationGroup>();
        SqlDataSource dataSource;

        static MasterDetailInfoCollectionUITypeEditor() {
            DependencyPropertyRegistrator<MasterDetailInfoCollectionUITypeEditor>.New().OverrideDefaultStyleKey();
        }

        public IDictionary<string, DBTable> Tables { get { return tables; } }
        public ObservableCollection<RelationGroup> RelationGroups { get { return relationGroups; } }

        // A condition's column edits decide whether OK is allowed.
        public virtual void UpdateConditionsEvents(JoinEditorItem item) {
            item.PropertyChanged += (s, e) => CommandManager.InvalidateRequerySuggested();
        }

        protected override void OnEditValueChanged() {
            base.OnEditValueChanged();
            var owner = controller == null ? null : controller.GetCollectionOwner() as SqlDataSourceDiagramItem;
            dataSource = owner == null ? null : owner.XRObject;
            LoadRelationGroups();
        }
        void LoadRelationGroups() {
            tables.Clear();
            relationGroups.Clear();
            if(dataSource == null)
                return;
            foreach(ResultTable table in dataSource.ResultSchema) {
                tables[table.Name] = new DBTable(table.Name);
                tables[table.Name].Columns.AddRange(table.Columns);
            }
            foreach(string name in tables.Keys.Concat(dataSource.Relations.Select(x => x.MasterQueryName)).Where(x => x != null).Distinct().ToArray())
                relationGroups.Add(new RelationGroup(name) { IsValid = tables.ContainsKey(name) });
            foreach(MasterDetailInfo info in dataSource.Relations.Where(x => x.MasterQueryName != null)) {
                RelationGroup group = relationGroups.First(x => x.Name == info.MasterQueryName);
                Relation relation = RelationHelper.CreateRelation(info, group.Relations);
                relation.IsValid = tables.Any(x => x.Key == relation.MasterTableName) && tables.Any(x => x.Key == relation.DetailTableName);
                foreach(RelationColumnInfo key in info.KeyColumns) {
                    JoinEditorItem condition = AddCondition(relation, false);
                    condition.LeftColumn = key.ParentKeyColumn;
                    condition.RightColumn = key.NestedKeyColumn;
                }
                AddCondition(relation, true);
                group.Relations.Add(relation);
            }
        }
        JoinEditorItem AddCondition(Relation relation, bool isDeletable) {
            JoinEditorItem item = ConditionControlHelper.CreateEmptyCondition(tables, isDeletable);
            ConditionControlHelper.Setup(item, relation.MasterTableName, relation.DetailTableName);
            relation.Conditions.Add(item);
            UpdateConditionsEvents(item);
            return item;
        }
        static bool IsComplete(JoinEditorItem condition) {
            return !string.IsNullOrEmpty(condition.LeftColumn) && !string.IsNullOrEmpty(condition.RightColumn);
        }

        // Each relation joins two queries by at least one pair of key columns.
        protected override bool Validate() {
            return dataSource != null && relationGroups.SelectMany(x => x.Relations).All(x => x.Conditions.Any(IsComplete));
        }

        internal override void BeforeCommitAction() {
            base.BeforeCommitAction();
            // The field list shows each detail query under its master: the result schema follows the relations,
            // after OK and after its undo and redo.
            XtraReportDiagramItem report = ReportModel;
            Func<SqlDataSource, SqlDataSource> keep = x => x, update = x => { x.RebuildResultSchema(); if(report != null) report.UpdateDataSources(); return x; };
            ITransaction transaction = controller.GetEditorTransaction();
            if(transaction != null)
                transaction.Execute(dataSource, keep, update);
            RemoveAllItems();
            foreach(Relation relation in relationGroups.SelectMany(x => x.Relations)) {
                var info = new MasterDetailInfo(relation.MasterTableName, relation.DetailTableName);
                if(relation.HasCustomName)
                    info.Name = relation.Name;
                info.KeyColumns.AddRange(relation.Conditions.Where(IsComplete).Select(x => new RelationColumnInfo(x.LeftColumn, x.RightColumn)));
                controller.Add(info);
            }
            if(transaction != null)
                transaction.Execute(dataSource, update, keep);
            else
                update(dataSource);
        }
        // Cancel drops the groups' edits.
        internal override void BeforeRollBackAction() {
            base.BeforeRollBackAction();
            LoadRelationGroups();
        }
    }
}
