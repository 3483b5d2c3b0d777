/*
 * A templated control for one relation group. Its caption is the master query's name, its
 * `ItemsSource` holds that group's relations, and `Owner` is the collection editor that supplies
 * tables and the other groups. Setting `Owner` builds a context menu with one entry per other
 * group. Choosing an entry creates a relation from this master to that detail, seeds it with two
 * conditions and appends it. `RemoveCommand` deletes a relation. Both edits happen only when
 * `ItemsSource` is a mutable `IList<Relation>`.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using DevExpress.Xpf.DataAccess.Native.Editors;
using DevExpress.Mvvm.UI.Native;
using DevExpress.Mvvm;
using DevExpress.Mvvm.Native;
using System.Collections;
using System.Linq;
using DevExpress.DataAccess.Sql;

namespace DevExpress.Xpf.Reports.UserDesigner.Editors.Native {
    public class RelationGroupControl : Control {
        public static readonly DependencyProperty ItemsSourceProperty;
        public static readonly DependencyProperty CaptionProperty;
        public static readonly DependencyProperty OwnerProperty;
        public static readonly DependencyProperty IsValidProperty;
        public static readonly DependencyProperty MenuItemsProperty;
        static readonly DependencyPropertyKey MenuItemsPropertyKey;
        readonly ICommand<Relation> removeCommand;

        /// <summary>
        /// `Owner` gets a change callback that rebuilds the menu. `MenuItems` is registered
        /// read-only through a key, so only this class can set it.
        /// </summary>
        static RelationGroupControl() {
            DependencyPropertyRegistrator<RelationGroupControl>.New()
                .Register(d => d.ItemsSource, out ItemsSourceProperty, null)
                .Register(d => d.Caption, out CaptionProperty, null)
                .Register(d => d.Owner, out OwnerProperty, null, d => d.OnOwnerChanged())
                .Register(d => d.IsValid, out IsValidProperty, false)
                .RegisterReadOnly(d => d.MenuItems, out MenuItemsPropertyKey, out MenuItemsProperty, null)
                .OverrideDefaultStyleKey();
        }

        public RelationGroupControl() {
            this.removeCommand = DelegateCommandFactory.Create<Relation>(Remove);
        }

        public ICommand<Relation> RemoveCommand { get { return removeCommand; } }

        public IEnumerable<Relation> ItemsSource {
            get { return (IEnumerable<Relation>)GetValue(ItemsSourceProperty); }
            set { SetValue(ItemsSourceProperty, value); }
        }

        public string Caption {
            get { return (string)GetValue(CaptionProperty); }
            set { SetValue(CaptionProperty, value); }
        }

        public MasterDetailInfoCollectionUITypeEditor Owner {
            get { return (MasterDetailInfoCollectionUITypeEditor)GetValue(OwnerProperty); }
            set { SetValue(OwnerProperty, value); }
        }

        /// <summary>
        /// The menu is rebuilt only when `Owner` changes, not when `Caption` changes. The group
        /// named like this control's caption is left out, so a query is never offered as its own
        /// detail. With groups "A", "B" and "C" and the caption "A", the menu offers "B" and "C".
        /// </summary>
        void OnOwnerChanged() {
            if(Owner != null) {
                string[] names = Owner.RelationGroups.Select(x => x.Name).Where(x => x != Caption).ToArray();
                this.MenuItems = ConditionControlHelper.GetContextMenuItems<string>(names, names, Add);
            }
        }

        public IEnumerable<ConditionMenuItem<string>> MenuItems {
            get { return (IEnumerable<ConditionMenuItem<string>>)GetValue(MenuItemsProperty); }
            private set { SetValue(MenuItemsPropertyKey, value); }
        }

        public bool IsValid {
            get { return (bool)GetValue(IsValidProperty); }
            set { SetValue(IsValidProperty, value); }
        }

        /// <summary>
        /// Runs only from menu entries, and those exist only after `Owner` was set to a non-null
        /// value, so `Owner` is not checked here. The caption becomes the master query and the
        /// chosen name becomes the detail query.
        /// </summary>
        void Add(string name) {
            IList<Relation> relations = ItemsSource as IList<Relation>;
            if(relations == null)
                return;
            Relation relation = RelationHelper.CreateRelation(new MasterDetailInfo(Caption, name), ItemsSource);
            // The relation is valid only when both the master and the detail name match a key in
            // the owner's tables.
            relation.IsValid = Owner.Tables.Any(x => x.Key == relation.MasterTableName) && Owner.Tables.Any(x => x.Key == relation.DetailTableName);
            InitializeConditions(relation, Caption, name);
            relations.Add(relation);
        }
        void Remove(Relation item) {
            IList<Relation> relations = ItemsSource as IList<Relation>;
            if(relations == null)
                return;
            relations.Remove(item);
        }
        /// <summary>
        /// Two conditions are added: the second is created with the flag set to true, the first
        /// with it false. This keeps the relation above the one-condition threshold at which
        /// `RelationGroup.UpdateItems` drops it. Each condition is passed to the owner so that its
        /// events are hooked up.
        /// </summary>
        void InitializeConditions(Relation relation, string leftTable, string rightTable) {
            JoinEditorItem itemLeft = ConditionControlHelper.CreateEmptyCondition(Owner.Tables, false);
            ConditionControlHelper.Setup(itemLeft, leftTable, rightTable);
            relation.Conditions.Add(itemLeft);
            Owner.UpdateConditionsEvents(itemLeft);
            JoinEditorItem itemRight = ConditionControlHelper.CreateEmptyCondition(Owner.Tables, true);
            ConditionControlHelper.Setup(itemRight, leftTable, rightTable);
            relation.Conditions.Add(itemRight);
            Owner.UpdateConditionsEvents(itemRight);
        }
    }
}
