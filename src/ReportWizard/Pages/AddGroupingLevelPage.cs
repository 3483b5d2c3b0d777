/*
 * Acts as the view side of the grouping-level wizard page. The wizard logic pushes columns, levels
 * and button states in through the IAddGroupingLevelPageView members, and the page sends user
 * actions back out as events. The POCO view model turns each public void method into a bound
 * command that raises one private event. The Can methods read flags that only the Enable calls
 * set. Changes to SelectedGroup and SelectedColumns reach the logic through the POCO OnXChanged
 * convention, and the logic then reads the selection back with the Get methods.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using DevExpress.Data.XtraReports.DataProviders;
using DevExpress.Mvvm;
using DevExpress.Mvvm.DataAnnotations;
using DevExpress.Mvvm.Native;
using DevExpress.Xpf.DataAccess.DataSourceWizard;
using DevExpress.Xpf.Reports.UserDesigner.Localization;
using DevExpress.XtraReports.UI;
using DevExpress.XtraReports.Wizards;
using DevExpress.XtraReports.Wizards.Views;

namespace DevExpress.Xpf.Reports.UserDesigner.ReportWizard.Pages {
	[POCOViewModel]
	public class AddGroupingLevelPage : WizardPageBase, IAddGroupingLevelPageView, IReportWizardPage {
		/// <summary>
		/// Backing delegates for the explicitly implemented interface events, kept as fields so the
		/// page itself can raise them; they stay null until the wizard logic subscribes.
		/// </summary>
		event EventHandler activeGroupingLevelChanged;
		event EventHandler activeAvailableColumnsChanged;
		event EventHandler addGroupingLevelClicked;
		event EventHandler combineGroupingLevelClicked;
		event EventHandler groupingLevelDownClicked;
		event EventHandler groupingLevelUpClicked;
		event EventHandler removeGroupingLevelClicked;

		/// <summary>
		/// Button states default to false, so every command is disabled until the wizard logic
		/// calls the matching Enable method.
		/// </summary>
		bool canAddLevel;
		bool canCombineLevel;
		bool canMoveDown;
		bool canMoveUp;
		bool canRemove;

		event EventHandler IAddGroupingLevelPageView.ActiveGroupingLevelChanged {
			add { activeGroupingLevelChanged += value; }
			remove { activeGroupingLevelChanged -= value; }
		}
		event EventHandler IAddGroupingLevelPageView.ActiveAvailableColumnsChanged {
			add { activeAvailableColumnsChanged += value; }
			remove { activeAvailableColumnsChanged -= value; }
		}
		event EventHandler IAddGroupingLevelPageView.AddGroupingLevelClicked {
			add { addGroupingLevelClicked += value;	}
			remove { addGroupingLevelClicked -= value; }
		}
		event EventHandler IAddGroupingLevelPageView.CombineGroupingLevelClicked {
			add { combineGroupingLevelClicked += value; }
			remove { combineGroupingLevelClicked -= value; }
		}
		event EventHandler IAddGroupingLevelPageView.GroupingLevelDownClicked {
			add { groupingLevelDownClicked += value; }
			remove { groupingLevelDownClicked -= value; }
		}
		event EventHandler IAddGroupingLevelPageView.GroupingLevelUpClicked {
			add { groupingLevelUpClicked += value; }
			remove { groupingLevelUpClicked -= value; }
		}
		event EventHandler IAddGroupingLevelPageView.RemoveGroupingLevelClicked {
			add { removeGroupingLevelClicked += value; }
			remove { removeGroupingLevelClicked -= value; }
		}

		public override string Description {
			get { return ReportDesignerStringId.ReportWizard_AddGroupingLevel.GetString(); }
		}

		public virtual ObservableCollection<ColumnInfo> AvailableColumns { get; protected set; }
		public virtual IEnumerable<ColumnInfo> SelectedColumns { get; set; }
		public virtual ObservableCollection<GroupingLevelInfo> Groups { get; protected set; }
		public virtual GroupingLevelInfo SelectedGroup { get; set; }

		/// <summary>
		/// Each command only raises its event; no grouping change happens on the page itself.
		/// </summary>
		public void AddLevel() {
			addGroupingLevelClicked.Raise(this);
		}
		public bool CanAddLevel() {
			return canAddLevel;
		}
		public void CombineLevel() {
			combineGroupingLevelClicked.Raise(this);
		}
		public bool CanCombineLevel() {
			return canCombineLevel;
		}
		public void MoveDown() {
			groupingLevelDownClicked.Raise(this);
		}
		public bool CanMoveDown() {
			return canMoveDown;
		}
		public void MoveUp() {
			groupingLevelUpClicked.Raise(this);
		}
		public bool CanMoveUp() {
			return canMoveUp;
		}
		public void RemoveLevel() {
			removeGroupingLevelClicked.Raise(this);
		}
		public bool CanRemoveLevel() {
			return canRemove;
		}

		/// <summary>
		/// Run by the POCO view model when SelectedGroup changes, including when
		/// SetActiveGroupingLevel assigns it, so a selection set by the wizard logic is also
		/// reported back to it.
		/// </summary>
		protected void OnSelectedGroupChanged() {
			activeGroupingLevelChanged.Raise(this);
		}
		protected void OnSelectedColumnsChanged() {
			activeAvailableColumnsChanged.Raise(this);
		}

		/// <summary>
		/// Copies the array into a new collection and replaces the property, so the view rebinds
		/// instead of seeing item-by-item changes.
		/// </summary>
		void IAddGroupingLevelPageView.FillAvailableColumns(ColumnInfo[] columns) {
			AvailableColumns = new ObservableCollection<ColumnInfo>(columns);
		}
		void IAddGroupingLevelPageView.FillGroupingLevels(GroupingLevelInfo[] groupingLevels) {
			Groups = new ObservableCollection<GroupingLevelInfo>(groupingLevels);
		}
		ColumnInfo[] IAddGroupingLevelPageView.GetActiveAvailableColumns() {
			// Returns a fresh array of the current selection, or an empty array when
			// SelectedColumns is null, so callers never get null.
			return SelectedColumns.Return(x => x.ToArray(), () => new ColumnInfo[0]);
		}
		GroupingLevelInfo IAddGroupingLevelPageView.GetActiveGroupingLevel() {
			return SelectedGroup;
		}
		void IAddGroupingLevelPageView.SetActiveGroupingLevel(GroupingLevelInfo groupingLevel) {
			SelectedGroup = groupingLevel;
		}
		void IAddGroupingLevelPageView.ShowWaitIndicator(bool show) {
		}

		/// <summary>
		/// Stores the flag, then asks the AddLevel command to re-query CanAddLevel; without the
		/// raise the button would keep its old enabled state.
		/// </summary>
		void IAddGroupingLevelPageView.EnableAddGroupingLevelButton(bool enable) {
			canAddLevel = enable;
			RaiseCanExecuteChanged(() => AddLevel());
		}
		void IAddGroupingLevelPageView.EnableCombineGroupingLevelButton(bool enable) {
			canCombineLevel = enable;
			RaiseCanExecuteChanged(() => CombineLevel());
		}
		void IAddGroupingLevelPageView.EnableGroupingLevelDown(bool enable) {
			canMoveDown = enable;
			RaiseCanExecuteChanged(() => MoveDown());
		}
		void IAddGroupingLevelPageView.EnableGroupingLevelUp(bool enable) {
			canMoveUp = enable;
			RaiseCanExecuteChanged(() => MoveUp());
		}
		void IAddGroupingLevelPageView.EnableRemoveGroupingLevelButton(bool enable) {
			canRemove = enable;
			RaiseCanExecuteChanged(() => RemoveLevel());
		}
	}

	static class EventExtensions {
		/// <summary>
		/// Invokes the handler with empty arguments; Do skips the call when no handler is
		/// subscribed, so raising an unsubscribed event is a no-op.
		/// </summary>
		public static void Raise(this EventHandler raisedEvent, object sender) {
			raisedEvent.Do(x => x.Invoke(sender, EventArgs.Empty));
		}
	}
}
