// Plain stand-in for the framework's report pivot grid (DevExpress.XtraReports.UI, DevExpress.XtraReports.UI.PivotGrid), written from the library's calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using DevExpress.XtraPivotGrid;
using DevExpress.XtraPivotGrid.Data;
using DevExpress.XtraReports.UI.PivotGrid;

namespace DevExpress.XtraReports.UI {
	[TypeConverter(typeof(ExpandableObjectConverter))]
	public class XRAppearanceObject {
		public Color BackColor { get; set; }
		public Color ForeColor { get; set; }
		public Color BorderColor { get; set; }
		public Font Font { get; set; }
		public DevExpress.XtraPrinting.TextAlignment TextHorizontalAlignment { get; set; }
		public bool WordWrap { get; set; }
		public void Reset() { BackColor = Color.Empty; ForeColor = Color.Empty; BorderColor = Color.Empty; Font = null; WordWrap = false; }
		public void Assign(XRAppearanceObject source) { BackColor = source.BackColor; ForeColor = source.ForeColor; BorderColor = source.BorderColor; Font = source.Font; TextHorizontalAlignment = source.TextHorizontalAlignment; WordWrap = source.WordWrap; }
	}

	public class XRPivotGrid : XRControl, IPivotGridDataContainer, DevExpress.XtraReports.Native.IDataContainer {
		readonly PivotGridData data = new PivotGridData();
		XRPivotGridFieldCollection fields;
		public XRPivotGrid() { fields = new XRPivotGridFieldCollection(this); }
		public XRPivotGridFieldCollection Fields { get { return fields; } }
		public object DataSource { get { return data.DataSource; } set { data.DataSource = value; } }
		public string DataMember { get { return data.DataMember; } set { data.DataMember = value; } }
		public object DataAdapter { get; set; }
		object DevExpress.XtraReports.Native.IDataContainer.GetEffectiveDataSource() { return DevExpress.XtraReports.Native.DataContainerExtensions.GetEffectiveDataSource((DevExpress.Data.IDataContainerBase)this); }
		public string OLAPConnectionString { get; set; }
		public PrefilterBase Prefilter { get; } = new PrefilterBase();
		public PivotGridOptionsView OptionsView { get; } = new PivotGridOptionsView();
		public PivotGridOptionsPrint OptionsPrint { get; } = new PivotGridOptionsPrint();
		public PivotGridOptionsData OptionsData { get; } = new PivotGridOptionsData();
		public PivotGridOptionsCustomization OptionsCustomization { get; } = new PivotGridOptionsCustomization();
		public PivotGridOptionsDataField OptionsDataField { get; } = new PivotGridOptionsDataField();
		public PivotGridOptionsChartDataSource OptionsChartDataSource { get; } = new PivotGridOptionsChartDataSource();
		public PivotGridOptionsBehaviorBase OptionsBehavior { get; } = new PivotGridOptionsBehaviorBase();
		public PivotGridOptionsLayout OptionsLayout { get; } = new PivotGridOptionsLayout();
		public XRPivotGridAppearances Appearance { get; } = new XRPivotGridAppearances();
		public event DevExpress.XtraPrinting.BrickEventHandler BrickCreated;
		protected virtual void OnBrickCreated(DevExpress.XtraPrinting.BrickEventArgs e) { BrickCreated?.Invoke(this, e); }
		PivotGridData IPivotGridDataContainer.Data { get { return data; } }
		public new XRPivotGridScripts Scripts { get { return (XRPivotGridScripts)base.Scripts; } }
		protected override XRControlScripts CreateScripts() { return new XRPivotGridScripts(this); }
		public void RestoreLayoutCore(DevExpress.Utils.Serializing.XmlXtraSerializer serializer, string path, DevExpress.Utils.OptionsLayoutBase options) { using(var stream = File.OpenRead(path)) serializer.DeserializeObject(this, stream, data.AppName, options); }
		public void SaveLayoutCore(DevExpress.Utils.Serializing.XmlXtraSerializer serializer, string path, DevExpress.Utils.OptionsLayoutBase options) { using(var stream = File.Create(path)) serializer.SerializeObject(this, stream, data.AppName, options); }
	}
}

namespace DevExpress.XtraReports.UI.PivotGrid {
	using DevExpress.XtraReports.UI;

	public interface IPivotGridDataContainer { PivotGridData Data { get; } }

	public class XRPivotGridAppearances {
		public XRAppearanceObject Cell { get; } = new XRAppearanceObject();
		public XRAppearanceObject CustomTotalCell { get; } = new XRAppearanceObject();
		public XRAppearanceObject FieldHeader { get; } = new XRAppearanceObject();
		public XRAppearanceObject FieldValue { get; } = new XRAppearanceObject();
		public XRAppearanceObject FieldValueGrandTotal { get; } = new XRAppearanceObject();
		public XRAppearanceObject FieldValueTotal { get; } = new XRAppearanceObject();
		public XRAppearanceObject GrandTotalCell { get; } = new XRAppearanceObject();
		public XRAppearanceObject Lines { get; } = new XRAppearanceObject();
		public XRAppearanceObject TotalCell { get; } = new XRAppearanceObject();
		public void SaveLayoutToXml(string path) { using(var stream = File.Create(path)) new DevExpress.Utils.Serializing.XmlXtraSerializer().SerializeObject(this, stream, string.Empty); }
		public void RestoreLayoutFromXml(string path) { using(var stream = File.OpenRead(path)) new DevExpress.Utils.Serializing.XmlXtraSerializer().DeserializeObject(this, stream, string.Empty); }
	}

	public class XRPivotGridCustomTotal {
		public PivotSummaryType SummaryType { get; set; }
		public string Tag { get; set; }
		public XRAppearanceObject Appearance { get; } = new XRAppearanceObject();
	}
	public class XRPivotGridCustomTotalCollection : Collection<XRPivotGridCustomTotal> {
		public XRPivotGridCustomTotal Add(PivotSummaryType summaryType) { var total = new XRPivotGridCustomTotal { SummaryType = summaryType }; Add(total); return total; }
	}

	public class XRPivotGridField : PivotGridFieldBase {
		public XRPivotGridField() { }
		public XRPivotGridField(string fieldName, PivotArea area) : base(fieldName, area) { }
		public XRPivotGridCustomTotalCollection CustomTotals { get; } = new XRPivotGridCustomTotalCollection();
		public XRPivotGrid PivotGrid { get; internal set; }
		public void SetNameCore(string name) { Name = name; }
	}
	public class XRPivotGridFieldCollection : Collection<XRPivotGridField> {
		public XRPivotGridFieldCollection(XRPivotGrid owner) { Owner = owner; }
		public XRPivotGrid Owner { get; private set; }
		public XRPivotGridField this[string name] { get { return this.FirstOrDefault(x => x.Name == name); } }
		public XRPivotGridField Add() { var field = new XRPivotGridField(); Add(field); return field; }
		public XRPivotGridField Add(string fieldName, PivotArea area) { var field = new XRPivotGridField(fieldName, area); Add(field); return field; }
		public void AddRange(XRPivotGridField[] fields) { foreach(var f in fields) Add(f); }
		protected override void InsertItem(int index, XRPivotGridField item) { base.InsertItem(index, item); item.PivotGrid = Owner; }
		protected override void RemoveItem(int index) { this[index].PivotGrid = null; base.RemoveItem(index); }
		protected override void ClearItems() { foreach(var f in this) f.PivotGrid = null; base.ClearItems(); }
	}
}
