/*
 * The view model of the group and sort panel: the levels of the active report (the report of the
 * selected element), outermost first: each group header's fields, the last of them the group's own
 * field, then the detail band's sort fields. Its commands add, remove and move groups and sort
 * fields and show or hide headers and footers through GroupSortModifyStrategy, then list the levels
 * again.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows.Input;
using DevExpress.Mvvm;
using DevExpress.Xpf.Reports.UserDesigner.FieldList;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;
using DevExpress.XtraReports.UI;
using BindingData = DevExpress.Xpf.Reports.UserDesigner.Native.ReportExtensions.BindingData;

namespace DevExpress.Xpf.Reports.UserDesigner.GroupSort.Native {
	public class GroupSortViewModel : BindableBase, IGroupSortFieldController {
		readonly XtraReportDiagramItem reportModel;
		XtraReportBase activeReport;
		List<Tuple<string, XRColumnSortOrder>> listedFields;
		public GroupSortViewModel(XtraReportDiagramItem reportModel) {
			DevExpress.Utils.Guard.ArgumentNotNull(reportModel, "reportModel");
			this.reportModel = reportModel;
			Items = new ObservableCollection<GroupSortItem>();
			AddGroupCommand = new DelegateCommand<BindingData>(x => Strategy.AddGroup(GetFieldName(x), Update), x => GetFieldName(x) != null);
			AddSortCommand = new DelegateCommand<BindingData>(x => Strategy.AddSort(GetFieldName(x), Update), x => GetFieldName(x) != null);
			RemoveCommand = new DelegateCommand<GroupSortItem>(Remove, x => x != null);
			MoveUpCommand = new DelegateCommand<GroupSortItem>(x => Strategy.MoveUp(x, Items, Update), x => x != null && Items.Any(i => i.Id == x.ParentId));
			MoveDownCommand = new DelegateCommand<GroupSortItem>(x => Strategy.MoveDown(x, Items, Update), x => x != null && Items.Any(i => i.ParentId == x.Id));
			ToggleHeaderCommand = new DelegateCommand<GroupSortItem>(x => ShowGroupHeader(x.GroupField, !x.ShowHeader), x => x != null);
			ToggleFooterCommand = new DelegateCommand<GroupSortItem>(x => ShowGroupFooter(x.GroupField, !x.ShowFooter), x => x != null && x.ShowHeader);
			ToggleSortOrderCommand = new DelegateCommand<GroupSortItem>(x => ChangeSortOrder(x.GroupField, x.GroupField.SortOrder == XRColumnSortOrder.Ascending ? XRColumnSortOrder.Descending : XRColumnSortOrder.Ascending), x => x != null);
			DependencyPropertyDescriptor.FromProperty(XtraReportDiagramItem.SelectedModelProperty, typeof(XtraReportDiagramItem)).AddValueChanged(reportModel, (s, e) => Update());
			// A change made elsewhere (a group field removed in the property grid), its undo and redo list the groups anew
			// where they changed, so an edit of something else leaves the panel's selection alone.
			reportModel.Diagram.UndoManager.StateChanged += (s, e) => { if(!ListsCurrentGroups()) Update(); };
			Update();
		}
		public XtraReportBase ActiveReport {
			get { return activeReport; }
			private set { SetProperty(ref activeReport, value, "ActiveReport"); }
		}
		public ObservableCollection<GroupSortItem> Items { get; private set; }
		/// <summary>
		/// The fields of the active report's own data (its data source's node at its data member), that the
		/// add-a-group, add-a-sort and change-field lists show.
		/// </summary>
		public IEnumerable<FieldListNodeBase> DataSources {
			get {
				var node = ActiveReport != null ? reportModel.GetEffectiveDataSource(ActiveReport) : null;
				return node != null ? node.Children : Enumerable.Empty<FieldListNodeBase>();
			}
		}
		public ICommand AddGroupCommand { get; private set; }
		public ICommand AddSortCommand { get; private set; }
		public ICommand RemoveCommand { get; private set; }
		public ICommand MoveUpCommand { get; private set; }
		public ICommand MoveDownCommand { get; private set; }
		public ICommand ToggleHeaderCommand { get; private set; }
		public ICommand ToggleFooterCommand { get; private set; }
		public ICommand ToggleSortOrderCommand { get; private set; }
		GroupSortModifyStrategy Strategy { get { return new GroupSortModifyStrategy(reportModel, ActiveReport); } }

		public void Update() {
			ActiveReport = reportModel.SelectedModel.GetSelectedReport() ?? reportModel.XRObject;
			Items.Clear();
			foreach(var item in GroupSortItem.GetItems(ActiveReport)) {
				var field = item.GroupField;
				item.ChangeFieldCommand = new DelegateCommand<BindingData>(x => ChangeField(field, x), x => GetFieldName(x) != null);
				Items.Add(item);
			}
			listedFields = Items.Select(FieldAndOrder).ToList();
			RaisePropertyChanged("DataSources");
		}
		bool ListsCurrentGroups() {
			var report = reportModel.SelectedModel.GetSelectedReport() ?? reportModel.XRObject;
			var items = GroupSortItem.GetItems(report).ToList();
			return report == ActiveReport && items.Count == Items.Count
				&& items.Zip(Items, (x, y) => x.GroupField == y.GroupField && x.ShowHeader == y.ShowHeader && x.ShowFooter == y.ShowFooter).All(x => x)
				&& items.Select(FieldAndOrder).SequenceEqual(listedFields);
		}
		// The row shows its field's name and sort order as they were when the levels were listed.
		static Tuple<string, XRColumnSortOrder> FieldAndOrder(GroupSortItem item) {
			return Tuple.Create(item.GroupField.FieldName, item.GroupField.SortOrder);
		}
		string GetFieldName(BindingData bindingData) {
			if(bindingData == null || ActiveReport == null)
				return null;
			return GroupSortModifyStrategy.GetValidFieldName(ActiveReport.DataMember, bindingData.Member);
		}
		/// <summary>
		/// The group field of the next level down, null when the detail band comes next.
		/// </summary>
		GroupField GetNextGroupField(GroupField field) {
			var item = Items.FirstOrDefault(x => x.GroupField == field);
			return Items.Where(x => item != null && x.Id > item.Id && x.ShowHeader).Select(x => x.GroupField).FirstOrDefault();
		}
		void Remove(GroupSortItem item) {
			if(!Strategy.CanRemove(item, DoWithMessageBoxService))
				return;
			if(item.ShowHeader)
				Strategy.RemoveGroup(item.GroupField, GetNextGroupField(item.GroupField), Update);
			else
				Strategy.RemoveSort(item.GroupField, Update);
		}
		void DoWithMessageBoxService(Action<IMessageBoxService> action) {
			var designer = ReportDesigner.GetDesigner(reportModel.Diagram);
			if(designer != null)
				designer.DoWithMessageBoxService(action);
		}

		#region IGroupSortFieldController
		public void ChangeField(GroupField field, BindingData bindingData) {
			var fieldName = GetFieldName(bindingData);
			if(fieldName != null)
				Strategy.ChangeField(field, fieldName, Update);
			else
				Update();
		}
		public void ChangeSortOrder(GroupField field, XRColumnSortOrder sortOrder) {
			Strategy.ChangeSortOrder(field, sortOrder, Update);
		}
		public void ShowGroupHeader(GroupField field, bool visibility) {
			if(visibility)
				Strategy.ShowHeader(field, Update);
			else
				Strategy.HideHeader(field, GetNextGroupField(field), DoWithMessageBoxService, Update);
		}
		public void ShowGroupFooter(GroupField field, bool visibility) {
			if(visibility)
				Strategy.ShowFooter(field, Update);
			else
				Strategy.HideFooter(field, DoWithMessageBoxService, Update);
		}
		#endregion
	}
}
