// Plain stand-in for the framework's report object model (DevExpress.XtraReports.UI), written from the library's calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using DevExpress.XtraReports;

namespace DevExpress.XtraReports.UI {
	public abstract class XRControlCollectionBase : IList {
		readonly List<XRControl> items = new List<XRControl>();
		protected XRControlCollectionBase(XRControl owner) { Owner = owner; }
		public XRControl Owner { get; private set; }
		public int Count { get { return items.Count; } }
		protected XRControl GetItem(int index) { return items[index]; }
		protected IEnumerable<XRControl> Items { get { return items; } }
		protected void InsertItem(int index, XRControl item) { if(item.Parent != null && item.Parent != Owner) item.Parent.RemoveFromParentCollection(item); items.Insert(index, item); item.Parent = Owner; }
		protected bool RemoveItem(XRControl item) { if(!items.Remove(item)) return false; if(item.Parent == Owner) item.Parent = null; return true; }
		protected void SetItem(int index, XRControl item) { items[index].Parent = null; items[index] = item; item.Parent = Owner; }
		public void Clear() { foreach(var c in items) c.Parent = null; items.Clear(); }
		public void RemoveAt(int index) { RemoveItem(items[index]); }
		public int IndexOf(XRControl item) { return items.IndexOf(item); }
		public bool Contains(XRControl item) { return items.Contains(item); }
		public XRControl[] ToArray() { return items.ToArray(); }
		bool IList.IsFixedSize { get { return false; } }
		bool IList.IsReadOnly { get { return false; } }
		object IList.this[int index] { get { return items[index]; } set { SetItem(index, (XRControl)value); } }
		int IList.Add(object value) { InsertItem(items.Count, (XRControl)value); return items.Count - 1; }
		bool IList.Contains(object value) { return items.Contains(value as XRControl); }
		int IList.IndexOf(object value) { return items.IndexOf(value as XRControl); }
		void IList.Insert(int index, object value) { InsertItem(index, (XRControl)value); }
		void IList.Remove(object value) { var c = value as XRControl; if(c != null) RemoveItem(c); }
		bool ICollection.IsSynchronized { get { return false; } }
		object ICollection.SyncRoot { get { return items; } }
		void ICollection.CopyTo(Array array, int index) { ((ICollection)items).CopyTo(array, index); }
		IEnumerator IEnumerable.GetEnumerator() { return items.GetEnumerator(); }
	}
	public abstract class XRControlCollectionBase<T> : XRControlCollectionBase, IList<T> where T : XRControl {
		protected XRControlCollectionBase(XRControl owner) : base(owner) { }
		public T this[int index] { get { return (T)GetItem(index); } set { SetItem(index, value); } }
		public T this[string name] { get { return Items.OfType<T>().FirstOrDefault(x => x.Name == name); } }
		public void Add(T item) { InsertItem(Count, item); }
		public void AddRange(T[] items) { foreach(var x in items) Add(x); }
		public void Insert(int index, T item) { InsertItem(index, item); }
		public bool Remove(T item) { return RemoveItem(item); }
		public int IndexOf(T item) { return base.IndexOf(item); }
		public bool Contains(T item) { return base.Contains(item); }
		public bool Contains(string name) { return this[name] != null; }
		public void CopyTo(T[] array, int index) { foreach(var x in this) array[index++] = x; }
		bool ICollection<T>.IsReadOnly { get { return false; } }
		public IEnumerator<T> GetEnumerator() { return Items.Cast<T>().GetEnumerator(); }
	}
	public class XRControlCollection : XRControlCollectionBase<XRControl> { public XRControlCollection(XRControl owner) : base(owner) { } }
	public class XRCrossBandControlCollection : XRControlCollectionBase<XRCrossBandControl> { public XRCrossBandControlCollection(XRControl owner) : base(owner) { } }

	public class ChangeEventArgs : EventArgs {
		public ChangeEventArgs(string propName, object oldValue, object newValue) { PropName = propName; OldValue = oldValue; NewValue = newValue; }
		public string PropName { get; private set; }
		public object OldValue { get; private set; }
		public object NewValue { get; private set; }
	}
	public delegate void ChangeEventHandler(object sender, ChangeEventArgs e);

	// A report component's name is its site's once it is sited (a control, a style, a rule, a calculated field, a parameter, a
	// data source): a rename through the site (the property grid's Name row) reaches the component and what is saved.
	public abstract class NamedComponent : Component {
		string name;
		public virtual string Name { get { return Site != null ? Site.Name : name; } set { if(Site != null) Site.Name = value; else name = value; } }
		public override ISite Site { get { return base.Site; } set { if(base.Site != null) name = base.Site.Name; base.Site = value; } }
	}
	public class XRControl : NamedComponent, IScriptable, DevExpress.XtraReports.Native.IDisplayNamePropertyContainer {
		readonly XRControlCollection controls;
		readonly XRControlStyle innerStyle = new XRControlStyle();
		RectangleF bounds;
		// A new control starts at its type's default size, so one made by code (a field dropped from the field list) can be seen.
		public XRControl() { controls = new XRControlCollection(this); Styles = new XRControlStyles(this); bounds = new RectangleF(0, 0, DefaultWidth, DefaultHeight); }
		public XRControl Parent { get; set; }
		public XRControlCollection Controls { get { return controls; } }
		public virtual Band Band { get { for(XRControl c = this; c != null; c = c.Parent) if(c is Band) return (Band)c; return null; } }
		public virtual XtraReportBase Report { get { for(XRControl c = Parent; c != null; c = c.Parent) if(c is XtraReportBase) return (XtraReportBase)c; return this as XtraReportBase; } }
		public XtraReport RootReport { get { XtraReport r = null; for(XRControl c = this; c != null; c = c.Parent) if(c is XtraReport) r = (XtraReport)c; return r; } }
		public virtual XRControl LocationParent { get { return Parent; } }
		public virtual XRControl RightBottomParent { get { return Parent; } }
		float dpi = 100f;
		public virtual float Dpi { get { var root = RootReport; return root != null && root != this ? root.Dpi : dpi; } set { dpi = value; } }
		public event ChangeEventHandler LocationChanged;
		public event ChangeEventHandler SizeChanged;
		public virtual RectangleF BoundsF {
			get { return bounds; }
			set {
				var old = bounds; bounds = value;
				if(old.Location != value.Location) LocationChanged?.Invoke(this, new ChangeEventArgs("Location", old.Location, value.Location));
				if(old.Size != value.Size) SizeChanged?.Invoke(this, new ChangeEventArgs("Size", old.Size, value.Size));
			}
		}
		public float LeftF { get { return BoundsF.X; } set { var b = BoundsF; b.X = value; BoundsF = b; } }
		public float TopF { get { return BoundsF.Y; } set { var b = BoundsF; b.Y = value; BoundsF = b; } }
		public virtual float WidthF { get { return BoundsF.Width; } set { var b = BoundsF; b.Width = value; BoundsF = b; } }
		public virtual float HeightF { get { return BoundsF.Height; } set { var b = BoundsF; b.Height = value; BoundsF = b; } }
		public float RightF { get { return BoundsF.Right; } }
		public float BottomF { get { return BoundsF.Bottom; } }
		public SizeF SizeF { get { return BoundsF.Size; } set { BoundsF = new RectangleF(BoundsF.Location, value); } }
		public PointF LocationF { get { return BoundsF.Location; } set { BoundsF = new RectangleF(value, BoundsF.Size); } }
		public DevExpress.Utils.PointFloat LocationFloat { get { return new DevExpress.Utils.PointFloat(LocationF); } set { LocationF = value.ToPointF(); } }
		public virtual RectangleF ClientRectangleF { get { return new RectangleF(PointF.Empty, BoundsF.Size); } }
		public virtual string Text { get; set; }
		public object Tag { get; set; }
		public virtual bool Visible { get; set; } = true;
		public XRControlStyle InnerStyle { get { return innerStyle; } }
		public virtual Font Font { get { return GetEffectiveFont(); } set { innerStyle.Font = value; } }
		public virtual Color ForeColor { get { return GetEffectiveForeColor(); } set { innerStyle.ForeColor = value; } }
		public virtual Color BackColor { get { return GetEffectiveBackColor(); } set { innerStyle.BackColor = value; } }
		public virtual Color BorderColor { get { return GetEffectiveBorderColor(); } set { innerStyle.BorderColor = value; } }
		public virtual float BorderWidth { get { return GetEffectiveBorderWidth(); } set { innerStyle.BorderWidth = value; } }
		public virtual DevExpress.XtraPrinting.PaddingInfo Padding { get { return GetEffectivePadding(); } set { innerStyle.Padding = value; } }
		public virtual DevExpress.XtraPrinting.TextAlignment TextAlignment { get { return GetEffectiveTextAlignment(); } set { innerStyle.TextAlignment = value; } }
		public virtual DevExpress.XtraPrinting.BorderSide Borders { get { return GetEffectiveBorders(); } set { innerStyle.Borders = value; } }
		public virtual DevExpress.XtraPrinting.BorderDashStyle BorderDashStyle { get { return GetEffectiveBorderDashStyle(); } set { innerStyle.BorderDashStyle = value; } }
		/// <summary>
		/// A value set on the control itself always wins over its Style here, and EvenStyle and
		/// OddStyle are never consulted. In XtraReports, a StylePriority flag set to false lets the
		/// style's value win, and the even and odd styles apply to alternate rows of a detail band.
		/// </summary>
		T GetEffective<T>(Func<XRControlStyle, bool> isSet, Func<XRControlStyle, T> get, Func<XRControl, T> parentValue, T defaultValue) {
			if(isSet(innerStyle)) return get(innerStyle);
			var style = Styles.Style;
			if(style != null && isSet(style)) return get(style);
			return Parent != null ? parentValue(Parent) : defaultValue;
		}
		public Font GetEffectiveFont() { return GetEffective(x => x.IsSetFont, x => x.Font, x => x.GetEffectiveFont(), XRControlStyle.DefaultFont); }
		public Color GetEffectiveForeColor() { return GetEffective(x => x.IsSetForeColor, x => x.ForeColor, x => x.GetEffectiveForeColor(), Color.Black); }
		public Color GetEffectiveBackColor() { return GetEffective(x => x.IsSetBackColor, x => x.BackColor, x => x.GetEffectiveBackColor(), Color.Transparent); }
		public Color GetEffectiveBorderColor() { return GetEffective(x => x.IsSetBorderColor, x => x.BorderColor, x => x.GetEffectiveBorderColor(), Color.Black); }
		public float GetEffectiveBorderWidth() { return GetEffective(x => x.IsSetBorderWidth, x => x.BorderWidth, x => x.GetEffectiveBorderWidth(), 1f); }
		public DevExpress.XtraPrinting.PaddingInfo GetEffectivePadding() { return GetEffective(x => x.IsSetPadding, x => x.Padding, x => x.GetEffectivePadding(), default(DevExpress.XtraPrinting.PaddingInfo)); }
		public DevExpress.XtraPrinting.TextAlignment GetEffectiveTextAlignment() { return GetEffective(x => x.IsSetTextAlignment, x => x.TextAlignment, x => x.GetEffectiveTextAlignment(), DevExpress.XtraPrinting.TextAlignment.TopLeft); }
		public DevExpress.XtraPrinting.BorderSide GetEffectiveBorders() { return GetEffective(x => x.IsSetBorders, x => x.Borders, x => x.GetEffectiveBorders(), DevExpress.XtraPrinting.BorderSide.None); }
		public DevExpress.XtraPrinting.BorderDashStyle GetEffectiveBorderDashStyle() { return GetEffective(x => x.IsSetBorderDashStyle, x => x.BorderDashStyle, x => x.GetEffectiveBorderDashStyle(), DevExpress.XtraPrinting.BorderDashStyle.Solid); }
		public void ResetFont() { innerStyle.ResetFont(); }
		public void ResetForeColor() { innerStyle.ResetForeColor(); }
		public void ResetBackColor() { innerStyle.ResetBackColor(); }
		public void ResetBorderColor() { innerStyle.ResetBorderColor(); }
		public void ResetTextAlignment() { innerStyle.ResetTextAlignment(); }
		public void ResetPadding() { innerStyle.ResetPadding(); }
		public void ResetBorders() { innerStyle.ResetBorders(); }
		public bool ShouldSerializeFont() { return innerStyle.IsSetFont; }
		public bool ShouldSerializeTextAlignment() { return innerStyle.IsSetTextAlignment; }
		public bool ShouldSerializeForeColor() { return innerStyle.IsSetForeColor; }
		public bool ShouldSerializeBackColor() { return innerStyle.IsSetBackColor; }
		public bool ShouldSerializeBorderColor() { return innerStyle.IsSetBorderColor; }
		public bool ShouldSerializeBorderWidth() { return innerStyle.IsSetBorderWidth; }
		public bool ShouldSerializePadding() { return innerStyle.IsSetPadding; }
		public bool ShouldSerializeBorders() { return innerStyle.IsSetBorders; }
		public bool ShouldSerializeBorderDashStyle() { return innerStyle.IsSetBorderDashStyle; }
		public void AssignStyle(XRControlStyle style) { if(style != null) innerStyle.Assign(style); }
		public VerticalAnchorStyles AnchorVertical { get; set; }
		public HorizontalAnchorStyles AnchorHorizontal { get; set; }
		public bool CanPublish { get; set; } = true;
		public bool IsNavigateTarget { get; set; }
		public DevExpress.XtraPrinting.PaddingInfo SnapLineMargin { get; set; }
		public string StyleName { get { return Styles.GetName(0); } set { Styles.SetName(0, value); } }
		public string EvenStyleName { get { return Styles.GetName(1); } set { Styles.SetName(1, value); } }
		public string OddStyleName { get { return Styles.GetName(2); } set { Styles.SetName(2, value); } }
		public bool KeepTogether { get; set; }
		public virtual bool CanGrow { get; set; } = true;
		public virtual bool CanShrink { get; set; }
		public bool WordWrap { get; set; } = true;
		public string NavigateUrl { get; set; }
		public string Target { get; set; }
		public string Bookmark { get; set; }
		public XRControl BookmarkParent { get; set; }
		public bool LockedInUserDesigner { get; set; }
		public virtual bool CanHaveChildren { get { return false; } }
		public virtual float DefaultWidth { get { return 100f; } }
		public virtual float DefaultHeight { get { return 25f; } }
		public virtual bool IsDisposed { get; private set; }
		public XRControlStyles Styles { get; }
		public StylePriority StylePriority { get; } = new StylePriority();
		XRBindingCollection dataBindings;
		public XRBindingCollection DataBindings { get { return dataBindings ?? (dataBindings = new XRBindingCollection(this)); } }
		public FormattingRuleCollection FormattingRules { get; } = new FormattingRuleCollection();
		XRControlScripts scripts;
		public XRControlScripts Scripts { get { return scripts ?? (scripts = CreateScripts()); } }
		XRScriptsBase IScriptable.Scripts { get { return Scripts; } }
		protected virtual XRControlScripts CreateScripts() { return new XRControlScripts(this); }
		internal virtual IEnumerable<XRControl> NestedControls { get { return Controls; } }
		public IEnumerable<T> AllControls<T>() where T : XRControl { foreach(XRControl c in NestedControls) { if(c is T) yield return (T)c; foreach(var n in c.AllControls<T>()) yield return n; } }
		public virtual void BeginInit() { }
		public virtual void EndInit() { }
		public void SuspendLayout() { }
		public void ResumeLayout() { }
		public RectangleF RectangleFToBand(RectangleF rect, bool clip) { var r = rect; for(XRControl c = this; c != null && !(c is Band); c = c.Parent) r.Offset(c.BoundsF.Location); return r; }
		public RectangleF RectangleFFromBand(RectangleF rect) { var r = rect; for(XRControl c = this; c != null && !(c is Band); c = c.Parent) r.Offset(-c.BoundsF.X, -c.BoundsF.Y); return r; }
		public PointF SnapPointToGrid(PointF point) {
			var grid = RootReport != null ? RootReport.GridSizeF : SizeF.Empty;
			if(grid.Width <= 0 || grid.Height <= 0) return point;
			return new PointF((float)Math.Round(point.X / grid.Width) * grid.Width, (float)Math.Round(point.Y / grid.Height) * grid.Height);
		}
		public float ValidateRight(float right, float minWidth) { right = Math.Max(right, LeftF + minWidth); var p = RightBottomParent; return p != null && !(p is Band) ? Math.Min(right, p.ClientRectangleF.Width) : right; }
		public float ValidateBottom(float bottom, float minHeight) { return Math.Max(bottom, TopF + minHeight); }
		public bool IsAttachedRule(FormattingRule rule) { return FormattingRules.Contains(rule); }
		public Size GetMinSize() { return Size.Empty; }
		public int CompareTabOrder(XRControl other) { int r = TopF.CompareTo(other.TopF); return r != 0 ? r : LeftF.CompareTo(other.LeftF); }
		public virtual string GetDisplayName(string realValue) { return realValue; }
		public virtual string GetRealPropertyValue(string displayValue) { return displayValue; }
		public virtual string GetDisplayPropertyValue(string realValue) { return realValue; }
		internal virtual void RemoveFromParentCollection(XRControl child) { ((IList)Controls).Remove(child); }
		public virtual void OnReportEndDeserializing() { }
		public override string ToString() { return Name ?? GetType().Name; }
		protected override void Dispose(bool disposing) { IsDisposed = true; base.Dispose(disposing); }

		// A control's styles are style objects of its report, and their names are theirs, so a renamed style keeps its
		// controls. A name that no style of the control's report has yet (a control not yet in a report, a layout read
		// before its styles) is kept and takes the style once the report has it; a style the report no longer has
		// counts as its name.
		public class XRControlStyles {
			readonly XRControl control;
			readonly XRControlStyle[] styles = new XRControlStyle[3];
			readonly string[] names = new string[3];
			internal XRControlStyles(XRControl control) { this.control = control; }
			public XRControlStyle Style { get { return Get(0); } set { Set(0, value, null); } }
			public XRControlStyle EvenStyle { get { return Get(1); } set { Set(1, value, null); } }
			public XRControlStyle OddStyle { get { return Get(2); } set { Set(2, value, null); } }
			internal string GetName(int index) { var style = Get(index); return style != null ? style.Name : names[index]; }
			internal void SetName(int index, string name) { Set(index, null, name); }
			void Set(int index, XRControlStyle style, string name) { styles[index] = style; names[index] = name; }
			XRControlStyle Get(int index) {
				XtraReport report = control.RootReport;
				if(report == null) return styles[index];
				if(styles[index] != null && !report.StyleSheet.Contains(styles[index])) Set(index, null, styles[index].Name);
				var named = styles[index] == null && !string.IsNullOrEmpty(names[index]) ? report.StyleSheet[names[index]] : null;
				if(named != null) Set(index, named, null);
				return styles[index];
			}
		}
	}
}
