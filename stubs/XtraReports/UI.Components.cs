// Plain stand-in for the framework's report components (styles, rules, fields, bindings; DevExpress.XtraReports.UI), written from the library's calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using DevExpress.XtraReports;
using DevExpress.XtraReports.Parameters;

namespace DevExpress.XtraReports.UI {
	public class NamedComponentCollection<T> : Collection<T> where T : class {
		public T this[string name] { get { return this.FirstOrDefault(x => GetName(x) == name); } }
		public void AddRange(T[] items) { foreach(var x in items) Add(x); }
		public bool Contains(string name) { return this[name] != null; }
		static string GetName(T item) { var c = item as IComponent; return (string)TypeDescriptor.GetProperties(item)["Name"]?.GetValue(item) ?? c?.Site?.Name; }
	}

	public enum MultiColumnMode { None, UseColumnCount, UseColumnWidth }
	public enum ColumnLayout { DownThenAcross, AcrossThenDown }
	[TypeConverter(typeof(ExpandableObjectConverter))]
	public class MultiColumn {
		public MultiColumnMode Mode { get; set; }
		public ColumnLayout Layout { get; set; }
		public int ColumnCount { get; set; } = 1;
		public float ColumnWidth { get; set; }
		public float ColumnSpacing { get; set; }
		public float GetUsefulColumnWidth(float bandWidth, float dpi) {
			if(Mode == MultiColumnMode.UseColumnWidth && ColumnWidth > 0) return ColumnWidth;
			if(Mode == MultiColumnMode.UseColumnCount && ColumnCount > 0) return (bandWidth - ColumnSpacing * (ColumnCount - 1)) / ColumnCount;
			return bandWidth;
		}
		/// <summary>
		/// In this stub the dpi argument is ignored, so ColumnSpacing comes back unchanged in the
		/// report's own unit, unlike the library, which converts it to the dpi passed in.
		/// </summary>
		public float GetColumnSpacingInDpi(float dpi) { return ColumnSpacing; }
	}

	[TypeConverter(typeof(ExpandableObjectConverter))]
	public class ReportPrintOptions {
		public int DetailCountAtDesignTime { get; set; }
		public int DetailCount { get; set; }
		public bool PrintOnEmptyDataSource { get; set; } = true;
		public int DetailCountOnEmptyDataSource { get; set; } = 1;
	}
	[TypeConverter(typeof(ExpandableObjectConverter))]
	public class DesignerOptions { public bool ShowExportWarnings { get; set; } = true; public bool ShowPrintingWarnings { get; set; } = true; public bool ShowDesignerHints { get; set; } = true; }
	[TypeConverter(typeof(ExpandableObjectConverter))]
	public class EditOptions { public bool Enabled { get; set; } public string EditorName { get; set; } public string ID { get; set; } public bool ReadOnly { get; set; } }

	public class TextEditOptions : EditOptions { }
	public enum XRColumnSortOrder { None, Ascending, Descending }
	public class GroupField {
		public GroupField() { }
		public GroupField(string fieldName) { FieldName = fieldName; }
		public GroupField(string fieldName, XRColumnSortOrder sortOrder) { FieldName = fieldName; SortOrder = sortOrder; }
		public string FieldName { get; set; }
		public XRColumnSortOrder SortOrder { get; set; } = XRColumnSortOrder.Ascending;
		public Band Band { get { return Collection?.Owner; } }
		public int Index { get { return Collection == null ? -1 : Collection.IndexOf(this); } }
		internal GroupFieldCollection Collection { get; set; }
		public override string ToString() { return FieldName; }
	}
	public class GroupFieldCollection : Collection<GroupField> {
		public GroupFieldCollection() { }
		public GroupFieldCollection(Band owner) { Owner = owner; }
		public Band Owner { get; internal set; }
		public void AddRange(GroupField[] fields) { foreach(var f in fields) Add(f); }
		protected override void InsertItem(int index, GroupField item) { if(item.Collection != null && item.Collection != this) item.Collection.Remove(item); base.InsertItem(index, item); item.Collection = this; }
		protected override void RemoveItem(int index) { this[index].Collection = null; base.RemoveItem(index); }
		protected override void SetItem(int index, GroupField item) { this[index].Collection = null; base.SetItem(index, item); item.Collection = this; }
		protected override void ClearItems() { foreach(var f in this) f.Collection = null; base.ClearItems(); }
	}

	[TypeConverter(typeof(ExpandableObjectConverter))]
	public class XRGroupSortingSummary {
		public XRGroupSortingSummary() { }
		public XRGroupSortingSummary(Band band) { Band = band; }
		public Band Band { get; private set; }
		public bool Enabled { get; set; }
		public string FieldName { get; set; }
		public SortingSummaryFunction Function { get; set; }
		public XRColumnSortOrder SortOrder { get; set; } = XRColumnSortOrder.Ascending;
		public bool IgnoreNullValues { get; set; }
	}
	public enum SortingSummaryFunction { Avg, Count, DCount, Max, Min, Median, Sum, Custom }

	public class CalculatedField : DataContainerComponent, IScriptable, DevExpress.XtraReports.Native.IDisplayNamePropertyContainer {
		CalculatedFieldScripts scripts;
		public CalculatedField() { }
		public CalculatedField(object dataSource, string dataMember) { DataSource = dataSource; DataMember = dataMember; }
		public string DisplayName { get; set; }
		public string Expression { get; set; }
		public FieldType FieldType { get; set; }
		public XtraReport Owner { get; internal set; }
		protected override XtraReportBase OwnerReport { get { return Owner; } }
		public CalculatedFieldScripts Scripts { get { return scripts ?? (scripts = new CalculatedFieldScripts(this)); } }
		XRScriptsBase IScriptable.Scripts { get { return Scripts; } }
		public string GetDisplayName(string realValue) { return realValue; }
		public string GetRealPropertyValue(string displayValue) { return displayValue; }
		public string GetDisplayPropertyValue(string realValue) { return realValue; }
		public override string ToString() { return Name; }
	}
	public enum FieldType { None, DateTime, TimeSpan, String, Boolean, Byte, Int16, Int32, Float, Double, Decimal, Guid }
	public class CalculatedFieldCollection : NamedComponentCollection<CalculatedField> {
		public CalculatedFieldCollection() { }
		public CalculatedFieldCollection(XtraReport owner) { Owner = owner; }
		public XtraReport Owner { get; private set; }
		public int FindIndex(Predicate<CalculatedField> match) { for(int i = 0; i < Count; i++) if(match(this[i])) return i; return -1; }
		protected override void InsertItem(int index, CalculatedField item) { base.InsertItem(index, item); item.Owner = Owner; }
		protected override void RemoveItem(int index) { this[index].Owner = null; base.RemoveItem(index); }
	}

	[TypeConverter(typeof(ExpandableObjectConverter))]
	public class StylePriority {
		public bool UseBackColor { get; set; } = true;
		public bool UseBorderColor { get; set; } = true;
		public bool UseBorderDashStyle { get; set; } = true;
		public bool UseBorderWidth { get; set; } = true;
		public bool UseBorders { get; set; } = true;
		public bool UseFont { get; set; } = true;
		public bool UseForeColor { get; set; } = true;
		public bool UsePadding { get; set; } = true;
		public bool UseTextAlignment { get; set; } = true;
	}

	public class XRControlStyle : NamedComponent {
		public static Font DefaultFont { get { return new Font("Times New Roman", 9.75f); } }
		Font font; Color foreColor, backColor, borderColor; float borderWidth; DevExpress.XtraPrinting.PaddingInfo padding;
		DevExpress.XtraPrinting.TextAlignment textAlignment; DevExpress.XtraPrinting.BorderSide borders; DevExpress.XtraPrinting.BorderDashStyle borderDashStyle;
		public XRControlStyle() { }
		public Font Font { get { return font; } set { font = value; IsSetFont = value != null; } }
		public Color ForeColor { get { return foreColor; } set { foreColor = value; IsSetForeColor = !value.IsEmpty; } }
		public Color BackColor { get { return backColor; } set { backColor = value; IsSetBackColor = !value.IsEmpty; } }
		public Color BorderColor { get { return borderColor; } set { borderColor = value; IsSetBorderColor = !value.IsEmpty; } }
		public float BorderWidth { get { return borderWidth; } set { borderWidth = value; IsSetBorderWidth = true; } }
		public DevExpress.XtraPrinting.PaddingInfo Padding { get { return padding; } set { padding = value; IsSetPadding = true; } }
		public DevExpress.XtraPrinting.TextAlignment TextAlignment { get { return textAlignment; } set { textAlignment = value; IsSetTextAlignment = true; } }
		public DevExpress.XtraPrinting.BorderSide Borders { get { return borders; } set { borders = value; IsSetBorders = true; } }
		public DevExpress.XtraPrinting.BorderDashStyle BorderDashStyle { get { return borderDashStyle; } set { borderDashStyle = value; IsSetBorderDashStyle = true; } }
		public bool ShouldSerializeFont() { return IsSetFont; }
		public bool ShouldSerializeForeColor() { return IsSetForeColor; }
		public bool ShouldSerializeBackColor() { return IsSetBackColor; }
		public bool ShouldSerializeBorderColor() { return IsSetBorderColor; }
		public bool ShouldSerializeBorderWidth() { return IsSetBorderWidth; }
		public bool ShouldSerializePadding() { return IsSetPadding; }
		public bool ShouldSerializeTextAlignment() { return IsSetTextAlignment; }
		public bool ShouldSerializeBorders() { return IsSetBorders; }
		public bool ShouldSerializeBorderDashStyle() { return IsSetBorderDashStyle; }
		public bool IsSetFont { get; private set; }
		public bool IsSetForeColor { get; private set; }
		public bool IsSetBackColor { get; private set; }
		public bool IsSetBorderColor { get; private set; }
		public bool IsSetBorderWidth { get; private set; }
		public bool IsSetPadding { get; private set; }
		public bool IsSetTextAlignment { get; private set; }
		public bool IsSetBorders { get; private set; }
		public bool IsSetBorderDashStyle { get; private set; }
		public void ResetFont() { font = null; IsSetFont = false; }
		public void ResetForeColor() { foreColor = Color.Empty; IsSetForeColor = false; }
		public void ResetBackColor() { backColor = Color.Empty; IsSetBackColor = false; }
		public void ResetBorderColor() { borderColor = Color.Empty; IsSetBorderColor = false; }
		public void ResetBorderWidth() { borderWidth = 0; IsSetBorderWidth = false; }
		public void ResetPadding() { padding = default(DevExpress.XtraPrinting.PaddingInfo); IsSetPadding = false; }
		public void ResetTextAlignment() { textAlignment = default(DevExpress.XtraPrinting.TextAlignment); IsSetTextAlignment = false; }
		public void ResetBorders() { borders = DevExpress.XtraPrinting.BorderSide.None; IsSetBorders = false; }
		public void ResetBorderDashStyle() { borderDashStyle = default(DevExpress.XtraPrinting.BorderDashStyle); IsSetBorderDashStyle = false; }
		public void Assign(XRControlStyle source) {
			if(source.IsSetFont) Font = source.Font; if(source.IsSetForeColor) ForeColor = source.ForeColor; if(source.IsSetBackColor) BackColor = source.BackColor;
			if(source.IsSetBorderColor) BorderColor = source.BorderColor; if(source.IsSetBorderWidth) BorderWidth = source.BorderWidth; if(source.IsSetPadding) Padding = source.Padding;
			if(source.IsSetTextAlignment) TextAlignment = source.TextAlignment; if(source.IsSetBorders) Borders = source.Borders; if(source.IsSetBorderDashStyle) BorderDashStyle = source.BorderDashStyle;
		}
		public StyleUsing StyleUsing { get; } = new StyleUsing();
		public override string ToString() { return Name; }
	}
	[TypeConverter(typeof(ExpandableObjectConverter))]
	public class StyleUsing { public bool UseBackColor { get; set; } public bool UseForeColor { get; set; } public bool UseFont { get; set; } public bool UseBorderColor { get; set; } public bool UseBorderWidth { get; set; } public bool UseBorders { get; set; } public bool UsePadding { get; set; } public bool UseTextAlignment { get; set; } }
	public class XRControlStyleSheet : NamedComponentCollection<XRControlStyle> { }

	[TypeConverter(typeof(ExpandableObjectConverter))]
	public class Formatting {
		public Color BackColor { get; set; }
		public Color ForeColor { get; set; }
		public Color BorderColor { get; set; }
		public Font Font { get; set; }
	}
	public class FormattingRule : DataContainerComponent, DevExpress.XtraReports.Native.IDisplayNamePropertyContainer {
		public string Condition { get; set; }
		public FormattingRuleSheet Owner { get; internal set; }
		protected override XtraReportBase OwnerReport { get { return Owner?.Report; } }
		public Formatting Formatting { get; } = new Formatting();
		public string GetDisplayName(string realValue) { return realValue; }
		public string GetRealPropertyValue(string displayValue) { return displayValue; }
		public string GetDisplayPropertyValue(string realValue) { return realValue; }
		public override string ToString() { return Name; }
	}
	public class FormattingRuleCollection : Collection<FormattingRule> { public void AddRange(FormattingRule[] rules) { foreach(var r in rules) Add(r); } }
	public class FormattingRuleSheet : NamedComponentCollection<FormattingRule> {
		public FormattingRuleSheet() { }
		public FormattingRuleSheet(XtraReport report) { Report = report; }
		public XtraReport Report { get; private set; }
		protected override void InsertItem(int index, FormattingRule item) { base.InsertItem(index, item); item.Owner = this; }
		protected override void RemoveItem(int index) { this[index].Owner = null; base.RemoveItem(index); }
	}

	public class XRBinding {
		public XRBinding() { }
		public XRBinding(string propertyName, object dataSource, string dataMember) : this(propertyName, dataSource, dataMember, null) { }
		public XRBinding(string propertyName, object dataSource, string dataMember, string formatString) { PropertyName = propertyName; DataSource = dataSource; DataMember = dataMember; FormatString = formatString; }
		public XRBinding(Parameter parameter, string propertyName, string formatString) { Parameter = parameter; PropertyName = propertyName; FormatString = formatString; }
		public string PropertyName { get; set; }
		public object DataSource { get; set; }
		public string DataMember { get; set; }
		public string FormatString { get; set; }
		public Parameter Parameter { get; set; }
		public XRControl Control { get; internal set; }
	}
	public class XRBindingCollection : Collection<XRBinding> {
		public XRBindingCollection() { }
		public XRBindingCollection(XRControl owner) { Owner = owner; }
		public XRControl Owner { get; private set; }
		public XRBinding this[string propertyName] { get { return this.FirstOrDefault(x => x.PropertyName == propertyName); } }
		public void Add(string propertyName, object dataSource, string dataMember) { Add(new XRBinding(propertyName, dataSource, dataMember)); }
		public void AddRange(XRBinding[] bindings) { foreach(var b in bindings) Add(b); }
		protected override void InsertItem(int index, XRBinding item) { base.InsertItem(index, item); item.Control = Owner; }
		protected override void RemoveItem(int index) { this[index].Control = null; base.RemoveItem(index); }
	}

	public class ParameterBinding {
		public ParameterBinding() { }
		public ParameterBinding(string parameterName, object dataSource, string dataMember) { ParameterName = parameterName; DataSource = dataSource; DataMember = dataMember; }
		public ParameterBinding(string parameterName, Parameter parameter) { ParameterName = parameterName; Parameter = parameter; }
		public string ParameterName { get; set; }
		public object DataSource { get; set; }
		public string DataMember { get; set; }
		public Parameter Parameter { get; set; }
	}
	public class ParameterBindingCollection : Collection<ParameterBinding> { public void AddRange(ParameterBinding[] items) { foreach(var x in items) Add(x); } }

	public class ValueBinding {
		public ValueBinding(object dataSource, string dataMember) { DataSource = dataSource; DataMember = dataMember; }
		public object DataSource { get; private set; }
		public string DataMember { get; private set; }
	}
	public class XRDataFilter : DevExpress.XtraCharts.DataFilter { public ValueBinding ValueBinding { get; set; } }
	public class XRWatermark : DevExpress.XtraPrinting.Drawing.Watermark { }
}

namespace DevExpress.XtraReports.Parameters {
	public class Parameter : DevExpress.XtraReports.UI.NamedComponent, DevExpress.Data.IParameter {
		public Parameter() { Type = typeof(string); }
		public string Description { get; set; }
		public Type Type { get; set; }
		public object Value { get; set; }
		public bool MultiValue { get; set; }
		public bool Visible { get; set; } = true;
		public LookUpSettings LookUpSettings { get; set; }
		public override string ToString() { return Name; }
	}
	public class ParameterCollection : DevExpress.XtraReports.UI.NamedComponentCollection<Parameter> { }
	// Expands into its own rows in a property grid.
	[TypeConverter(typeof(ExpandableObjectConverter))]
	public abstract class LookUpSettings : DevExpress.XtraReports.Native.IDataContainer {
		public string FilterString { get; set; }
		object DevExpress.Data.IDataContainerBase.DataSource { get { return DataSourceCore; } set { DataSourceCore = value; } }
		string DevExpress.Data.IDataContainerBase.DataMember { get { return DataMemberCore; } set { DataMemberCore = value; } }
		protected virtual object DataSourceCore { get { return null; } set { } }
		protected virtual string DataMemberCore { get { return null; } set { } }
		object DevExpress.XtraReports.Native.IDataContainer.DataAdapter { get { return DataAdapterCore; } set { DataAdapterCore = value; } }
		protected virtual object DataAdapterCore { get { return null; } set { } }
		object DevExpress.XtraReports.Native.IDataContainer.GetEffectiveDataSource() { return DevExpress.XtraReports.Native.DataContainerExtensions.GetEffectiveDataSource((DevExpress.Data.IDataContainerBase)this); }
	}
	public class DynamicListLookUpSettings : LookUpSettings, DevExpress.XtraReports.Native.IDataContainer {
		public object DataSource { get; set; }
		public string DataMember { get; set; }
		public object DataAdapter { get; set; }
		public string ValueMember { get; set; }
		public string DisplayMember { get; set; }
		protected override object DataSourceCore { get { return DataSource; } set { DataSource = value; } }
		protected override string DataMemberCore { get { return DataMember; } set { DataMember = value; } }
		protected override object DataAdapterCore { get { return DataAdapter; } set { DataAdapter = value; } }
	}
	public class StaticListLookUpSettings : LookUpSettings { public LookUpValueCollection LookUpValues { get; } = new LookUpValueCollection(); }
	public class LookUpValue {
		public LookUpValue() { }
		public LookUpValue(object value, string description) { Value = value; Description = description; }
		public object Value { get; set; }
		public string Description { get; set; }
	}
	public class LookUpSettingsWrapper { public LookUpSettingsWrapper(LookUpSettings lookUpSettings) { LookUpSettings = lookUpSettings; } public LookUpSettings LookUpSettings { get; private set; } }
	public class LookUpValueCollection : Collection<LookUpValue> { public void AddRange(IEnumerable<LookUpValue> values) { foreach(var v in values.ToList()) Add(v); } }
}
