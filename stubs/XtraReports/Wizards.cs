// Plain stand-in for the framework's report wizard types (DevExpress.XtraReports.Wizards*, DevExpress.Data.XtraReports.DataProviders), written from the library's calls.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Linq;

namespace DevExpress.Data.XtraReports.DataProviders {
	/// <summary>
	/// Page presenters fill their views from XtraReportModel on Begin, write choices back on Commit
	/// and name the next page by GetNextPageType, so the model carries state between pages. The
	/// type page leads to a database page when the model has no data schema or holds a connection,
	/// else to a column page or, for a master-detail report, a page of nested lists; grouping,
	/// summary, layout, style and title pages follow. ReportBuilder sets the data source, adds
	/// margin bands a report lacks and, unless the report is empty, adds styles, any title and
	/// labels for columns, groups, summaries and checked detail lists by layout.
	/// </summary>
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

	public enum ReportType { Empty, Standard, Label, Tabular, Master, Cross, DataBound = Standard }
	public enum ReportLayout { Columnar, Tabular, Justified, Outline1, Outline2, AlignLeft1, AlignLeft2, Stepped, Block }
	public enum ReportStyleId { Bold, Casual, Compact, Corporate, Formal, ModernBlue, ModernOrange, Module, BackNav }

	public class XtraReportModel : DevExpress.DataAccess.Wizard.Model.DataSourceModel {
		public ReportType ReportType { get; set; }
		public string ReportTitle { get; set; }
		public ReportLayout Layout { get; set; }
		public ReportStyleId ReportStyleId { get; set; }
		public bool Portrait { get; set; } = true;
		public bool AdjustFieldWidth { get; set; } = true;
		public ColumnInfo[] Columns { get; set; } = new ColumnInfo[0];
		public GroupingLevelInfo[] GroupingLevels { get; set; } = new GroupingLevelInfo[0];
		public ColumnInfoSummaryOptions[] SummaryOptions { get; set; } = new ColumnInfoSummaryOptions[0];
		public bool IgnoreNullValuesForSummary { get; set; }
		public MasterDetailQueryInfo[] MasterDetailQueries { get; set; } = new MasterDetailQueryInfo[0];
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
	public class ColumnSummariesSet : Collection<ColumnSummaries> {
		// The rows that name a column, as the summary options of their columns.
		internal ColumnInfoSummaryOptions[] ToSummaryOptions() {
			return this.Where(x => x.Column != null && x.Summaries.Count > 0).Select(x => { var options = new ColumnInfoSummaryOptions(x.Column); options.Options.UnionWith(x.Summaries); return options; }).ToArray();
		}
	}
	public class MasterDetailQueryInfo {
		public string Name { get; set; }
		public string DisplayName { get; set; }
		public bool? CheckedState { get; set; }
		public bool Checked { get { return CheckedState != false; } set { CheckedState = value; } }
		public MasterDetailFieldInfo[] Fields { get; set; } = new MasterDetailFieldInfo[0];
		public MasterDetailQueryInfo[] Relations { get; set; } = new MasterDetailQueryInfo[0];
		public GroupingLevelInfo[] GroupingLevels { get; set; } = new GroupingLevelInfo[0];
		public ColumnSummariesSet Summaries { get; set; } = new ColumnSummariesSet();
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
		public void Build(XtraReport report, XtraReportModel model) {
			report.DataSource = dataSource;
			report.DataMember = dataMember;
			// A report without margin bands (one cleared to be rebuilt) gets them, as high as its margins.
			if(report.Bands[BandKind.TopMargin] == null)
				report.Bands.Add(new TopMarginBand { HeightF = report.Margins.Top });
			if(report.Bands[BandKind.BottomMargin] == null)
				report.Bands.Add(new BottomMarginBand { HeightF = report.Margins.Bottom });
			if(model.ReportType == ReportType.Empty)
				return;
			report.Landscape = !model.Portrait;
			AddStyles(report, model.ReportStyleId);
			foreach(var band in report.Bands.Where(x => x is GroupBand || x is DetailReportBand).ToList())
				report.Bands.Remove(band);
			if(!string.IsNullOrEmpty(model.ReportTitle))
				AddLabels(() => GetBand<ReportHeaderBand>(report), new[] { new XRLabel { Text = model.ReportTitle, StyleName = TitleStyle } }, report.WidthF);
			AddContent(report, model, model.Columns, model.GroupingLevels, model.SummaryOptions, () => GetBand<PageHeaderBand>(report));
			foreach(var query in (model.ReportType == ReportType.Master ? model.MasterDetailQueries ?? new MasterDetailQueryInfo[0] : new MasterDetailQueryInfo[0]).Where(x => x.Checked))
				AddDetailReports(model, query, report, string.IsNullOrEmpty(dataMember) ? string.Empty : dataMember + ".");
		}
		// The layout's arrangement of a report's or a detail report's columns, groups and summaries; captions shown once go to the given band.
		static void AddContent(XtraReportBase owner, XtraReportModel model, ColumnInfo[] columns, GroupingLevelInfo[] levels, ColumnInfoSummaryOptions[] summaryOptions, Func<Band> getCaptionBand) {
			columns = columns ?? new ColumnInfo[0];
			levels = levels ?? new GroupingLevelInfo[0];
			var grouped = new HashSet<string>(levels.SelectMany(x => x.Columns).Select(x => x.Name));
			var detailColumns = columns.Where(x => !grouped.Contains(x.Name)).ToArray();
			// Stepped and Outline indent each group level; Outline and Align Left put a caption beside the group's field;
			// Outline 2 and Align Left 2 repeat the captions over each group's rows, the others show them once in the caption band.
			var layout = model.Layout;
			bool indented = layout == ReportLayout.Stepped || layout == ReportLayout.Outline1 || layout == ReportLayout.Outline2;
			bool groupCaptions = layout == ReportLayout.Outline1 || layout == ReportLayout.Outline2 || layout == ReportLayout.AlignLeft1 || layout == ReportLayout.AlignLeft2;
			bool repeatCaptions = levels.Length > 0 && (layout == ReportLayout.Outline2 || layout == ReportLayout.AlignLeft2);
			float offset = indented ? levels.Length * Indent : 0, space = owner.WidthF - offset;
			float width = model.AdjustFieldWidth && detailColumns.Length > 0 ? space / detailColumns.Length : 100f;
			Band captionBand = null;
			for(int i = 0; i < levels.Length; i++)
				captionBand = AddGroupHeader(owner, levels, i, indented ? i * Indent : 0, groupCaptions);
			float captionTop = repeatCaptions ? captionBand.HeightF : 0;
			if(!repeatCaptions && detailColumns.Length > 0 && layout != ReportLayout.Columnar && layout != ReportLayout.Justified)
				captionBand = getCaptionBand();
			if(layout == ReportLayout.Columnar) {
				for(int i = 0; i < detailColumns.Length; i++) {
					Place(GetBand<DetailBand>(owner), new XRLabel { Text = detailColumns[i].ToString(), StyleName = FieldCaptionStyle }, offset, i * LabelHeight, space / 2);
					Place(GetBand<DetailBand>(owner), CreateFieldLabel(detailColumns[i], DataFieldStyle), offset + space / 2, i * LabelHeight, space / 2);
				}
			} else if(layout == ReportLayout.Justified) {
				int perRow = Math.Max(1, (int)(space / 100f));
				for(int i = 0; i < detailColumns.Length; i++) {
					int row = i / perRow, inRow = Math.Min(perRow, detailColumns.Length - row * perRow);
					float blockWidth = space / inRow, x = offset + i % perRow * blockWidth;
					Place(GetBand<DetailBand>(owner), new XRLabel { Text = detailColumns[i].ToString(), StyleName = FieldCaptionStyle }, x, row * 2 * LabelHeight, blockWidth);
					Place(GetBand<DetailBand>(owner), CreateFieldLabel(detailColumns[i], DataFieldStyle), x, (row * 2 + 1) * LabelHeight, blockWidth);
				}
			} else {
				int perRow = Math.Max(1, (int)(space / width + 0.01f));
				for(int i = 0; i < detailColumns.Length; i++) {
					float x = offset + i % perRow * width, y = i / perRow * LabelHeight;
					Place(captionBand, new XRLabel { Text = detailColumns[i].ToString(), StyleName = FieldCaptionStyle }, x, captionTop + y, width);
					Place(GetBand<DetailBand>(owner), CreateFieldLabel(detailColumns[i], DataFieldStyle), x, y, width);
				}
			}
			var detail = owner.Bands.OfType<DetailBand>().FirstOrDefault();
			for(int i = 0; i < levels.Length; i++) {
				int level = levels.Length - 1 - i;
				AddSummaries(() => { var footer = new GroupFooterBand { Level = level }; owner.Bands.Add(footer); return footer; }, CreateSummaryLabels(summaryOptions, model.IgnoreNullValuesForSummary, SummaryRunning.Group), detail);
			}
			AddSummaries(() => GetBand<ReportFooterBand>(owner), CreateSummaryLabels(summaryOptions, model.IgnoreNullValuesForSummary, SummaryRunning.Report), detail);
		}
		// A group header per level, the outermost first, with a label per grouped column (after its caption where asked) from the given indent.
		static Band AddGroupHeader(XtraReportBase owner, GroupingLevelInfo[] levels, int index, float indent, bool captions) {
			var header = new GroupHeaderBand { Level = levels.Length - 1 - index };
			foreach(var column in levels[index].Columns)
				header.GroupFields.Add(new GroupField(column.Name));
			owner.Bands.Add(header);
			var labels = levels[index].Columns.SelectMany(x => captions ? new[] { new XRLabel { Text = x.ToString(), StyleName = FieldCaptionStyle }, CreateFieldLabel(x, DataFieldStyle) } : new[] { CreateFieldLabel(x, DataFieldStyle) }).ToArray();
			float width = (owner.WidthF - indent) / labels.Length;
			for(int i = 0; i < labels.Length; i++)
				Place(header, labels[i], indent + i * width, 0, width);
			return header;
		}
		// A detail report per checked list with checked fields nested in the master's items, laid out as the master, captions shown once in its report header;
		// the lists checked in a list without checked fields nest in the nearest detail report built.
		static void AddDetailReports(XtraReportModel model, MasterDetailQueryInfo master, XtraReportBase owner, string path) {
			foreach(var query in master.Relations.Where(x => x.Checked)) {
				if(!query.Fields.Any(x => x.Checked)) {
					AddDetailReports(model, query, owner, path + query.Name + ".");
					continue;
				}
				var detailReport = new DetailReportBand { DataMember = path + query.Name, Level = owner.Bands.OfType<DetailReportBand>().Count() };
				owner.Bands.Add(detailReport);
				AddContent(detailReport, model, query.Fields.Where(x => x.Checked).Select(x => new ColumnInfo { Name = x.Name, DisplayName = x.DisplayName }).ToArray(),
					query.GroupingLevels, query.Summaries.ToSummaryOptions(), () => GetBand<ReportHeaderBand>(detailReport));
				AddDetailReports(model, query, detailReport, path + query.Name + ".");
			}
		}
		public const string TitleStyle = "Title", FieldCaptionStyle = "FieldCaption", DataFieldStyle = "DataField";
		const float LabelHeight = 25f, Indent = 20f;
		static XRLabel CreateFieldLabel(ColumnInfo column, string styleName) {
			var label = new XRLabel { StyleName = styleName };
			label.DataBindings.Add("Text", null, column.Name);
			return label;
		}
		static IEnumerable<XRLabel> CreateSummaryLabels(ColumnInfoSummaryOptions[] summaryOptions, bool ignoreNullValues, SummaryRunning running) {
			foreach(var options in summaryOptions ?? new ColumnInfoSummaryOptions[0]) {
				foreach(var func in options.Options) {
					var label = CreateFieldLabel(options.ColumnInfo, DataFieldStyle);
					label.Summary.Func = func;
					label.Summary.Running = running;
					label.Summary.IgnoreNullValues = ignoreNullValues;
					yield return label;
				}
			}
		}
		static T GetBand<T>(XtraReportBase report) where T : Band, new() {
			var band = report.Bands.OfType<T>().FirstOrDefault();
			if(band == null)
				report.Bands.Add(band = new T());
			return band;
		}
		// Puts the label at the given place in the band, which grows to hold its labels.
		static void Place(Band band, XRLabel label, float x, float y, float width) {
			label.BoundsF = new RectangleF(x, y, width, LabelHeight);
			band.Controls.Add(label);
			band.HeightF = band.Controls.Cast<XRControl>().Max(c => c.BottomF);
		}
		// Puts each summary under the detail's label of the field it sums, several of a field one under another; a summary of a field the detail doesn't show goes at the left.
		static void AddSummaries(Func<Band> getBand, IEnumerable<XRLabel> labels, Band detail) {
			var fields = detail == null ? new XRLabel[0] : detail.Controls.OfType<XRLabel>().Where(x => x.StyleName == DataFieldStyle && x.DataBindings["Text"] != null).ToArray();
			var rows = new Dictionary<float, int>();
			Band band = null;
			foreach(var label in labels) {
				var field = fields.FirstOrDefault(x => x.DataBindings["Text"].DataMember == label.DataBindings["Text"].DataMember);
				float left = field == null ? 0 : field.LeftF;
				int row;
				rows.TryGetValue(left, out row);
				rows[left] = row + 1;
				Place(band = band ?? getBand(), label, left, row * LabelHeight, field == null ? 100f : field.WidthF);
			}
		}
		// Lays the labels out in rows of the band's width, each label as wide as given; a band is got only for labels to hold.
		static void AddLabels(Func<Band> getBand, IEnumerable<XRLabel> labels, float width) {
			const float height = 25f;
			var all = labels.ToArray();
			if(all.Length == 0)
				return;
			var band = getBand();
			float x = 0, y = 0, right = Math.Max(width, band.WidthF);
			foreach(var label in all) {
				if(x > 0 && x + width > right + 0.5f) { x = 0; y += height; }
				label.BoundsF = new RectangleF(x, y, width, height);
				band.Controls.Add(label);
				x += width;
				band.HeightF = y + height;
			}
		}
		static void AddStyles(XtraReport report, ReportStyleId styleId) {
			int index = (int)styleId;
			string fontName = new[] { "Arial", "Comic Sans MS", "Tahoma", "Times New Roman", "Georgia", "Segoe UI", "Segoe UI", "Verdana", "Calibri" }[index];
			var accent = new[] { Color.Black, Color.SaddleBrown, Color.DimGray, Color.Navy, Color.Maroon, Color.SteelBlue, Color.DarkOrange, Color.DarkGreen, Color.Teal }[index];
			var styles = new[] {
				new XRControlStyle { Name = TitleStyle, Font = new Font(fontName, 20f, FontStyle.Bold), ForeColor = accent },
				new XRControlStyle { Name = FieldCaptionStyle, Font = new Font(fontName, 10f, FontStyle.Bold), ForeColor = Color.White, BackColor = accent },
				new XRControlStyle { Name = DataFieldStyle, Font = new Font(fontName, 10f), ForeColor = Color.Black },
			};
			foreach(var style in styles) {
				var old = report.StyleSheet[style.Name];
				if(old != null)
					report.StyleSheet.Remove(old);
				report.StyleSheet.Add(style);
			}
		}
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
		ReportLayout ReportLayout { get; set; }
		bool Portrait { get; set; }
		bool AdjustFieldWidth { get; set; }
	}
	public interface IChooseReportStylePageView {
		ReportStyleId ReportStyleId { get; set; }
	}
	public interface IChooseReportTypePageView {
		event EventHandler ReportTypeChanged;
		ReportType ReportType { get; set; }
	}
	public interface IChooseSummaryOptionsPageView {
		bool IgnoreNullValues { get; set; }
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
		MasterDetailQueryInfo SelectedQuery { get; set; }
		void Initialize(IEnumerable<MasterDetailQueryInfo> queries);
	}
	public interface IMasterDetailChooseSummaryOptionsPageView {
		event EventHandler ColumnSummariesChanged;
		event EventHandler SelectedQueryChanged;
		MasterDetailQueryInfo SelectedQuery { get; set; }
		bool IgnoreNullValues { get; set; }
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
	public interface ISetReportTitlePageView { string Title { get; set; } }
	public interface IChooseDataSourcePageView {
		event EventHandler ConnectClicked;
		event EventHandler TableChanged;
		string Provider { get; set; }
		string ConnectionString { get; set; }
		IEnumerable<string> Tables { get; set; }
		string Table { get; set; }
		IEnumerable<RelationChoice> Relations { get; set; }
	}
	// A relation the data page offers: a detail table's foreign key to its master table, and whether the user takes it; the key's columns tell apart two keys to one table.
	public class RelationChoice {
		public string MasterTable { get; set; }
		public string DetailTable { get; set; }
		public bool Checked { get; set; }
		public DevExpress.Xpo.DB.DBForeignKey Key { get; set; }
		internal bool IsSame(RelationChoice other) { return MasterTable == other.MasterTable && DetailTable == other.DetailTable && (Key == null ? other.Key == null : other.Key != null && Key.Columns.SequenceEqual(other.Key.Columns)); }
		public override string ToString() { return MasterTable + " - " + DetailTable + (Key == null ? string.Empty : " (" + string.Join(", ", Key.Columns) + ")"); }
	}
}

namespace DevExpress.XtraReports.Wizards.Presenters {
	using DevExpress.Data.WizardFramework;
	using DevExpress.Data.XtraReports.DataProviders;
	using DevExpress.XtraReports.Wizards.Views;

	// A page of the report wizard: it fills its view from the model on Begin, writes the view's choices back on Commit and names the page that follows.
	public abstract class ReportWizardPageBase<TView, TModel> : IWizardPage<TModel> where TModel : XtraReportModel {
		protected ReportWizardPageBase(TView view) { View = view; }
		protected TView View { get; private set; }
		public TModel Model { get; set; }
		public virtual bool FinishEnabled { get { return true; } }
		public virtual bool MoveNextEnabled { get { return GetNextPageType() != null; } }
		public object PageContent { get { return View; } }
		public event EventHandler Changed;
		public event EventHandler<WizardPageErrorEventArgs> Error;
		protected void RaiseChanged() { Changed?.Invoke(this, EventArgs.Empty); }
		protected void RaiseError(string message) { Error?.Invoke(this, new WizardPageErrorEventArgs(message)); }
		public virtual void Begin() { }
		public virtual void Commit() { }
		public abstract Type GetNextPageType();
		public virtual bool Validate(out string errorMessage) { errorMessage = null; return true; }
		// The fields of the model's data schema: a data view's column descriptors or a typed list's item properties.
		protected static ColumnInfo[] GetSchemaColumns(object schema) { return GetSchemaProperties(schema).Select(ToColumn).ToArray(); }
		protected static IEnumerable<PropertyDescriptor> GetSchemaProperties(object schema) {
			var view = schema as DevExpress.DataAccess.Native.Data.DataView;
			return view != null ? view.ColumnDescriptors : schema is ITypedList ? ((ITypedList)schema).GetItemProperties(null).Cast<PropertyDescriptor>() : Enumerable.Empty<PropertyDescriptor>();
		}
		protected static ColumnInfo ToColumn(PropertyDescriptor property) { return new ColumnInfo { Name = property.Name, DisplayName = property.DisplayName, TypeSpecifics = property.PropertyType }; }
		// A list-typed member (an invoice's items) is a detail list, not a field.
		protected static bool IsList(ColumnInfo column) { return column.TypeSpecifics != typeof(string) && column.TypeSpecifics != typeof(byte[]) && typeof(System.Collections.IEnumerable).IsAssignableFrom(column.TypeSpecifics); }
	}
	public class ChooseReportTypePage<TModel> : ReportWizardPageBase<IChooseReportTypePageView, TModel> where TModel : XtraReportModel {
		public ChooseReportTypePage(IChooseReportTypePageView view) : base(view) { view.ReportTypeChanged += (s, e) => RaiseChanged(); }
		public override bool MoveNextEnabled { get { return View.ReportType != ReportType.Empty; } }
		public override void Begin() { if(Model.ReportType != ReportType.Empty) View.ReportType = Model.ReportType; }
		public override void Commit() { Model.ReportType = View.ReportType; }
		public override Type GetNextPageType() { return View.ReportType == ReportType.Empty ? null : Model.DataSchema == null || Model.DataConnection != null ? typeof(ChooseDataSourcePage<TModel>) : DataPageType(View.ReportType); }
		internal static Type DataPageType(ReportType reportType) { return reportType == ReportType.Master ? typeof(MasterDetailSelectDataMembersPage<TModel>) : typeof(SelectColumnsPage<TModel>); }
	}
	// Connects to a database by provider and connection string and takes one of its tables as the report's data;
	// a multi-query wizard's master-detail report also takes the relations (foreign keys) the user checks, with their tables.
	public class ChooseDataSourcePage<TModel> : ReportWizardPageBase<IChooseDataSourcePageView, TModel> where TModel : XtraReportModel {
		DevExpress.DataAccess.Sql.DBSchema schema;
		readonly DevExpress.Xpf.DataAccess.DataSourceWizard.DataSourceWizardSettings settings;
		public ChooseDataSourcePage(IChooseDataSourcePageView view, DevExpress.Xpf.DataAccess.DataSourceWizard.DataSourceWizardSettings settings) : base(view) {
			this.settings = settings;
			view.ConnectClicked += (s, e) => Connect();
			view.TableChanged += (s, e) => RaiseChanged();
		}
		DevExpress.DataAccess.Sql.SqlDataConnection Connection { get { return new DevExpress.DataAccess.Sql.SqlDataConnection("Connection", new DevExpress.DataAccess.ConnectionParameters.ConnectionStringParameters(View.Provider, View.ConnectionString)); } }
		public override bool MoveNextEnabled { get { return FindTable() != null; } }
		public override bool FinishEnabled { get { return false; } }
		public override void Begin() {
			var parameters = Model.DataConnection == null ? null : Model.DataConnection.ConnectionParameters as DevExpress.DataAccess.ConnectionParameters.ConnectionStringParameters;
			if(parameters != null) {
				View.Provider = parameters.Provider;
				View.ConnectionString = parameters.ConnectionString;
			}
			FillRelations();
		}
		bool MultiQuery { get { return settings != null && settings.SqlWizardSettings.MultiQueryWizard && Model.ReportType == ReportType.Master; } }
		// The database's foreign keys to its tables, each checked as the user left it.
		void FillRelations() {
			var old = View.Relations ?? new RelationChoice[0];
			var relations = !MultiQuery || schema == null ? new RelationChoice[0] : schema.Tables.SelectMany(x => x.ForeignKeys.Where(k => FindTable(k.PrimaryKeyTable) != null).Select(k => new RelationChoice {
				MasterTable = k.PrimaryKeyTable, DetailTable = x.Name, Key = k })).ToArray();
			foreach(var relation in relations)
				relation.Checked = old.Any(o => o.Checked && o.IsSame(relation));
			View.Relations = relations;
		}
		// A failed connection reports its message; a good one clears the message of an earlier failure.
		void Connect() {
			string error = null;
			try {
				schema = new DevExpress.DataAccess.Sql.DBSchemaProviderEx().GetSchema(Connection, null);
			} catch(Exception e) when(e is System.Data.Common.DbException || e is InvalidOperationException || e is ArgumentException) {
				schema = null;
				error = e.Message;
			}
			RaiseError(error);
			View.Tables = schema == null ? new string[0] : schema.Tables.Concat(schema.Views).Select(x => x.Name).ToArray();
			View.Table = View.Tables.FirstOrDefault();
			FillRelations();
			RaiseChanged();
		}
		DevExpress.Xpo.DB.DBTable FindTable() { return FindTable(View.Table); }
		DevExpress.Xpo.DB.DBTable FindTable(string name) { return schema == null ? null : schema.Tables.Concat(schema.Views).FirstOrDefault(x => x.Name == name); }
		static DevExpress.DataAccess.Sql.SelectQuery CreateQuery(string table) {
			var query = new DevExpress.DataAccess.Sql.SelectQuery(table);
			query.Tables.Add(new DevExpress.DataAccess.Sql.Table { Name = table });
			return query;
		}
		// The chosen table's query; with checked relations, a query per table they join, and the relations, whose result schema nests each detail in its master.
		public override void Commit() {
			var table = FindTable();
			var query = CreateQuery(table.Name);
			var relations = MultiQuery ? View.Relations.Where(x => x.Checked).ToArray() : new RelationChoice[0];
			Model.Queries.Clear();
			Model.Relations.Clear();
			if(relations.Length > 0) {
				var results = new DevExpress.DataAccess.Sql.ResultSet();
				Model.Queries.Add(query);
				Model.Queries.AddRange(relations.SelectMany(x => new[] { x.MasterTable, x.DetailTable }).Distinct().Where(x => x != table.Name).Select(CreateQuery));
				foreach(var relation in relations) {
					var info = new DevExpress.DataAccess.Sql.MasterDetailInfo(relation.MasterTable, relation.DetailTable);
					// A second key between the same tables names its relation as the relations editor does: the name, "_" and a number from 1.
					for(int i = 1; Model.Relations.Any(x => x.Name == info.Name); i++)
						info.Name = relation.MasterTable + relation.DetailTable + "_" + i;
					if(relation.Key != null)
						info.KeyColumns.AddRange(relation.Key.PrimaryKeyTableKeyColumns.Zip(relation.Key.Columns, (master, detail) => new DevExpress.DataAccess.Sql.RelationColumnInfo(master, detail)));
					Model.Relations.Add(info);
				}
				results.Relations.AddRange(Model.Relations);
				foreach(var item in Model.Queries)
					results.Add(new DevExpress.DataAccess.Sql.ResultTable(item.Name, FindTable(item.Name).Columns));
				Model.DataSchema = results;
			} else {
				var dataSchema = new DevExpress.DataAccess.Native.Data.DataView(new DevExpress.DataAccess.Native.Data.SelectStatementResultRow[0]);
				dataSchema.ColumnDescriptors.AddRange(table.Columns.Select(x => DevExpress.DataAccess.Sql.ResultSet.CreateProperty(x.Name, x.Type)));
				Model.DataSchema = dataSchema;
			}
			Model.DataConnection = Connection;
			Model.ConnectionName = Model.DataConnection.Name;
			Model.Query = query;
		}
		public override Type GetNextPageType() { return ChooseReportTypePage<TModel>.DataPageType(Model.ReportType); }
	}
	// The lists of a master-detail report: the data's own list (or the data source's query the report shows) and the lists nested in its items (or the query's relations), each with its fields.
	public class MasterDetailSelectDataMembersPage<TModel> : ReportWizardPageBase<IMasterDetailSelectDataMembersPageView, TModel> where TModel : XtraReportModel {
		MasterDetailQueryInfo[] queries = new MasterDetailQueryInfo[0];
		object schema;
		public MasterDetailSelectDataMembersPage(IMasterDetailSelectDataMembersPageView view) : base(view) { view.Changed += (s, e) => RaiseChanged(); }
		public override bool MoveNextEnabled { get { return queries.Any(x => x.Checked && x.Fields.Any(f => f.Checked)); } }
		public override bool FinishEnabled { get { return MoveNextEnabled; } }
		public override void Begin() {
			if(schema != Model.DataSchema) {
				schema = Model.DataSchema;
				var master = schema is DevExpress.DataAccess.Sql.ResultSet ? Model.Query.Name : null;
				queries = new[] { master == null ? CreateQuery(string.Empty, "Master", new string[0], 0) : CreateQuery(master, master, new[] { master }, 0) };
				queries[0].Checked = true;
			}
			View.Initialize(queries);
		}
		MasterDetailQueryInfo CreateQuery(string name, string displayName, string[] path, int depth) {
			var columns = GetColumns(path);
			return new MasterDetailQueryInfo {
				Name = name, DisplayName = displayName, Checked = false,
				Fields = columns.Where(x => !IsList(x)).Select(x => new MasterDetailFieldInfo { Name = x.Name, DisplayName = x.ToString() }).ToArray(),
				Relations = depth > 1 ? new MasterDetailQueryInfo[0] : columns.Where(IsList).Select(x => CreateQuery(x.Name, x.ToString(), path.Concat(new[] { x.Name }).ToArray(), depth + 1)).ToArray()
			};
		}
		// The fields and lists of the list the names lead to: a typed list's items (a result set's query or relation, whose columns are its detail query's), or a list type's items.
		ColumnInfo[] GetColumns(string[] path) {
			var properties = GetSchemaProperties(schema);
			foreach(var name in path) {
				var list = properties.First(x => x.Name == name);
				properties = list is ITypedList ? ((ITypedList)list).GetItemProperties(null).Cast<PropertyDescriptor>() : GetItemProperties(list.PropertyType);
			}
			return properties.Select(ToColumn).ToArray();
		}
		static IEnumerable<PropertyDescriptor> GetItemProperties(Type listType) {
			var enumerable = listType.GetInterfaces().Concat(new[] { listType }).FirstOrDefault(x => x.IsGenericType && x.GetGenericTypeDefinition() == typeof(IEnumerable<>));
			return enumerable == null ? Enumerable.Empty<PropertyDescriptor>() : TypeDescriptor.GetProperties(enumerable.GetGenericArguments()[0]).Cast<PropertyDescriptor>();
		}
		public override void Commit() {
			Model.MasterDetailQueries = queries;
			Model.Columns = queries[0].Fields.Where(x => x.Checked).Select(x => new ColumnInfo { Name = x.Name, DisplayName = x.DisplayName }).ToArray();
			Model.GroupingLevels = new GroupingLevelInfo[0];
			Model.SummaryOptions = new ColumnInfoSummaryOptions[0];
		}
		public override Type GetNextPageType() { return typeof(MasterDetailAddGroupingLevelPage<TModel>); }
	}
	public class SelectColumnsPage<TModel> : ReportWizardPageBase<ISelectColumnsPageView, TModel> where TModel : XtraReportModel {
		List<ColumnInfo> available = new List<ColumnInfo>(), selected = new List<ColumnInfo>();
		public SelectColumnsPage(ISelectColumnsPageView view) : base(view) {
			view.AddColumnsClicked += (s, e) => Move(View.GetActiveAvailableColumns(), available, selected);
			view.AddAllColumnsClicked += (s, e) => Move(available.ToArray(), available, selected);
			view.RemoveColumnsClicked += (s, e) => Move(View.GetActiveSelectedColumns(), selected, available);
			view.RemoveAllColumnsClicked += (s, e) => Move(selected.ToArray(), selected, available);
			view.ActiveColumnsChanged += (s, e) => UpdateButtons();
		}
		public override bool MoveNextEnabled { get { return selected.Count > 0; } }
		public override bool FinishEnabled { get { return selected.Count > 0; } }
		public override void Begin() {
			var names = new HashSet<string>((Model.Columns ?? new ColumnInfo[0]).Select(x => x.Name));
			var columns = GetSchemaColumns(Model.DataSchema).Where(x => !IsList(x)).ToArray();
			selected = columns.Where(x => names.Contains(x.Name)).ToList();
			available = columns.Where(x => !names.Contains(x.Name)).ToList();
			Fill();
		}
		void Move(ColumnInfo[] columns, List<ColumnInfo> from, List<ColumnInfo> to) {
			foreach(var column in columns.Where(from.Contains)) {
				from.Remove(column);
				to.Add(column);
			}
			Fill();
			RaiseChanged();
		}
		void Fill() {
			View.FillAvailableColumns(available.ToArray());
			View.FillSelectedColumns(selected.ToArray());
			UpdateButtons();
		}
		void UpdateButtons() {
			View.EnableAddColumnsButton(View.GetActiveAvailableColumns().Length > 0);
			View.EnableAddAllColumnsButton(available.Count > 0);
			View.EnableRemoveColumnsButton(selected.Count > 0);
			View.EnableRemoveAllColumnsButton(selected.Count > 0);
		}
		public override void Commit() { Model.Columns = selected.ToArray(); }
		public override Type GetNextPageType() { return typeof(AddGroupingLevelPage<TModel>); }
	}
	// Edits the grouping levels of some columns through a grouping view, whose buttons add, combine, remove and move levels.
	class GroupingLevelsEditor {
		readonly IAddGroupingLevelPageView view;
		readonly Action changed;
		List<GroupingLevelInfo> levels = new List<GroupingLevelInfo>();
		ColumnInfo[] columns = new ColumnInfo[0];
		public GroupingLevelsEditor(IAddGroupingLevelPageView view, Action changed) {
			this.view = view;
			this.changed = changed;
			view.AddGroupingLevelClicked += (s, e) => Change(() => levels.Add(new GroupingLevelInfo(view.GetActiveAvailableColumns())), levels.Count);
			view.CombineGroupingLevelClicked += (s, e) => Change(() => levels[ActiveIndex] = new GroupingLevelInfo(levels[ActiveIndex].Columns.Concat(view.GetActiveAvailableColumns()).ToArray()), ActiveIndex);
			view.RemoveGroupingLevelClicked += (s, e) => Change(() => levels.RemoveAt(ActiveIndex), ActiveIndex - 1);
			view.GroupingLevelUpClicked += (s, e) => Change(() => Swap(ActiveIndex - 1), ActiveIndex - 1);
			view.GroupingLevelDownClicked += (s, e) => Change(() => Swap(ActiveIndex), ActiveIndex + 1);
			view.ActiveGroupingLevelChanged += (s, e) => UpdateButtons();
			view.ActiveAvailableColumnsChanged += (s, e) => UpdateButtons();
		}
		public GroupingLevelInfo[] Levels { get { return levels.ToArray(); } }
		// Shows the columns and those of the given levels that group only these columns.
		public void Edit(ColumnInfo[] columns, GroupingLevelInfo[] levels) {
			this.columns = columns ?? new ColumnInfo[0];
			var names = new HashSet<string>(this.columns.Select(x => x.Name));
			this.levels = (levels ?? new GroupingLevelInfo[0]).Where(x => x.Columns.All(c => names.Contains(c.Name))).ToList();
			Fill(0);
		}
		int ActiveIndex { get { return levels.IndexOf(view.GetActiveGroupingLevel()); } }
		void Swap(int index) { var level = levels[index]; levels[index] = levels[index + 1]; levels[index + 1] = level; }
		void Change(Action action, int activeIndex) {
			action();
			Fill(activeIndex);
			changed();
		}
		void Fill(int activeIndex) {
			var grouped = new HashSet<string>(levels.SelectMany(x => x.Columns).Select(x => x.Name));
			view.FillAvailableColumns(columns.Where(x => !grouped.Contains(x.Name)).ToArray());
			view.FillGroupingLevels(levels.ToArray());
			view.SetActiveGroupingLevel(levels.ElementAtOrDefault(Math.Max(0, activeIndex)));
			UpdateButtons();
		}
		void UpdateButtons() {
			bool hasColumns = view.GetActiveAvailableColumns().Length > 0;
			int index = ActiveIndex;
			view.EnableAddGroupingLevelButton(hasColumns);
			view.EnableCombineGroupingLevelButton(hasColumns && index >= 0);
			view.EnableRemoveGroupingLevelButton(index >= 0);
			view.EnableGroupingLevelUp(index > 0);
			view.EnableGroupingLevelDown(index >= 0 && index < levels.Count - 1);
		}
	}
	public class AddGroupingLevelPage<TModel> : ReportWizardPageBase<IAddGroupingLevelPageView, TModel> where TModel : XtraReportModel {
		readonly GroupingLevelsEditor editor;
		public AddGroupingLevelPage(IAddGroupingLevelPageView view) : base(view) { editor = new GroupingLevelsEditor(view, RaiseChanged); }
		public override void Begin() { editor.Edit(Model.Columns, Model.GroupingLevels); }
		public override void Commit() { Model.GroupingLevels = editor.Levels; }
		public override Type GetNextPageType() { return typeof(ChooseSummaryOptionsPage<TModel>); }
	}
	// Groups each checked list of a master-detail report by its checked fields, one list at a time.
	public class MasterDetailAddGroupingLevelPage<TModel> : ReportWizardPageBase<IMasterDetailAddGroupingLevelPageView, TModel> where TModel : XtraReportModel {
		readonly GroupingLevelsEditor editor;
		MasterDetailQueryInfo current;
		public MasterDetailAddGroupingLevelPage(IMasterDetailAddGroupingLevelPageView view) : base(view) {
			editor = new GroupingLevelsEditor((IAddGroupingLevelPageView)view, RaiseChanged);
			view.SelectedQueryChanged += (s, e) => Select();
		}
		public override void Begin() {
			current = null;
			var queries = Flatten(Model.MasterDetailQueries ?? new MasterDetailQueryInfo[0]).Where(x => x.Checked && x.Fields.Any(f => f.Checked)).ToArray();
			View.Initialize(queries);
			View.SelectedQuery = queries.FirstOrDefault();
			Select();
		}
		internal static IEnumerable<MasterDetailQueryInfo> Flatten(IEnumerable<MasterDetailQueryInfo> queries) { return queries.SelectMany(x => new[] { x }.Concat(Flatten(x.Relations))); }
		void Select() {
			if(current == View.SelectedQuery)
				return;
			Store();
			current = View.SelectedQuery;
			if(current != null)
				editor.Edit(current.Fields.Where(x => x.Checked).Select(x => new ColumnInfo { Name = x.Name, DisplayName = x.DisplayName }).ToArray(), current.GroupingLevels);
		}
		void Store() { if(current != null) current.GroupingLevels = editor.Levels; }
		public override void Commit() {
			Store();
			Model.GroupingLevels = Model.MasterDetailQueries[0].GroupingLevels;
		}
		public override Type GetNextPageType() { return typeof(MasterDetailChooseSummaryOptionsPage<TModel>); }
	}
	// The summaries of each checked list of a master-detail report, one list at a time: rows of a checked field and its functions.
	public class MasterDetailChooseSummaryOptionsPage<TModel> : ReportWizardPageBase<IMasterDetailChooseSummaryOptionsPageView, TModel> where TModel : XtraReportModel {
		MasterDetailQueryInfo current;
		public MasterDetailChooseSummaryOptionsPage(IMasterDetailChooseSummaryOptionsPageView view) : base(view) {
			view.SelectedQueryChanged += (s, e) => Select();
			view.ColumnSummariesChanged += (s, e) => RaiseChanged();
		}
		public override void Begin() {
			current = null;
			var queries = MasterDetailAddGroupingLevelPage<TModel>.Flatten(Model.MasterDetailQueries ?? new MasterDetailQueryInfo[0]).Where(x => x.Checked && x.Fields.Any(f => f.Checked)).ToArray();
			View.Initialize(queries);
			View.SelectedQuery = queries.FirstOrDefault();
			Select();
			View.IgnoreNullValues = Model.IgnoreNullValuesForSummary;
		}
		// The list's checked fields are offered, each as the column its rows already name where one does.
		void Select() {
			if(current == View.SelectedQuery)
				return;
			current = View.SelectedQuery;
			if(current == null)
				return;
			var named = current.Summaries.Select(x => x.Column).Where(x => x != null).ToArray();
			View.SetAvailableColumns(current.Fields.Where(x => x.Checked).Select(x => named.FirstOrDefault(c => c.Name == x.Name) ?? new ColumnInfo { Name = x.Name, DisplayName = x.DisplayName }).ToArray());
			View.FillColumnSummaries(current.Summaries);
		}
		public override void Commit() {
			Model.IgnoreNullValuesForSummary = View.IgnoreNullValues;
			Model.SummaryOptions = Model.MasterDetailQueries[0].Summaries.ToSummaryOptions();
		}
		public override Type GetNextPageType() { return typeof(ChooseReportLayoutPage<TModel>); }
	}
	public class ChooseSummaryOptionsPage<TModel> : ReportWizardPageBase<IChooseSummaryOptionsPageView, TModel> where TModel : XtraReportModel {
		ColumnInfoSummaryOptions[] options = new ColumnInfoSummaryOptions[0];
		public ChooseSummaryOptionsPage(IChooseSummaryOptionsPageView view) : base(view) { }
		public override void Begin() {
			var chosen = Model.SummaryOptions ?? new ColumnInfoSummaryOptions[0];
			options = (Model.Columns ?? new ColumnInfo[0]).Select(x => chosen.FirstOrDefault(o => o.ColumnInfo.Name == x.Name) ?? new ColumnInfoSummaryOptions(x)).ToArray();
			View.FillSummaryOptions(options);
			View.IgnoreNullValues = Model.IgnoreNullValuesForSummary;
		}
		public override void Commit() {
			Model.SummaryOptions = options.Where(x => x.Options.Count > 0).ToArray();
			Model.IgnoreNullValuesForSummary = View.IgnoreNullValues;
		}
		public override Type GetNextPageType() { return typeof(ChooseReportLayoutPage<TModel>); }
	}
	public class ChooseReportLayoutPage<TModel> : ReportWizardPageBase<IChooseReportLayoutPageView, TModel> where TModel : XtraReportModel {
		public ChooseReportLayoutPage(IChooseReportLayoutPageView view) : base(view) { }
		public override void Begin() {
			// A master-detail report is grouped where any of its checked lists is.
			var lists = Model.ReportType == ReportType.Master ? MasterDetailAddGroupingLevelPage<TModel>.Flatten(Model.MasterDetailQueries ?? new MasterDetailQueryInfo[0]).Where(x => x.Checked) : new MasterDetailQueryInfo[0];
			View.IsGroupedReport = (Model.GroupingLevels ?? new GroupingLevelInfo[0]).Length > 0 || lists.Any(x => (x.GroupingLevels ?? new GroupingLevelInfo[0]).Length > 0);
			View.Portrait = Model.Portrait;
			View.AdjustFieldWidth = Model.AdjustFieldWidth;
		}
		public override void Commit() {
			Model.Layout = View.ReportLayout;
			Model.Portrait = View.Portrait;
			Model.AdjustFieldWidth = View.AdjustFieldWidth;
		}
		public override Type GetNextPageType() { return typeof(ChooseReportStylePage<TModel>); }
	}
	public class ChooseReportStylePage<TModel> : ReportWizardPageBase<IChooseReportStylePageView, TModel> where TModel : XtraReportModel {
		public ChooseReportStylePage(IChooseReportStylePageView view) : base(view) { }
		public override void Commit() { Model.ReportStyleId = View.ReportStyleId; }
		public override Type GetNextPageType() { return typeof(SetReportTitlePage<TModel>); }
	}
	public class SetReportTitlePage<TModel> : ReportWizardPageBase<ISetReportTitlePageView, TModel> where TModel : XtraReportModel {
		public SetReportTitlePage(ISetReportTitlePageView view) : base(view) { }
		public override void Begin() { View.Title = Model.ReportTitle; }
		public override void Commit() { Model.ReportTitle = View.Title; }
		public override Type GetNextPageType() { return null; }
	}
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
