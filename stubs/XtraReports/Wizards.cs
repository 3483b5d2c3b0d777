// Plain stand-in for the framework's report wizard types (DevExpress.XtraReports.Wizards*, DevExpress.Data.XtraReports.DataProviders), written from the library's calls.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Linq;

namespace DevExpress.Data.XtraReports.DataProviders {
	public class ColumnInfo {
		public string Name { get; set; }
		public string DisplayName { get; set; }
		public Type TypeSpecifics { get; set; }
		public override string ToString() { return DisplayName ?? Name; }
	}
	public class TableInfo {
		public TableInfo() { }
		public TableInfo(string name, string displayName) { Name = name; DisplayName = displayName; }
		public string Name { get; set; }
		public string DisplayName { get; set; }
		public override string ToString() { return DisplayName ?? Name; }
	}
}

namespace DevExpress.XtraReports.Wizards {
	using DevExpress.Data.XtraReports.DataProviders;
	using DevExpress.XtraReports.UI;

	public enum ReportType { Empty, Standard, Label, DataBound = Standard, Tabular, Master, Cross }
	public enum ReportLayout { Columnar, Tabular, Justified, Outline1, Outline2, AlignLeft1, AlignLeft2, Stepped, Block }
	public enum ReportStyleId { Bold, Casual, Compact, Corporate, Formal, ModernBlue, ModernOrange, Module, BackNav }

	public class XtraReportModel : DevExpress.DataAccess.Wizard.Model.DataSourceModel {
		public ReportType ReportType { get; set; }
		public string ReportTitle { get; set; }
		public ReportLayout Layout { get; set; }
		public ReportStyleId ReportStyleId { get; set; }
		public bool Portrait { get; set; } = true;
		public bool AdjustFieldWidth { get; set; } = true;
	}

	public class GroupingLevelInfo {
		public GroupingLevelInfo() { }
		public GroupingLevelInfo(ColumnInfo[] columns) { Columns = columns; }
		public ColumnInfo[] Columns { get; set; }
		public string DisplayName { get { return Columns == null ? string.Empty : string.Join(", ", Columns.Select(x => x.ToString())); } }
		public override string ToString() { return DisplayName; }
	}
	public class ColumnInfoSummaryOptions {
		public ColumnInfoSummaryOptions() { }
		public ColumnInfoSummaryOptions(ColumnInfo column) { ColumnInfo = column; }
		public ColumnInfo ColumnInfo { get; set; }
		public HashSet<SummaryFunc> Options { get; } = new HashSet<SummaryFunc>();
	}
	public class ColumnSummaries {
		public ColumnInfo Column { get; set; }
		public HashSet<SummaryFunc> Summaries { get; } = new HashSet<SummaryFunc>();
	}
	public class ColumnSummariesSet : Collection<ColumnSummaries> { }
	public class MasterDetailQueryInfo {
		public string Name { get; set; }
		public string DisplayName { get; set; }
		public bool? CheckedState { get; set; }
		public bool Checked { get { return CheckedState != false; } set { CheckedState = value; } }
		public MasterDetailFieldInfo[] Fields { get; set; } = new MasterDetailFieldInfo[0];
		public MasterDetailQueryInfo[] Relations { get; set; } = new MasterDetailQueryInfo[0];
		public override string ToString() { return DisplayName ?? Name; }
	}
	public class MasterDetailFieldInfo {
		public string Name { get; set; }
		public string DisplayName { get; set; }
		public bool Checked { get; set; }
		public override string ToString() { return DisplayName ?? Name; }
	}
	public class ReportBuilder {
		readonly object dataSource;
		readonly string dataMember;
		public ReportBuilder(object dataSource, string dataMember) { this.dataSource = dataSource; this.dataMember = dataMember; }
		public void Build(XtraReport report, XtraReportModel model) { report.DataSource = dataSource; report.DataMember = dataMember; }
	}
}

namespace DevExpress.XtraReports.Wizards.Labels {
	public class LabelProduct {
		public int Id { get; set; }
		public string Name { get; set; }
		public override string ToString() { return Name; }
	}
	public class LabelDetails {
		public int Id { get; set; }
		public int ProductId { get; set; }
		public string Name { get; set; }
		public int PaperKindId { get; set; }
		public GraphicsUnit Unit { get; set; }
		public float Width { get; set; }
		public float Height { get; set; }
		public float HPitch { get; set; }
		public float VPitch { get; set; }
		public float TopMargin { get; set; }
		public float LeftMargin { get; set; }
		public float RightMargin { get; set; }
		public float BottomMargin { get; set; }
		public override string ToString() { return Name; }
	}
	public class PaperKindData {
		public int Id { get; set; }
		public string Name { get; set; }
		public float Width { get; set; }
		public float Height { get; set; }
		public GraphicsUnit Unit { get; set; }
		public bool IsRollPaper { get; set; }
		public System.Drawing.Printing.PaperKind EnumId { get; set; }
	}
}

namespace DevExpress.XtraReports.Wizards.Views {
	using DevExpress.Data.XtraReports.DataProviders;
	using DevExpress.XtraReports.UI;
	using DevExpress.XtraReports.Wizards.Labels;

	public class PaperKindViewInfo {
		public PaperKindViewInfo() { }
		public PaperKindViewInfo(int id, string displayName) { Id = id; DisplayName = displayName; }
		public int Id { get; set; }
		public string DisplayName { get; set; }
		public override string ToString() { return DisplayName; }
	}

	public interface IReportWizardPage { }
	public class ReportStyleViewModel { public ReportStyleViewModel(ReportStyleId styleId) { StyleId = styleId; } public ReportStyleId StyleId { get; private set; } public override string ToString() { return StyleId.ToString(); } }

	public interface IAddGroupingLevelPageView {
		event EventHandler ActiveGroupingLevelChanged;
		event EventHandler ActiveAvailableColumnsChanged;
		event EventHandler AddGroupingLevelClicked;
		event EventHandler CombineGroupingLevelClicked;
		event EventHandler GroupingLevelDownClicked;
		event EventHandler GroupingLevelUpClicked;
		event EventHandler RemoveGroupingLevelClicked;
		void FillAvailableColumns(ColumnInfo[] columns);
		void FillGroupingLevels(GroupingLevelInfo[] groupingLevels);
		ColumnInfo[] GetActiveAvailableColumns();
		GroupingLevelInfo GetActiveGroupingLevel();
		void SetActiveGroupingLevel(GroupingLevelInfo groupingLevel);
		void ShowWaitIndicator(bool show);
		void EnableAddGroupingLevelButton(bool enable);
		void EnableCombineGroupingLevelButton(bool enable);
		void EnableGroupingLevelDown(bool enable);
		void EnableGroupingLevelUp(bool enable);
		void EnableRemoveGroupingLevelButton(bool enable);
	}
	public interface IChooseReportLayoutPageView {
		bool IsGroupedReport { get; set; }
	}
	public interface IChooseReportStylePageView {
		ReportStyleId ReportStyleId { get; set; }
	}
	public interface IChooseReportTypePageView {
		event EventHandler ReportTypeChanged;
	}
	public interface IChooseSummaryOptionsPageView {
		void FillSummaryOptions(ColumnInfoSummaryOptions[] summaryOptions);
		void ShowWaitIndicator(bool show);
	}
	public interface ICustomizeLabelPageView {
		event EventHandler LabelInformationChanged;
		event EventHandler SelectedPaperKindChanged;
		event EventHandler UnitChanged;
		int SelectedPaperKindId { get; set; }
		void FillPageSizeList(IEnumerable<PaperKindViewInfo> paperKinds);
	}
	public interface IMasterDetailAddGroupingLevelPageView {
		event EventHandler SelectedQueryChanged;
		void Initialize(IEnumerable<MasterDetailQueryInfo> queries);
	}
	public interface IMasterDetailChooseSummaryOptionsPageView {
		event EventHandler ColumnSummariesChanged;
		event EventHandler SelectedQueryChanged;
		void Initialize(IEnumerable<MasterDetailQueryInfo> queries);
		void FillColumnSummaries(ColumnSummariesSet summaries);
		void SetAvailableColumns(ColumnInfo[] columns);
	}
	public interface IMasterDetailSelectDataMembersPageView {
		event EventHandler Changed;
		void Initialize(IEnumerable<MasterDetailQueryInfo> queries);
	}
	public interface ISelectColumnsPageView {
		event EventHandler ActiveColumnsChanged;
		event EventHandler AddAllColumnsClicked;
		event EventHandler AddColumnsClicked;
		event EventHandler RemoveAllColumnsClicked;
		event EventHandler RemoveColumnsClicked;
		void EnableAddAllColumnsButton(bool enable);
		void EnableAddColumnsButton(bool enable);
		void EnableRemoveAllColumnsButton(bool enable);
		void EnableRemoveColumnsButton(bool enable);
		void FillAvailableColumns(ColumnInfo[] columns);
		void FillSelectedColumns(ColumnInfo[] columns);
		ColumnInfo[] GetActiveAvailableColumns();
		ColumnInfo[] GetActiveSelectedColumns();
		void ShowWaitIndicator(bool show);
	}
	public interface IMultiQuerySelectFieldsPageView {
		event EventHandler ActiveTableChanged;
		void FillColumns(ColumnInfo[] columns);
		void FillTables(TableInfo[] tables);
		string[] GetSelectedColumns();
		void SetSelectedColumns(string[] columns);
	}
	public interface ISelectLabelTypePageView {
		event EventHandler SelectedLabelProductChanged;
		event EventHandler SelectedLabelProductDetailsChanged;
		void FillLabelDetails(IEnumerable<LabelDetails> details);
		void FillLabelProducts(IEnumerable<LabelProduct> products);
		void UpdateLabelInformation();
	}
	public interface ISetReportTitlePageView { }
}

namespace DevExpress.XtraReports.Wizards.Presenters {
	public class ChooseReportTypePage<TModel> where TModel : DevExpress.XtraReports.Wizards.XtraReportModel { }
}

namespace DevExpress.XtraReports.Wizards {
	using DevExpress.Xpf.DataAccess.DataSourceWizard;
	using DevExpress.DataAccess.Wizard.Services;
	public class XtraReportWizardClient<TModel> where TModel : XtraReportModel {
		public XtraReportWizardClient(DataSourceWizardSettings settings, IParameterService parameterService) { Settings = settings; ParameterService = parameterService; }
		public DataSourceWizardSettings Settings { get; private set; }
		public IParameterService ParameterService { get; private set; }
		public virtual void RegisterDependencies(DevExpress.Utils.IoC.IntegrityContainer container) {
			if(ParameterService != null) container.RegisterInstance<IParameterService>(ParameterService);
			if(Settings != null) container.RegisterInstance<DataSourceWizardSettings>(Settings);
		}
	}
	public static class XtraReportWizardClientHelper {
		public static XtraReportWizardClient<TModel> CreateClient<TModel>(DataSourceWizardSettings settings, IParameterService parameterService) where TModel : XtraReportModel { return new XtraReportWizardClient<TModel>(settings, parameterService); }
	}
}
