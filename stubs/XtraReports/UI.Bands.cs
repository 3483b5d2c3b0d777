// Plain stand-in for the framework's report bands and reports (DevExpress.XtraReports.UI), written from the library's calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using DevExpress.XtraReports.Parameters;

namespace DevExpress.XtraReports.UI {
	[Flags] public enum BandKind { None = 0, TopMargin = 1, ReportHeader = 2, PageHeader = 4, GroupHeader = 8, Detail = 16, DetailReport = 32, GroupFooter = 64, ReportFooter = 128, PageFooter = 256, BottomMargin = 512, SubBand = 1024 }

	public class BandCollection : XRControlCollectionBase<Band> {
		public BandCollection(XtraReportBase owner) : base(owner) { }
		public Band this[BandKind kind] { get { return GetBandByType(kind); } }
		public new int Add(Band band) { int index = 0; int w = band.GetWeightingFactor(); while(index < Count && this[index].GetWeightingFactor() <= w) index++; Insert(index, band); return index; }
		public Band GetBandByType(BandKind kind) { return this.FirstOrDefault(x => x.BandKind == kind); }
		public Band GetBandByType(Type type) { return this.FirstOrDefault(x => type.IsInstanceOfType(x)); }
	}

	public class SubBandCollection : Collection<SubBand> {
		public SubBandCollection(Band owner) { Owner = owner; }
		public Band Owner { get; private set; }
		public void AddRange(SubBand[] bands) { foreach(var b in bands) Add(b); }
		protected override void InsertItem(int index, SubBand item) { base.InsertItem(index, item); item.Parent = Owner; }
		protected override void RemoveItem(int index) { var item = this[index]; base.RemoveItem(index); if(item.Parent == Owner) item.Parent = null; }
		protected override void SetItem(int index, SubBand item) { this[index].Parent = null; base.SetItem(index, item); item.Parent = Owner; }
		protected override void ClearItems() { foreach(var b in this) b.Parent = null; base.ClearItems(); }
	}

	public abstract class Band : XRControl {
		SubBandCollection subBands;
		protected Band() { subBands = new SubBandCollection(this); HeightF = 100f; }
		public abstract BandKind BandKind { get; }
		public SubBandCollection SubBands { get { return subBands; } }
		internal override IEnumerable<XRControl> NestedControls { get { return SubBands.Cast<XRControl>().Concat(Controls); } }
		internal override void RemoveFromParentCollection(XRControl child) { if(child is SubBand && SubBands.Contains((SubBand)child)) SubBands.Remove((SubBand)child); else base.RemoveFromParentCollection(child); }
		public virtual int LevelInternal { get; set; }
		public void SetLevelCore(int level) { LevelInternal = level; }
		GroupFieldCollection sortFieldsInternal;
		public virtual GroupFieldCollection SortFieldsInternal { get { return sortFieldsInternal ?? (sortFieldsInternal = new GroupFieldCollection(this)); } }
		public virtual bool CanChangeBandHeight(float height) { return height >= 0; }
		public virtual bool CanAddControl(Type controlType, XRControl control) { return !typeof(XRTableOfContents).IsAssignableFrom(controlType) || BandKind == BandKind.ReportHeader || BandKind == BandKind.ReportFooter; }
		public RectangleF GetClientRectangle() { return new RectangleF(0, 0, WidthF, HeightF); }
		public int GetWeightingFactor() { int k = 0; for(int v = (int)BandKind; v > 1; v >>= 1) k++; return k * 100000 + (BandKind == BandKind.GroupHeader ? -LevelInternal : LevelInternal); }
		public bool PageBreak { get; set; }
		public virtual bool CanHaveSubBands { get { return true; } }
		public new BandScripts Scripts { get { return (BandScripts)base.Scripts; } }
		protected override XRControlScripts CreateScripts() { return new BandScripts(this); }
		public override bool CanHaveChildren { get { return true; } }
		public override float WidthF { get { var r = Report; return r != null && r != this ? r.WidthF : base.BoundsF.Width; } set { base.WidthF = value; } }
		public override RectangleF BoundsF { get { var b = base.BoundsF; return new RectangleF(b.X, b.Y, WidthF, b.Height); } set { base.BoundsF = value; } }
		public override RectangleF ClientRectangleF { get { return new RectangleF(0, 0, WidthF, HeightF); } }
	}

	public class DetailBand : Band {
		public override BandKind BandKind { get { return BandKind.Detail; } }
		GroupFieldCollection sortFields;
		public GroupFieldCollection SortFields { get { return sortFields ?? (sortFields = new GroupFieldCollection(this)); } }
		public override GroupFieldCollection SortFieldsInternal { get { return SortFields; } }
		public override int LevelInternal { get { return -1; } set { } }
		public bool KeepTogetherWithDetailReports { get; set; }
		public MultiColumn MultiColumn { get; } = new MultiColumn();
	}

	public class SubBand : Band {
		public override BandKind BandKind { get { return BandKind.SubBand; } }
		public override bool CanHaveSubBands { get { return false; } }
	}

	public class TopMarginBand : Band { public override BandKind BandKind { get { return BandKind.TopMargin; } } public override bool CanHaveSubBands { get { return false; } } }
	public class BottomMarginBand : Band { public override BandKind BandKind { get { return BandKind.BottomMargin; } } public override bool CanHaveSubBands { get { return false; } } }
	public class PageBand : Band { public override BandKind BandKind { get { return BandKind.PageHeader; } } }
	public class PageHeaderBand : PageBand { public override BandKind BandKind { get { return BandKind.PageHeader; } } }
	public class PageFooterBand : PageBand { public override BandKind BandKind { get { return BandKind.PageFooter; } } }
	public class ReportHeaderBand : Band { public override BandKind BandKind { get { return BandKind.ReportHeader; } } }
	public class ReportFooterBand : Band { public override BandKind BandKind { get { return BandKind.ReportFooter; } } public bool PrintAtBottom { get; set; } }


	public abstract class GroupBand : Band {
		public int Level { get { return LevelInternal; } set { LevelInternal = value; } }
		// The report numbers its groups 0 (innermost) up, with no gaps: a footer stays with the header it was
		// paired with; a band set to a taken level goes before the group there (after it when moved outwards);
		// a band new to the report with no level set (-1) goes outermost, one coming back after the group at its level;
		// a footer whose header is out of the report holds no level (goes outermost) until its header comes back.
		static readonly System.Runtime.CompilerServices.ConditionalWeakTable<XtraReportBase, List<GroupBand>> numbered = new System.Runtime.CompilerServices.ConditionalWeakTable<XtraReportBase, List<GroupBand>>();
		int level = -1, tieBias; bool wasNumbered; GroupHeaderBand partner;
		public override int LevelInternal {
			get { Renumber(Parent as XtraReportBase); return level; }
			set {
				var report = Parent as XtraReportBase;
				int old = report != null ? LevelInternal : level;
				tieBias = report != null && old < value ? 1 : report == null && value < 0 ? 0 : -1;
				level = value;
				Renumber(report);
			}
		}
		static void Renumber(XtraReportBase report) {
			if(report == null) return;
			var bands = report.Bands.OfType<GroupBand>().ToList();
			var last = numbered.GetOrCreateValue(report);
			foreach(var band in bands.Where(x => !last.Contains(x) && x.tieBias == 0)) {
				if(band.wasNumbered) band.tieBias = 1; else band.level = int.MaxValue;
			}
			foreach(var footer in bands.OfType<GroupFooterBand>().Where(x => x.partner != null && !bands.Contains(x.partner)))
				footer.level = int.MaxValue;
			var groups = bands.OfType<GroupHeaderBand>().Select(x => new List<GroupBand> { x }).ToList();
			foreach(var footer in bands.OfType<GroupFooterBand>().OrderBy(x => x.level).ThenBy(x => x.tieBias)) {
				var group = groups.FirstOrDefault(g => g.Count == 1 && g[0] == footer.partner)
					?? groups.FirstOrDefault(g => g.Count == 1 && g[0] is GroupHeaderBand && g[0].level == footer.level && !bands.OfType<GroupFooterBand>().Any(f => f != footer && f.partner == g[0]));
				if(group != null) group.Add(footer); else groups.Add(new List<GroupBand> { footer });
			}
			var ordered = groups.OrderBy(g => g[0].level).ThenBy(g => g.Sum(x => x.tieBias)).ToList();
			last.Clear();
			last.AddRange(bands);
			for(int i = 0; i < ordered.Count; i++) {
				foreach(var band in ordered[i]) { band.level = i; band.tieBias = 0; band.wasNumbered = true; }
				if(ordered[i].Count == 2 && ordered[i][1].partner == null) ordered[i][1].partner = (GroupHeaderBand)ordered[i][0];
			}
		}
		public bool RepeatEveryPage { get; set; }
		public new GroupBandScripts Scripts { get { return (GroupBandScripts)base.Scripts; } }
		protected override XRControlScripts CreateScripts() { return new GroupBandScripts(this); }
	}

	public class GroupHeaderBand : GroupBand {
		public override BandKind BandKind { get { return BandKind.GroupHeader; } }
		GroupFieldCollection groupFields;
		public GroupFieldCollection GroupFields { get { return groupFields ?? (groupFields = new GroupFieldCollection(this)); } }
		XRGroupSortingSummary sortingSummary;
		public XRGroupSortingSummary SortingSummary { get { return sortingSummary ?? (sortingSummary = new XRGroupSortingSummary(this)); } }
		public override GroupFieldCollection SortFieldsInternal { get { return GroupFields; } }
		public new GroupHeaderBandScripts Scripts { get { return (GroupHeaderBandScripts)base.Scripts; } }
		protected override XRControlScripts CreateScripts() { return new GroupHeaderBandScripts(this); }
	}

	public class GroupFooterBand : GroupBand {
		public override BandKind BandKind { get { return BandKind.GroupFooter; } }
	}

	public abstract class XtraReportBase : Band, DevExpress.XtraReports.Native.IDataContainer {
		public object GetEffectiveDataSource() { return DevExpress.XtraReports.Native.DataContainerExtensions.GetEffectiveDataSource(this); }
		BandCollection bands;
		protected XtraReportBase() { bands = new BandCollection(this); }
		public BandCollection Bands { get { return bands; } }
		internal override IEnumerable<XRControl> NestedControls { get { return Bands.Cast<XRControl>().Concat(Controls); } }
		internal override void RemoveFromParentCollection(XRControl child) { if(child is Band && Bands.Contains((Band)child)) Bands.Remove((Band)child); else base.RemoveFromParentCollection(child); }
		public XRGroupCollection Groups { get { return new XRGroupCollection(this); } }
		public virtual object DataSource { get; set; }
		public virtual string DataMember { get; set; }
		public virtual object DataAdapter { get; set; }
		public string FilterString { get; set; }
		public ReportPrintOptions ReportPrintOptions { get; } = new ReportPrintOptions();
		public new XtraReportBaseScripts Scripts { get { return (XtraReportBaseScripts)base.Scripts; } }
		protected override XRControlScripts CreateScripts() { return new XtraReportBaseScripts(this); }
		public override bool CanHaveSubBands { get { return false; } }
		public IList<Band> OrderedBands { get { return Bands.OrderBy(x => x.GetWeightingFactor()).ToList(); } }
		public IList<Band> AllBands { get { var result = new List<Band>(); foreach(var b in OrderedBands) { result.Add(b); foreach(SubBand sb in b.SubBands) result.Add(sb); var r = b as DetailReportBand; if(r != null) result.AddRange(r.AllBands); } return result; } }
		public IList<DetailReportBand> DetailReportBands { get { return Bands.OfType<DetailReportBand>().ToList(); } }
		public static Band CreateBand(BandKind kind) {
			switch(kind) {
				case BandKind.TopMargin: return new TopMarginBand();
				case BandKind.BottomMargin: return new BottomMarginBand();
				case BandKind.ReportHeader: return new ReportHeaderBand();
				case BandKind.ReportFooter: return new ReportFooterBand();
				case BandKind.PageHeader: return new PageHeaderBand();
				case BandKind.PageFooter: return new PageFooterBand();
				case BandKind.GroupHeader: return new GroupHeaderBand();
				case BandKind.GroupFooter: return new GroupFooterBand();
				case BandKind.Detail: return new DetailBand();
				case BandKind.DetailReport: return new DetailReportBand();
				case BandKind.SubBand: return new SubBand();
			}
			return null;
		}
	}

	public class DetailReportBand : XtraReportBase {
		public override BandKind BandKind { get { return BandKind.DetailReport; } }
		public int Level { get { return LevelInternal; } set { LevelInternal = value; } }
	}

	public class XtraReport : XtraReportBase {
		XRCrossBandControlCollection crossBandControls;
		internal override IEnumerable<XRControl> NestedControls { get { return base.NestedControls.Concat(CrossBandControls); } }
		public XRCrossBandControlCollection CrossBandControls { get { return crossBandControls ?? (crossBandControls = new XRCrossBandControlCollection(this)); } }
		internal override void RemoveFromParentCollection(XRControl child) { if(child is XRCrossBandControl && CrossBandControls.Contains(child)) ((IList)CrossBandControls).Remove(child); else base.RemoveFromParentCollection(child); }
		public XtraReport() { }
		public static readonly Size DefaultPageSize = new Size(850, 1100);
		public override BandKind BandKind { get { return BandKind.DetailReport; } }
		public override float WidthF { get { return PageWidth - Margins.Left - Margins.Right; } set { } }
		public override RectangleF ClientRectangleF { get { return new RectangleF(0, 0, WidthF, Bands.Sum(b => b.HeightF)); } }
		public ParameterCollection Parameters { get; } = new ParameterCollection();
		CalculatedFieldCollection calculatedFields;
		public CalculatedFieldCollection CalculatedFields { get { return calculatedFields ?? (calculatedFields = new CalculatedFieldCollection(this)); } }
		public XRControlStyleSheet StyleSheet { get; } = new XRControlStyleSheet();
		FormattingRuleSheet formattingRuleSheet;
		public FormattingRuleSheet FormattingRuleSheet { get { return formattingRuleSheet ?? (formattingRuleSheet = new FormattingRuleSheet(this)); } }
		public ComponentCollection ComponentStorage { get; } = new ComponentCollection();
		// The paper's size in the report's unit, upright: a paper kind other than Custom sets it, the orientation turns the page
		// (as the designer's Page does), and a new unit converts it and the margins, except while a saved layout loads.
		Size paperSize = DefaultPageSize;
		System.Drawing.Printing.PaperKind paperKind = System.Drawing.Printing.PaperKind.Letter;
		public System.Drawing.Printing.PaperKind PaperKind { get { return paperKind; } set { paperKind = value; if(value != System.Drawing.Printing.PaperKind.Custom) paperSize = DevExpress.XtraPrinting.Native.PageSizeInfo.GetPageSize(value, Dpi); } }
		public string PaperName { get; set; }
		public bool Landscape { get; set; }
		public int PageWidth { get { return Landscape ? paperSize.Height : paperSize.Width; } set { if(PaperKind == System.Drawing.Printing.PaperKind.Custom) paperSize = Landscape ? new Size(paperSize.Width, value) : new Size(value, paperSize.Height); } }
		public int PageHeight { get { return Landscape ? paperSize.Width : paperSize.Height; } set { if(PaperKind == System.Drawing.Printing.PaperKind.Custom) paperSize = Landscape ? new Size(value, paperSize.Height) : new Size(paperSize.Width, value); } }
		public Size PageSize { get { return new Size(PageWidth, PageHeight); } set { PageWidth = value.Width; PageHeight = value.Height; } }
		public System.Drawing.Printing.Margins Margins { get; set; } = new System.Drawing.Printing.Margins(100, 100, 100, 100);
		ReportUnit reportUnit;
		public ReportUnit ReportUnit { get { return reportUnit; } set {
			float oldDpi = Dpi, dpi = value.ToDpi();
			reportUnit = value; Dpi = dpi;
			if(PaperKind != System.Drawing.Printing.PaperKind.Custom) paperSize = DevExpress.XtraPrinting.Native.PageSizeInfo.GetPageSize(PaperKind, dpi);
			if(ReportIsLoading || oldDpi == dpi) return;
			if(PaperKind == System.Drawing.Printing.PaperKind.Custom) paperSize = DevExpress.XtraPrinting.GraphicsUnitConverter.Convert(paperSize, oldDpi, dpi);
			Func<int, int> convert = x => (int)Math.Round(DevExpress.XtraPrinting.GraphicsUnitConverter.Convert((float)x, oldDpi, dpi));
			Margins = new System.Drawing.Printing.Margins(convert(Margins.Left), convert(Margins.Right), convert(Margins.Top), convert(Margins.Bottom));
		} }
		public SizeF GridSizeF { get; set; } = new SizeF(12.5f, 12.5f);
		public SnappingMode SnappingMode { get; set; } = SnappingMode.SnapLines;
		public float SnapGridSize { get; set; } = 12.5f;
		public bool DrawGrid { get; set; } = true;
		public string ScriptsSource { get; set; }
		public string[] ScriptReferences { get; set; } = new string[0];
		public string SourceUrl { get; set; }
		public bool RollPaper { get; set; }
		public string PrinterName { get; set; }
		public string DataSourceSchema { get; set; }
		public string StyleSheetPath { get; set; }
		DevExpress.XtraReports.Native.Parameters.ParametersDataSource parametersDataSource;
		public DevExpress.XtraReports.Native.Parameters.ParametersDataSource ParametersDataSource { get { return parametersDataSource ?? (parametersDataSource = new DevExpress.XtraReports.Native.Parameters.ParametersDataSource(Parameters)); } }
		DevExpress.XtraPrinting.PrintingSystemBase printingSystem;
		public DevExpress.XtraPrinting.PrintingSystemBase PrintingSystem { get { return printingSystem ?? (printingSystem = new DevExpress.XtraPrinting.PrintingSystemBase()); } }
		public bool IsAttachedStyle(XRControlStyle style) { return style != null && StyleSheet.Contains(style); }
		public System.CodeDom.Compiler.CompilerErrorCollection ValidateScripts() { return ScriptsCompiler.Validate(this); }
		public string ScriptReferencesString { get; set; }
		public ScriptLanguage ScriptLanguage { get; set; }
		public string DisplayName { get; set; }
		public string Version { get; set; }
		public bool ReportIsLoading { get; private set; }
		public bool RequestParameters { get; set; } = true;
		public XtraReport MasterReport { get; set; }
		public XRWatermark Watermark { get; } = new XRWatermark();
		public DesignerOptions DesignerOptions { get; } = new DesignerOptions();
		public new XtraReportScripts Scripts { get { return (XtraReportScripts)base.Scripts; } }
		protected override XRControlScripts CreateScripts() { return new XtraReportScripts(this); }
		public IDictionary<string, string> Extensions { get; } = new Dictionary<string, string>();
		public ObjectStorageCollection ObjectStorage { get; } = new ObjectStorageCollection();
		public void ClearContent() { foreach(Band b in Bands) b.Controls.Clear(); CrossBandControls.Clear(); }
		public void SaveLayoutToXml(Stream stream) { DevExpress.XtraReports.Serialization.LayoutStorage.Save(this, stream); }
		public void SaveLayoutToXml(string fileName) { using(var stream = File.Create(fileName)) SaveLayoutToXml(stream); }
		public static XtraReport FromStream(Stream stream, bool loadState) { return DevExpress.XtraReports.Serialization.LayoutStorage.Load(stream); }
		public static XtraReport FromFile(string path, bool loadState) { using(var stream = File.OpenRead(path)) return FromStream(stream, loadState); }
		public XtraReport CloneReport(bool includeDataProperties) { using(var stream = new MemoryStream()) { SaveLayoutToXml(stream); stream.Position = 0; var clone = FromStream(stream, true); foreach(var x in Extensions) clone.Extensions[x.Key] = x.Value; if(includeDataProperties) clone.CopyDataProperties(this); return clone; } }
		public void CopyDataProperties(XtraReportBase source) { DataSource = source.DataSource; DataMember = source.DataMember; DataAdapter = source.DataAdapter; }
		public override void BeginInit() { ReportIsLoading = true; }
		public override void EndInit() { ReportIsLoading = false; }
		public static XtraReport GetDefaultReport() { var report = new XtraReport(); report.Bands.Add(new TopMarginBand()); report.Bands.Add(new DetailBand()); report.Bands.Add(new BottomMarginBand()); return report; }
		public static new Band CreateBand(BandKind kind) { return XtraReportBase.CreateBand(kind); }
	}

	public class ComponentCollection : Collection<IComponent> { public void AddRange(IComponent[] items) { foreach(var x in items) Add(x); } }
	public class ObjectStorageCollection : Collection<object> { }
	public enum ReportUnit { HundredthsOfAnInch, TenthsOfAMillimeter, Pixels }
	public static class ReportUnitExtensions { public static float ToDpi(this ReportUnit unit) { return unit == ReportUnit.TenthsOfAMillimeter ? 254f : unit == ReportUnit.Pixels ? 96f : 100f; } }
	[Flags] public enum SnappingMode { None = 0, SnapLines = 1, SnapToGrid = 2, SnapToGridAndSnapLines = 3 }
}
