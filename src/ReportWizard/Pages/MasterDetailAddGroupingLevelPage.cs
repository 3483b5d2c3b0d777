/*
 * A wizard-page view model where the user picks a master-detail query, selects columns and builds
 * grouping levels from them. Another object holds the grouping logic and talks to this class only
 * through the view interfaces. It fills AvailableQueries, AvailableColumns and Groups and
 * subscribes to the events. User commands and selection changes raise those events, and the
 * subscriber answers by refilling lists and calling the Enable methods, which switch the commands
 * on or off.
 */
#pragma warning disable 1591

namespace DevExpress.Xpf.Reports.UserDesigner.ReportWizard.Pages {
	using System;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Linq;
	using DevExpress.Data.XtraReports.DataProviders;
	using DevExpress.Mvvm.DataAnnotations;
	using DevExpress.Xpf.DataAccess.DataSourceWizard;
	using DevExpress.Xpf.Reports.UserDesigner.Localization;
	using DevExpress.XtraReports.Wizards;
	using DevExpress.XtraReports.Wizards.Views;

	/// <summary>
	/// Under the DevExpress POCO convention, a generated subclass adds change notification to the
	/// virtual properties. It turns the public void methods into commands whose CanExecute is the
	/// matching Can method.
	/// </summary>
	[POCOViewModel]
	public class MasterDetailAddGroupingLevelPage : WizardPageBase, IMasterDetailAddGroupingLevelPageView, IAddGroupingLevelPageView, IReportWizardPage {
		/// <summary>
		/// Private backing events, exposed only through the explicit interface accessors below, so
		/// the page's public surface carries commands instead of events.
		/// </summary>
		event EventHandler activeAvailableColumnsChanged;
		event EventHandler activeGroupingLevelChanged;
		event EventHandler addGroupingLevelClicked;
		event EventHandler combineGroupingLevelClicked;
		event EventHandler groupingLevelDownClicked;
		event EventHandler groupingLevelUpClicked;
		event EventHandler removeGroupingLevelClicked;
		event EventHandler selectedQueryChanged;
		
		event EventHandler IAddGroupingLevelPageView.ActiveAvailableColumnsChanged {
			add { activeAvailableColumnsChanged += value; }
			remove { activeAvailableColumnsChanged -= value; }
		}
		event EventHandler IAddGroupingLevelPageView.ActiveGroupingLevelChanged {
			add { activeGroupingLevelChanged += value; }
			remove { activeGroupingLevelChanged -= value; }
		}
		event EventHandler IAddGroupingLevelPageView.AddGroupingLevelClicked {
			add { addGroupingLevelClicked += value; }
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
		event EventHandler IMasterDetailAddGroupingLevelPageView.SelectedQueryChanged {
			add { selectedQueryChanged += value; }
			remove { selectedQueryChanged -= value; }
		}

		public override string Description { get { return ReportDesignerStringId.ReportWizard_MasterDetailAddGroupingLevelPage.GetString(); } }

		public virtual IEnumerable<MasterDetailQueryInfo> AvailableQueries { get; protected set; }
		public virtual MasterDetailQueryInfo SelectedQuery { get; set; }
		public virtual IEnumerable<ColumnInfo> AvailableColumns { get; protected set; }
		public virtual IEnumerable<ColumnInfo> SelectedColumns { get; set; }
		public virtual IEnumerable<GroupingLevelInfo> Groups { get; protected set; }
		public virtual GroupingLevelInfo SelectedGroup { get; set; }

		/// <summary>
		/// These flags start false, so every command is disabled until the subscriber enables it.
		/// </summary>
		bool canAddLevel;
		bool canCombineLevel;
		bool canMoveDown;
		bool canMoveUp;
		bool canRemove;

		/// <summary>
		/// Each command changes no state here and only raises its interface event.
		/// </summary>
		public void AddLevel() { addGroupingLevelClicked.Raise(this); }
		public bool CanAddLevel() { return canAddLevel; }
		public void CombineLevel() { combineGroupingLevelClicked.Raise(this); }
		public bool CanCombineLevel() { return canCombineLevel; }
		public void MoveDown() { groupingLevelDownClicked.Raise(this); }
		public bool CanMoveDown() { return canMoveDown; }
		public void MoveUp() { groupingLevelUpClicked.Raise(this); }
		public bool CanMoveUp() { return canMoveUp; }
		public void RemoveLevel() { removeGroupingLevelClicked.Raise(this); }
		public bool CanRemoveLevel() { return canRemove; }

		/// <summary>
		/// Named by the POCO convention so they run after SelectedQuery, SelectedGroup and
		/// SelectedColumns change, passing the UI selection on as interface events.
		/// </summary>
		protected void OnSelectedQueryChanged() { selectedQueryChanged.Raise(this); }
		protected void OnSelectedGroupChanged() { activeGroupingLevelChanged.Raise(this); }
		protected void OnSelectedColumnsChanged() { activeAvailableColumnsChanged.Raise(this); }
		
		void IMasterDetailAddGroupingLevelPageView.Initialize(IEnumerable<MasterDetailQueryInfo> queries) {
			// The sequence is kept as given, not copied.
			AvailableQueries = queries;
		}
		void IAddGroupingLevelPageView.FillAvailableColumns(ColumnInfo[] columns) {
			// A new collection instance replaces the property value, so bindings get a fresh list.
			// SelectedColumns is left unchanged.
			AvailableColumns = new System.Collections.ObjectModel.ObservableCollection<ColumnInfo>(columns);
		}
		void IAddGroupingLevelPageView.FillGroupingLevels(GroupingLevelInfo[] groupingLevels) {
			Groups = new System.Collections.ObjectModel.ObservableCollection<GroupingLevelInfo>(groupingLevels);
		}
		ColumnInfo[] IAddGroupingLevelPageView.GetActiveAvailableColumns() {
			// A null selection becomes an empty array, so the caller always receives an array.
			return (SelectedColumns ?? Enumerable.Empty<ColumnInfo>()).ToArray();
		}
		GroupingLevelInfo IAddGroupingLevelPageView.GetActiveGroupingLevel() {
			return SelectedGroup;
		}
		void IAddGroupingLevelPageView.SetActiveGroupingLevel(GroupingLevelInfo groupingLevel) {
			// Assigning through the property leads to OnSelectedGroupChanged, so a selection set
			// by the subscriber raises ActiveGroupingLevelChanged back to it.
			SelectedGroup = groupingLevel;
		}
		/// <summary>
		/// The request is accepted but nothing is shown.
		/// </summary>
		void IAddGroupingLevelPageView.ShowWaitIndicator(bool show) {
		}
		void IAddGroupingLevelPageView.EnableAddGroupingLevelButton(bool enable) {
			// The flag must be stored before RaiseCanExecuteChanged, because bound controls
			// re-query CanAddLevel at that moment. The lambda names the command by its method. The
			// four Enable methods below follow the same pattern for their own commands.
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
}
