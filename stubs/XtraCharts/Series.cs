// Plain stand-in for the framework's chart series types (DevExpress.XtraCharts), written from the library's calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using DevExpress.Utils;
using DevExpress.XtraCharts.Native;

namespace DevExpress.XtraCharts {
	public class SeriesBase : ChartElement {
		SeriesViewBase view;
		SeriesLabelBase label;
		Legend legend;
		public SeriesBase() : this(SeriesViewFactory.DefaultViewType) { }
		protected SeriesBase(ViewType viewType) {
			DataFilters = new DataFilterCollection(this);
			ValueDataMembers = new ValueDataMemberCollection();
			TopNOptions = Own(new TopNOptions());
			View = SeriesViewFactory.CreateInstance(viewType);
		}
		public SeriesViewBase View {
			get { return view; }
			set { view = Own(value); if(value != null) ValueDataMembers.SetDimension(((IViewArgumentValueOptions)value).PointDimension); if(value != null && (label == null || label.GetType() != value.CreateSeriesLabel().GetType())) Label = value.CreateSeriesLabel(); }
		}
		public SeriesLabelBase Label { get { return label; } set { label = Own(value); } }
		public Legend Legend { get { return legend; } set { legend = value; } }
		public bool Visible { get; set; } = true;
		public string ArgumentDataMember { get; set; } = string.Empty;
		public ValueDataMemberCollection ValueDataMembers { get; private set; }
		public string ColorDataMember { get; set; } = string.Empty;
		public string ToolTipHintDataMember { get; set; } = string.Empty;
		public ScaleType ArgumentScaleType { get; set; } = ScaleType.Auto;
		public ScaleType ValueScaleType { get; set; } = ScaleType.Numerical;
		public ChartColorizerBase Colorizer { get; set; }
		public bool CheckableInLegend { get; set; } = true;
		public bool CheckedInLegend { get; set; } = true;
		public DefaultBoolean CrosshairHighlightPoints { get; set; }
		public DefaultBoolean CrosshairLabelVisibility { get; set; }
		public DefaultBoolean LabelsVisibility { get; set; }
		public bool ActualLabelsVisibility { get { return LabelsVisibility == DefaultBoolean.True || LabelsVisibility == DefaultBoolean.Default && label != null && label.Visible; } }
		public bool ShowInLegend { get; set; } = true;
		public DefaultBoolean ToolTipEnabled { get; set; }
		public DataFilterCollection DataFilters { get; private set; }
		public string LegendText { get; set; } = string.Empty;
		public string LegendTextPattern { get; set; } = string.Empty;
		public SortingMode SeriesPointsSorting { get; set; }
		public SeriesPointKey SeriesPointsSortingKey { get; set; }
		public string SummaryFunction { get; set; } = string.Empty;
		public string ToolTipPointPattern { get; set; } = string.Empty;
		public string ToolTipSeriesPattern { get; set; } = string.Empty;
		public TopNOptions TopNOptions { get; private set; }
		public override object Clone() { SeriesBase clone = (SeriesBase)base.Clone(); clone.ValueDataMembers = new ValueDataMemberCollection(); clone.ValueDataMembers.AddRange(ValueDataMembers); return clone; }
	}
	public class Series : SeriesBase, DevExpress.Charts.Native.ISeries {
		string name = string.Empty;
		public Series() { Points = new SeriesPointCollection(this); }
		public Series(string name, ViewType viewType) : base(viewType) { this.name = name ?? string.Empty; Points = new SeriesPointCollection(this); }
		public string Name { get { return name; } set { name = value ?? string.Empty; } }
		public SeriesPointCollection Points { get; private set; }
		public object DataSource { get; set; }
		public Image ToolTipImage { get; set; }
		public bool IsAutoCreated { get; internal set; }
		public bool IsDisposed { get; private set; }
		public override object Clone() { Series clone = (Series)base.Clone(); clone.IsAutoCreated = false; clone.IsDisposed = false; return clone; }
		/// <summary>
		/// Auto resolves here only to Numerical or Qualitative: Numerical needs at least one point
		/// and every argument parsing as a double (arguments "1" and "2.5" give Numerical, "Jan"
		/// gives Qualitative, and no points give Qualitative); DevExpress resolves Auto from the
		/// data and can also pick DateTime, which this stub never does.
		/// </summary>
		public ScaleType ActualArgumentScaleType { get { if(ArgumentScaleType != ScaleType.Auto) return ArgumentScaleType; double d; return Points.Count > 0 && Points.Cast<SeriesPoint>().All(x => double.TryParse(x.Argument, out d)) ? ScaleType.Numerical : ScaleType.Qualitative; } }
		public void Dispose() { IsDisposed = true; }
		public override string ToString() { return name; }
	}
	public class SeriesCollection : ChartCollectionBase, IEnumerable<DevExpress.Charts.Native.ISeries> {
		public SeriesCollection(ChartElement owner) : base(owner) { }
		public Series this[int index] { get { return (Series)GetItem(index); } }
		public int Add(Series series) { return AddCore(series); }
		public void Insert(int index, Series series) { InsertCore(index, series); }
		public void AddRange(Series[] series) { AddRangeCore(series); }
		protected override void OnInserted(object item) { Chart chart = Owner as Chart; if(chart != null) chart.UpdateDiagram(); }
		protected override void OnRemoved(object item) { Chart chart = Owner as Chart; if(chart != null) chart.UpdateDiagram(); }
		public string GenerateName() { HashSet<string> names = new HashSet<string>(this.Cast<Series>().Select(x => x.Name)); for(int i = 1; ; i++) if(!names.Contains("Series " + i)) return "Series " + i; }
		IEnumerator<DevExpress.Charts.Native.ISeries> IEnumerable<DevExpress.Charts.Native.ISeries>.GetEnumerator() { return InnerList.Cast<DevExpress.Charts.Native.ISeries>().GetEnumerator(); }
	}
	public class SeriesPoint : ChartElement {
		// A new point has a slot for each value any view reads, numbers and dates (a grid's new row fills them before the
		// point joins a series); joining a series' points leaves it the slots its series reads.
		public SeriesPoint() { Annotations = new AnnotationCollection(this); Values = new double[4]; DateTimeValues = new DateTime[4]; }
		public SeriesPoint(string argument, params double[] values) : this() { Argument = argument; Values = values; DateTimeValues = new DateTime[0]; }
		public string Argument { get; set; }
		public double[] Values { get; set; }
		public DateTime[] DateTimeValues { get; set; }
		public bool IsEmpty { get; set; }
		public Color Color { get; set; }
		public DateTime DateTimeArgument { get { DateTime d; return DateTime.TryParse(Argument, out d) ? d : DateTime.MinValue; } set { Argument = value.ToString(System.Globalization.CultureInfo.InvariantCulture); } }
		public string GetValueString(int index) { if(IsEmpty) return string.Empty; if(DateTimeValues.Length > index) return DateTimeValues[index].ToString(); return Values.Length > index ? Values[index].ToString() : string.Empty; }
		public AnnotationCollection Annotations { get; private set; }
		public Series Series { get { return owner as Series; } }
	}
	public class SeriesPointCollection : ChartElementCollection<SeriesPoint>, System.ComponentModel.IBindingList {
		public SeriesPointCollection(Series owner) : base(owner) { }
		public new Series Owner { get { return (Series)base.Owner; } }
		// A new point (no values yet) gets a value for each one the series' view reads, dates in a date-time series.
		protected override void OnInserted(object item) {
			SeriesPoint point = (SeriesPoint)item;
			int dimension = Owner.View == null ? 1 : ((IViewArgumentValueOptions)Owner.View).PointDimension;
			// The series reads dates or numbers, as many as its view's dimension: unset slots past them go, unset slots of the other kind too.
			if(Owner.ValueScaleType == ScaleType.DateTime) {
				point.DateTimeValues = Fit(point.DateTimeValues, dimension);
				if(point.Values.All(x => x == 0)) point.Values = new double[0];
			} else {
				point.Values = Fit(point.Values, dimension);
				if(point.DateTimeValues.All(x => x == default(DateTime))) point.DateTimeValues = new DateTime[0];
			}
			RaiseListChanged(System.ComponentModel.ListChangedType.ItemAdded, IndexOf(item));
		}
		static T[] Fit<T>(T[] values, int dimension) {
			if(values.Length < dimension) { var grown = new T[dimension]; Array.Copy(values, grown, values.Length); return grown; }
			return values.Skip(dimension).All(x => Equals(x, default(T))) ? values.Take(dimension).ToArray() : values;
		}
		protected override void OnRemoved(object item) { RaiseListChanged(System.ComponentModel.ListChangedType.Reset, -1); }
		void RaiseListChanged(System.ComponentModel.ListChangedType type, int index) { ListChanged?.Invoke(this, new System.ComponentModel.ListChangedEventArgs(type, index)); }
		public event System.ComponentModel.ListChangedEventHandler ListChanged;
		protected override void OnCloned() { ListChanged = null; }
		public bool AllowNew { get { return true; } }
		public bool AllowEdit { get { return true; } }
		public bool AllowRemove { get { return true; } }
		public object AddNew() { SeriesPoint point = new SeriesPoint(); Add(point); return point; }
		bool System.ComponentModel.IBindingList.SupportsChangeNotification { get { return true; } }
		bool System.ComponentModel.IBindingList.SupportsSearching { get { return false; } }
		bool System.ComponentModel.IBindingList.SupportsSorting { get { return false; } }
		bool System.ComponentModel.IBindingList.IsSorted { get { return false; } }
		System.ComponentModel.PropertyDescriptor System.ComponentModel.IBindingList.SortProperty { get { return null; } }
		System.ComponentModel.ListSortDirection System.ComponentModel.IBindingList.SortDirection { get { return System.ComponentModel.ListSortDirection.Ascending; } }
		void System.ComponentModel.IBindingList.AddIndex(System.ComponentModel.PropertyDescriptor property) { }
		void System.ComponentModel.IBindingList.ApplySort(System.ComponentModel.PropertyDescriptor property, System.ComponentModel.ListSortDirection direction) { throw new NotSupportedException(); }
		int System.ComponentModel.IBindingList.Find(System.ComponentModel.PropertyDescriptor property, object key) { throw new NotSupportedException(); }
		void System.ComponentModel.IBindingList.RemoveIndex(System.ComponentModel.PropertyDescriptor property) { }
		void System.ComponentModel.IBindingList.RemoveSort() { throw new NotSupportedException(); }
	}
	public class ValueDataMemberCollection : List<string> { internal void SetDimension(int dimension) { while(Count < dimension) Add(string.Empty); if(Count > dimension) RemoveRange(dimension, Count - dimension); } }
	/// <summary>
	/// A filter here holds only a column name and a type, unlike DevExpress, whose DataFilter also
	/// carries a Condition and a Value.
	/// </summary>
	public class DataFilter : ChartElement { public string ColumnName { get; set; } public Type DataType { get; set; } }
	public enum ConjunctionTypes { And, Or }
	public class DataFilterCollection : ChartElementCollection<DataFilter> { public DataFilterCollection(ChartElement owner) : base(owner) { } public ConjunctionTypes ConjunctionMode { get; set; } }
	/// <summary>
	/// TopNOptions holds no settings in this stub, unlike DevExpress, whose TopNOptions has Enabled
	/// and Count among others.
	/// </summary>
	public class TopNOptions : ChartElement { }
	// A series' colorizer expands into its own settings (a palette colorizer's palette).
	[System.ComponentModel.TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
	public abstract class ChartColorizerBase : ChartElement { }
	public abstract class ChartPaletteColorizerBase : ChartColorizerBase { public string PaletteName { get; set; } = string.Empty; }
	// The plainest concrete colorizers, which the designer's colorizer picker lists: one that colours by a palette of the
	// chart, one by the colours the series' colour data member gives (the stand-in draws no chart, so neither colours).
	public class PaletteColorizer : ChartPaletteColorizerBase { }
	public class ColorDataMemberColorizer : ChartColorizerBase { }
	public class SeriesLabelBase : ChartElement {
		public bool Visible { get; set; } = true;
		public Font Font { get; set; }
		public bool EnableAntialiasing { get; set; }
		public int LineLength { get; set; }
		public int MaxLineCount { get; set; }
		public int MaxWidth { get; set; }
		public int ResolveOverlappingMinIndent { get; set; }
		public ResolveOverlappingMode ResolveOverlappingMode { get; set; }
		public Shadow Shadow { get; } = new Shadow();
	}
	public class BarSeriesLabel : SeriesLabelBase { public int Indent { get; set; } public bool ShowForZeroValues { get; set; } }
	public class SeriesTitleCollection : ChartElementCollection<SeriesTitle> { public SeriesTitleCollection(ChartElement owner) : base(owner) { } }
}
namespace DevExpress.Charts.Native {
	public interface ISeries { bool Visible { get; } }
	public class SeriesIncompatibilityInfo : List<object> { }
}
