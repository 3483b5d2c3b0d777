// Plain stand-in for the framework's report controls (DevExpress.XtraReports.UI), written from the library's calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports;

namespace DevExpress.XtraReports.UI {
	public enum VerticalAnchorStyles { None = 0, Top = 1, Bottom = 2, Both = 3 }
	public enum HorizontalAnchorStyles { None = 0, Left = 1, Right = 2, Both = 3 }

	[TypeConverter(typeof(ExpandableObjectConverter))]
	public class XRSummary {
		public string FormatString { get; set; }
		public SummaryFunc Func { get; set; }
		public SummaryRunning Running { get; set; }
		public bool IgnoreNullValues { get; set; }
	}
	public enum SummaryFunc { Avg, Count, DCount, Max, Min, Median, Sum, RecordNumber, Percentage, RunningSum, StdDev, StdDevP, Var, VarP, DAvg, DSum, DStdDev, DStdDevP, DVar, DVarP, Custom }
	public enum SummaryRunning { None, Group, Page, Report }

	public class XRLabel : XRControl {
		public string[] Lines { get { return Text == null ? new string[0] : Text.Split(new[] { "\r\n", "\n" }, StringSplitOptions.None); } set { Text = value == null ? null : string.Join(Environment.NewLine, value); } }
		public XRSummary Summary { get; } = new XRSummary();
		public SortingOptions InteractiveSorting { get; } = new SortingOptions();
		public bool Multiline { get; set; }
		public bool AutoWidth { get; set; }
		public float Angle { get; set; }
		public string FormatString { get; set; }
		public new XRLabelScripts Scripts { get { return (XRLabelScripts)base.Scripts; } }
		protected override XRControlScripts CreateScripts() { return new XRLabelScripts(this); }
	}
	[TypeConverter(typeof(ExpandableObjectConverter))]
	public class SortingOptions { public Band TargetBand { get; set; } public string FieldName { get; set; } }

	public class XRGroup {
		public XRGroup(GroupHeaderBand header, GroupFooterBand footer) { Header = header; Footer = footer; }
		public GroupHeaderBand Header { get; private set; }
		public GroupFooterBand Footer { get; private set; }
		public int Level { get { return Header != null ? Header.Level : Footer.Level; } }
		public GroupFieldCollection GroupFields { get { return Header?.GroupFields; } }
		public bool Contains(GroupBand band) { return band != null && (band == Header || band == Footer); }
	}
	public class XRGroupCollection : IEnumerable<XRGroup> {
		readonly List<XRGroup> groups;
		public XRGroupCollection(XtraReportBase report) {
			var headers = report.Bands.OfType<GroupHeaderBand>().ToList();
			var footers = report.Bands.OfType<GroupFooterBand>().ToList();
			groups = headers.Select(x => x.Level).Concat(footers.Select(x => x.Level)).Distinct().OrderBy(x => x)
				.Select(level => new XRGroup(headers.FirstOrDefault(x => x.Level == level), footers.FirstOrDefault(x => x.Level == level))).ToList();
		}
		public int Count { get { return groups.Count; } }
		public XRGroup this[int index] { get { return groups[index]; } }
		public int IndexOf(XRGroup group) { return groups.FindIndex(x => x.Header == group.Header && x.Footer == group.Footer); }
		public XRGroup FindGroupByBand(GroupBand band) { return groups.FirstOrDefault(x => x.Contains(band)); }
		public IEnumerator<XRGroup> GetEnumerator() { return groups.GetEnumerator(); }
		IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
	}

	public class XRPanel : XRControl { public override bool CanHaveChildren { get { return true; } } }
	public class XRPageBreak : XRControl { }
	public class XRLine : XRControl { public LineDirection LineDirection { get; set; } public System.Drawing.Drawing2D.DashStyle LineStyle { get; set; } public float LineWidth { get; set; } = 1; }
	public enum LineDirection { Horizontal, Vertical, Slant, BackSlant }
	/// <summary>
	/// Checked and CheckState are two separate auto-properties in this stub, so setting one leaves
	/// the other as it was, unlike the library's check box, where setting either updates the other.
	/// </summary>
	public class XRCheckBox : XRControl { public bool Checked { get; set; } public CheckState CheckState { get; set; } }
	public enum CheckState { Unchecked, Checked, Indeterminate }
	public class XRPictureBox : XRControl { public Image Image { get; set; } public string ImageUrl { get; set; } public ImageSizeMode Sizing { get; set; } public ImageAlignment ImageAlignment { get; set; } }
	public enum ImageSizeMode { Normal, StretchImage, AutoSize, CenterImage, ZoomImage, Squeeze, Tile }
	public enum ImageAlignment { Default, TopLeft, TopCenter, TopRight, MiddleLeft, MiddleCenter, MiddleRight, BottomLeft, BottomCenter, BottomRight }
	public class XRPageInfo : XRLabel { public string Format { get; set; } public PageInfo PageInfo { get; set; } public int StartPageNumber { get; set; } = 1; public GroupBand RunningBand { get; set; } }
	public enum PageInfo { None, PageNumber, PageNumberOfTotal, DateTime, UserName, RomanLowPageNumber, RomanHiPageNumber, NumberOfTotal, Total }
	// One document, as a rich text box keeps it: the text is the RTF's plain text, and text set is written as RTF; the RTF is what is saved.
	public class XRRichText : XRControl {
		string rtf;
		public string Rtf { get { return rtf; } set { rtf = value; base.Text = value == null ? null : PlainText(value); } }
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public override string Text { get { return base.Text; } set { base.Text = value; rtf = value == null ? null : @"{\rtf1 " + value.Replace(@"\", @"\\").Replace("{", @"\{").Replace("}", @"\}").Replace("\r\n", "\n").Replace("\n", @"\par ") + "}"; } }
		/// <summary>
		/// This is a plain auto-property here, not tied to Rtf or Text, so setting it changes
		/// neither of them; in the library it carries the control's RTF content for serialization.
		/// </summary>
		public string SerializableRtfString { get; set; }
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public string[] Lines { get { return Text == null ? new string[0] : Text.Split(new[] { "\r\n", "\n" }, StringSplitOptions.None); } set { Text = value == null ? null : string.Join(Environment.NewLine, value); } }
		// The text of the RTF's groups, without its control words (\par and \line break lines, \'hh is a character) and
		// without the groups that hold no text (font and colour tables, style sheet, information, \* destinations).
		static string PlainText(string rtf) {
			var text = new System.Text.StringBuilder();
			var skipped = new Stack<bool>();
			bool skip = false;
			for(int i = 0; i < rtf.Length; i++) {
				char c = rtf[i];
				if(c == '{') { skipped.Push(skip); skip |= System.Text.RegularExpressions.Regex.IsMatch(rtf.Substring(i + 1), @"^\\(\*|fonttbl|colortbl|stylesheet|info)"); }
				else if(c == '}') skip = skipped.Count > 0 && skipped.Pop();
				else if(c == '\\' && i + 1 < rtf.Length && !char.IsLetter(rtf[i + 1]) && rtf[i + 1] != '\'') { if(!skip && "\\{}".IndexOf(rtf[i + 1]) >= 0) text.Append(rtf[i + 1]); i++; }
				else if(c == '\\') {
					var word = System.Text.RegularExpressions.Regex.Match(rtf.Substring(i + 1), @"^('[0-9a-fA-F]{2}|[a-z]+-?\d* ?)").Value;
					i += word.Length;
					if(skip) continue;
					if(word.StartsWith("'")) text.Append((char)Convert.ToInt32(word.Substring(1), 16));
					else if(word.TrimEnd() == "par" || word.TrimEnd() == "line") text.Append(Environment.NewLine);
				}
				else if(!skip && c != '\r' && c != '\n') text.Append(c);
			}
			return text.ToString();
		}
	}
	public class XRCharacterComb : XRLabel { public float CellWidth { get; set; } public float CellHeight { get; set; } public float CellHorizontalSpacing { get; set; } public float CellVerticalSpacing { get; set; } public SizeMode CellSizeMode { get; set; } }
	public enum SizeMode { Custom, AutoWidth, AutoHeight, AutoSize }
	public class XRZipCode : XRControl { public int SegmentWidth { get; set; } = 4; }
	public class XRBarCode : XRControl { public DevExpress.XtraPrinting.BarCode.BarCodeGeneratorBase Symbology { get; set; } = new DevExpress.XtraPrinting.BarCode.Code128Generator(); public bool AutoModule { get; set; } public float Module { get; set; } = 2; public bool ShowText { get; set; } = true; }
	public class XRShape : XRControl { public DevExpress.XtraPrinting.Shape.ShapeBase Shape { get; set; } = new DevExpress.XtraPrinting.Shape.ShapeEllipse(); public int Angle { get; set; } public bool Stretch { get; set; } public Color FillColor { get; set; } public int LineWidth { get; set; } = 1; }
	/// <summary>
	/// The gauge has an empty body in this stub, while the library's gauge control has its own
	/// members, such as its view.
	/// </summary>
	public class XRGauge : XRControl { }
	public class XRSparkline : XRControl, DevExpress.XtraReports.Native.IDataContainer { public DevExpress.Sparkline.SparklineViewBase View { get; set; } = new DevExpress.Sparkline.LineSparklineView(); public object DataSource { get; set; } public string DataMember { get; set; } public object DataAdapter { get; set; } public string ValueMember { get; set; } object DevExpress.XtraReports.Native.IDataContainer.GetEffectiveDataSource() { return DevExpress.XtraReports.Native.DataContainerExtensions.GetEffectiveDataSource((DevExpress.Data.IDataContainerBase)this); } }

	public abstract class SubreportBase : XRControl {
		public XtraReport ReportSource { get; set; }
		public new SubreportBaseScripts Scripts { get { return (SubreportBaseScripts)base.Scripts; } }
		protected override XRControlScripts CreateScripts() { return new SubreportBaseScripts(this); }
	}
	public class XRSubreport : SubreportBase {
		public string ReportSourceUrl { get; set; }
		public ParameterBindingCollection ParameterBindings { get; } = new ParameterBindingCollection();
		public bool GenerateOwnPages { get; set; }
	}

	public abstract class XRCrossBandControl : XRControl {
		public Band StartBand { get; set; }
		public DevExpress.Utils.PointFloat StartPointFloat { get { return new DevExpress.Utils.PointFloat(StartPointF); } set { StartPointF = value.ToPointF(); } }
		public DevExpress.Utils.PointFloat EndPointFloat { get { return new DevExpress.Utils.PointFloat(EndPointF); } set { EndPointF = value.ToPointF(); } }
		public float Width { get { return WidthF; } set { WidthF = value; } }
		public bool AreValidBandIndexes(Band startBand, Band endBand) { var bands = RootReport?.AllBands; if(bands == null || startBand == null || endBand == null) return false; int s = bands.IndexOf(startBand), e = bands.IndexOf(endBand); return s >= 0 && e >= 0 && s <= e; }
		public Band EndBand { get; set; }
		public PointF StartPointF { get; set; }
		public PointF EndPointF { get; set; }
		public override Band Band { get { return StartBand; } }
	}
	public class XRCrossBandLine : XRCrossBandControl { public System.Drawing.Drawing2D.DashStyle LineStyle { get; set; } }
	public class XRCrossBandBox : XRCrossBandControl { }

	public enum CellInsertPosition { Left, Right }
	public class XRTable : XRControl, IEnumerable {
		public IEnumerator GetEnumerator() { return Rows.GetEnumerator(); }
		XRTableRowCollection rows;
		public XRTable() { rows = new XRTableRowCollection(this); }
		public XRTableRowCollection Rows { get { return rows; } }
		public override bool CanHaveChildren { get { return true; } }
		public XRTableRow InsertRowAbove(XRTableRow baseRow) { var row = new XRTableRow(); Rows.Insert(baseRow == null ? 0 : Rows.IndexOf(baseRow), row); return row; }
		public XRTableRow InsertRowBelow(XRTableRow baseRow) { var row = new XRTableRow(); Rows.Insert(baseRow == null ? Rows.Count : Rows.IndexOf(baseRow) + 1, row); return row; }
		public void DeleteRow(XRTableRow row) { Rows.Remove(row); }
		public XRTableRow CreateRow() { return new XRTableRow(); }
		public IEnumerable<XRTableCell> GetAlignedCells(XRTableCell baseCell, CellInsertPosition position) {
			float x = position == CellInsertPosition.Left ? baseCell.LeftF : baseCell.RightF;
			foreach(XRTableRow row in Rows) {
				var cell = position == CellInsertPosition.Left ? row.Cells.FirstOrDefault(c => c.LeftF <= x && x < c.RightF) : row.Cells.FirstOrDefault(c => c.LeftF < x && x <= c.RightF);
				if(cell != null) yield return cell;
			}
		}
	}
	public class XRTableRowCollection : IEnumerable<XRTableRow> {
		readonly XRTable table;
		public XRTableRowCollection(XRTable table) { this.table = table; }
		public int Count { get { return table.Controls.Count; } }
		public XRTableRow this[int index] { get { return (XRTableRow)table.Controls[index]; } }
		public XRTableRow FirstRow { get { return Count > 0 ? this[0] : null; } }
		public XRTableRow LastRow { get { return Count > 0 ? this[Count - 1] : null; } }
		public void Add(XRTableRow row) { table.Controls.Add(row); }
		public void AddRange(XRTableRow[] rows) { foreach(var r in rows) Add(r); }
		public void Insert(int index, XRTableRow row) { table.Controls.Insert(index, row); }
		public void Remove(XRTableRow row) { table.Controls.Remove(row); }
		public int IndexOf(XRTableRow row) { return table.Controls.IndexOf(row); }
		public IEnumerator<XRTableRow> GetEnumerator() { return table.Controls.Cast<XRTableRow>().GetEnumerator(); }
		IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
	}
	public class XRTableRow : XRControl {
		XRTableCellCollection cells;
		public XRTableRow() { cells = new XRTableCellCollection(this); }
		public XRTableCellCollection Cells { get { return cells; } }
		public XRTable Table { get { return Parent as XRTable; } }
		public double Weight { get; set; } = 1;
		public int Index { get { return Table == null ? -1 : Table.Rows.IndexOf(this); } }
		public XRTableCell CreateCell() { return new XRTableCell(); }
		public XRTableCell[] CloneCells() { return Cells.Select(c => { var n = new XRTableCell { Weight = c.Weight, WidthF = c.WidthF, HeightF = c.HeightF }; n.AssignStyle(c.InnerStyle); return n; }).ToArray(); }
		public void SetCellRange(XRTableCell[] cells) { Controls.Clear(); Cells.AddRange(cells); }
		public XRTableCell InsertCell(int index) { var cell = new XRTableCell(); Cells.Insert(index, cell); return cell; }
		public void DeleteCell(XRTableCell cell) { Cells.Remove(cell); }
		public override bool CanHaveChildren { get { return true; } }
	}
	public class XRTableCellCollection : IEnumerable<XRTableCell> {
		readonly XRTableRow row;
		public XRTableCellCollection(XRTableRow row) { this.row = row; }
		public int Count { get { return row.Controls.Count; } }
		public XRTableCell this[int index] { get { return (XRTableCell)row.Controls[index]; } }
		public void Add(XRTableCell cell) { row.Controls.Add(cell); }
		public void AddRange(XRTableCell[] cells) { foreach(var c in cells) Add(c); }
		public void Insert(int index, XRTableCell cell) { row.Controls.Insert(index, cell); }
		public void Remove(XRTableCell cell) { row.Controls.Remove(cell); }
		public int IndexOf(XRTableCell cell) { return row.Controls.IndexOf(cell); }
		public IEnumerator<XRTableCell> GetEnumerator() { return row.Controls.Cast<XRTableCell>().GetEnumerator(); }
		IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
	}
	public class XRTableCell : XRLabel {
		public XRTableRow Row { get { return Parent as XRTableRow; } }
		public double Weight { get; set; } = 1;
		public int RowSpan { get; set; } = 1;
		public int Index { get { return Row == null ? -1 : Row.Cells.IndexOf(this); } }
		public override bool CanHaveChildren { get { return true; } }
	}

	public abstract class XRTableOfContentsLevelBase {
		public float Height { get; set; }
		public int Indent { get; set; }
		public Font Font { get; set; }
		public Color ForeColor { get; set; }
		public Color BackColor { get; set; }
		public TextAlignment TextAlignment { get; set; }
		public string StyleName { get; set; }
		public PaddingInfo Padding { get; set; }
		public XRTableOfContents Parent { get; set; }
	}
	public class XRTableOfContentsLevel : XRTableOfContentsLevelBase { public char LeaderSymbol { get; set; } = '.'; }
	public class XRTableOfContentsTitle : XRTableOfContentsLevelBase { public string Text { get; set; } }
	public class XRTableOfContentsLevelCollection : Collection<XRTableOfContentsLevel> {
		public XRTableOfContentsLevelCollection() { }
		public XRTableOfContentsLevelCollection(XRTableOfContents owner) { Owner = owner; }
		public XRTableOfContents Owner { get; private set; }
		public void AddRange(XRTableOfContentsLevel[] levels) { foreach(var l in levels) Add(l); }
		protected override void InsertItem(int index, XRTableOfContentsLevel item) { base.InsertItem(index, item); item.Parent = Owner; }
		protected override void RemoveItem(int index) { this[index].Parent = null; base.RemoveItem(index); }
	}
	public class XRTableOfContents : XRControl {
		XRTableOfContentsLevelCollection levels;
		public XRTableOfContents() { levels = new XRTableOfContentsLevelCollection(this); LevelTitle.Parent = this; LevelDefault.Parent = this; }
		public XRTableOfContentsLevelCollection Levels { get { return levels; } }
		public XRTableOfContentsTitle LevelTitle { get; } = new XRTableOfContentsTitle();
		public XRTableOfContentsLevel LevelDefault { get; } = new XRTableOfContentsLevel();
		public int MaxNestingLevel { get; set; }
	}

	public class XRChart : XRControl, DevExpress.XtraCharts.Native.IChartContainer, DevExpress.XtraCharts.Native.IChartInteractionProvider, DevExpress.XtraReports.Native.IDataContainer {
		public event DevExpress.XtraCharts.HotTrackEventHandler ObjectHotTracked;
		public event DevExpress.XtraCharts.HotTrackEventHandler ObjectSelected;
		readonly DevExpress.XtraCharts.Native.Chart chart;
		public XRChart() { chart = new DevExpress.XtraCharts.Native.Chart(this); }
		public DevExpress.XtraCharts.Native.Chart Chart { get { return chart; } }
		public object DataSource { get { return chart.DataSource; } set { chart.DataSource = value; } }
		public string DataMember { get { return chart.DataMember; } set { chart.DataMember = value; } }
		public object DataAdapter { get; set; }
		object DevExpress.XtraReports.Native.IDataContainer.GetEffectiveDataSource() { return DevExpress.XtraReports.Native.DataContainerExtensions.GetEffectiveDataSource((DevExpress.Data.IDataContainerBase)this); }
		public string SeriesDataMember { get { return chart.SeriesDataMember; } set { chart.SeriesDataMember = value; } }
		public string PaletteName { get { return chart.PaletteName; } set { chart.PaletteName = value; } }
		public string IndicatorsPaletteName { get { return chart.IndicatorsPaletteName; } set { chart.IndicatorsPaletteName = value; } }
		public int PaletteBaseColorNumber { get; set; }
		public DevExpress.XtraCharts.SeriesCollection Series { get { return chart.Series; } }
		public DevExpress.XtraCharts.SeriesBase SeriesTemplate { get { return chart.SeriesTemplate; } }
		public DevExpress.XtraCharts.Diagram Diagram { get { return chart.Diagram; } set { chart.Diagram = value; } }
		public DevExpress.XtraCharts.Legend Legend { get { return chart.Legend; } }
		public DevExpress.XtraCharts.LegendCollection Legends { get { return chart.Legends; } }
		public DevExpress.XtraCharts.ChartTitleCollection Titles { get { return chart.Titles; } }
		public DevExpress.XtraCharts.AnnotationRepository AnnotationRepository { get { return chart.AnnotationRepository; } }
		public DevExpress.XtraCharts.AnnotationCollection Annotations { get { return chart.Annotations; } }
		public DevExpress.XtraCharts.PaletteRepository PaletteRepository { get { return chart.PaletteRepository; } }
		public DevExpress.XtraCharts.PaletteRepository IndicatorsPaletteRepository { get { return chart.IndicatorsPaletteRepository; } }
		public DevExpress.XtraCharts.BackgroundImage BackImage { get { return chart.BackImage; } }
		public DevExpress.XtraCharts.RectangleFillStyle FillStyle { get { return chart.FillStyle; } }
		public DevExpress.XtraCharts.EmptyChartText EmptyChartText { get { return chart.EmptyChartText; } }
		public DevExpress.XtraCharts.SmallChartText SmallChartText { get { return chart.SmallChartText; } }
		public DevExpress.XtraCharts.SeriesNameTemplate SeriesNameTemplate { get { return chart.SeriesNameTemplate; } }
		public DevExpress.XtraCharts.SortingMode SeriesSorting { get { return chart.SeriesSorting; } set { chart.SeriesSorting = value; } }
		public DevExpress.XtraCharts.ChartImageType ImageType { get; set; }
		public DevExpress.XtraCharts.PivotGridDataSourceOptions PivotGridDataSourceOptions { get { return chart.DataContainer.PivotGridDataSourceOptions; } }
		public new XRChartScripts Scripts { get { return (XRChartScripts)base.Scripts; } }
		protected override XRControlScripts CreateScripts() { return new XRChartScripts(this); }
	}

	public abstract class DataContainerComponent : NamedComponent, DevExpress.XtraReports.Native.IDataContainer {
		public virtual object DataSource { get; set; }
		public virtual string DataMember { get; set; }
		public virtual object DataAdapter { get; set; }
		protected virtual XtraReportBase OwnerReport { get { return null; } }
		public object GetEffectiveDataSource() { return DataSource ?? DevExpress.XtraReports.Native.DataContainerExtensions.GetEffectiveDataSource(OwnerReport); }
		public string GetEffectiveDataMember() { return DataSource != null ? DataMember : OwnerReport?.DataMember; }
	}
}
