/*
 * Drop targets in the chart designer that bind a dragged data field to one data member of the
 * edited series or chart. The abstract base handles the drag-over check, the drop and the
 * displayed text, while subclasses pick the member they read and write and the scale types a field
 * must fit. DragOver sets allowDrop and IsHot, the Drop handler then calls DoDropAction, and
 * SetBindingData writes through an undoable transaction before Text and IsDataMemberSet are
 * refreshed. The edited series is the selected series item, or the chart's series template when
 * none is selected.
 */
namespace DevExpress.Xpf.Reports.UserDesigner.ChartDesigner.Native {
	using System;
	using System.Linq;
	using System.Text;
	using System.Windows.Input;
	using System.Windows.Controls;
	using System.Windows;
	using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;
	using DevExpress.Xpf.Reports.UserDesigner.XRDiagram.Native;
	using DevExpress.Xpf.Reports.UserDesigner.Localization;
	using DevExpress.XtraCharts;
	using DevExpress.XtraCharts.Native;


	using DevExpress.Xpf.Reports.UserDesigner.Native.PropertyConverters;
	using DevExpress.Xpf.Reports.UserDesigner.Native.ReportExtensions;
	using DevExpress.XtraReports.Native;
	using DevExpress.XtraReports.Native.Data;
	using DevExpress.XtraCharts.Designer.Native;
	using DevExpress.Xpf.Reports.UserDesigner.Commands;
	using DevExpress.Diagram.Core.Native;
	using DevExpress.Data.Browsing;
	using DevExpress.Xpf.Reports.UserDesigner.Native;
	using DevExpress.XtraReports.UI;
	using DevExpress.Mvvm.UI.Native;


	/// <summary>
	/// DesignerXRChartDiagramItem must be set for most members to work: GetEditingSeries falls back
	/// to its series template, and DoDropAction and UpdateControlState return early without it.
	/// </summary>
	public abstract class DataMemberDropTargetControlBase : Control, IBindingDataDroppable {
		protected readonly SeriesFieldNamePropertyConverter seriesFieldNamePropertyConverter;

		/// <summary>
		/// Rebuilt from the report's calculated fields whenever ChartDesignerReportModel changes;
		/// AllowDrow passes it to BindingHelper.CheckDataMember.
		/// </summary>
		XRDataContextBase XRDataContext;
		/// <summary>
		/// Result of the latest DragOver check, read by the Drop handler so a drop is applied only
		/// when the pointer was last over an accepted field.
		/// </summary>
		bool allowDrop;
		public static readonly DependencyProperty TextProperty;
		public static readonly DependencyProperty IsHotProperty;
		public static readonly DependencyProperty IsDataMemberSetProperty;
		public static readonly DependencyProperty SelectedModelProperty;
		public static readonly DependencyProperty ChartDesignerReportModelProperty;
		public static readonly DependencyProperty DesignerXRChartDiagramItemProperty;
		/// <summary>
		/// Changing SelectedModel or DesignerXRChartDiagramItem refreshes Text and IsDataMemberSet,
		/// and changing ChartDesignerReportModel rebuilds XRDataContext.
		/// </summary>
		static DataMemberDropTargetControlBase() {
			DependencyPropertyRegistrator<DataMemberDropTargetControlBase>.New()
				.Register(d => d.Text, out TextProperty, null)
				.Register(d => d.IsHot, out IsHotProperty, false)
				.Register(d => d.IsDataMemberSet, out IsDataMemberSetProperty, false)
				.Register(d => d.SelectedModel, out SelectedModelProperty, null, d => d.UpdateControlState())
				.Register(d => d.ChartDesignerReportModel, out ChartDesignerReportModelProperty, null, d => d.OnChartDesignerReportModelChanged())
				.Register(d => d.DesignerXRChartDiagramItem, out DesignerXRChartDiagramItemProperty, null, d => d.UpdateControlState())
				.OverrideDefaultStyleKey();
		}
		public event EventHandler ControlStateUpdated;
		public void UpdateControlState() {
			// Subclass GetText and GetIsDataMemberSet read through the chart item, so nothing is
			// refreshed until it is set.
			if (this.DesignerXRChartDiagramItem == null)
				return;
			Text = GetText();
			IsDataMemberSet = GetIsDataMemberSet();
		}
		protected abstract bool GetIsDataMemberSet();
		protected abstract string GetText();
		internal abstract string GetDataMember();
		public DataMemberDropTargetControlBase() {
			DragOver += DataMemberDropTargetControl_DragOver;
			DragLeave += DataMemberDropTargetControl_DragLeave;
			// The event is marked handled whether or not the drop was accepted, so it does not
			// bubble further up the element tree.
			Drop += (s, e) => {
				if (allowDrop)
					((IBindingDataDroppable)this).DoDropAction((BindingData)e.Data.GetData(typeof(BindingData)));
				e.Handled = true;
			};
			seriesFieldNamePropertyConverter = new SeriesFieldNamePropertyConverter();
		}
		/// <summary>
		/// Returns the selected item's series when that item is a series item; for any other
		/// selection, including none, the chart's series template is edited.
		/// </summary>
		protected SeriesBase GetEditingSeries() {
			var selectedChartSeries = SelectedModel as ChartDesignerSeriesBaseDiagramItem;
			return selectedChartSeries == null ? DesignerXRChartDiagramItem.XRObject.SeriesTemplate : selectedChartSeries.XRObject;
		}
		protected virtual void SetBindingData(BindingData bindingData) {
			var series = GetEditingSeries();
			// The converter turns the dropped field into the member string; the transaction gets
			// that value plus delegates that write a new or old value through UpdateDataMember,
			// which returns the member's previous setting.
			string currentValue = (string)seriesFieldNamePropertyConverter.ConvertBack(bindingData, series);
			SelectionActions.ExecuteWithSelectionRestore(DesignerXRChartDiagramItem.GetDiagram(), transaction => transaction.Execute(currentValue, newValue => UpdateDataMember(newValue, series), oldValue => UpdateDataMember(oldValue, series)));
		}
		/// <summary>
		/// A Series with its own DataSource supplies that source and its member as is, possibly
		/// null; otherwise the chart's effective data source is used and a null member becomes an
		/// empty string.
		/// </summary>
		internal virtual BindingData GetBindingData() {
			var series = GetEditingSeries();
			var s = series as Series;
			if (s != null && s.DataSource != null)
				return new BindingData(s.DataSource, GetDataMember());
			return new BindingData(((IDataContainer)DesignerXRChartDiagramItem.XRObject).GetEffectiveDataSource(), GetDataMember() ?? string.Empty);
		}
		/// <summary>
		/// An empty AllowedScaleTypes list accepts any field; otherwise a field passes when any
		/// listed type is Auto or CheckDataMember succeeds for it. Example: the color target lists
		/// Numerical and Qualitative, so a field passing either check is accepted.
		/// </summary>
		protected bool AllowDrow(BindingData bindingData) {
			if (!AllowedScaleTypes.Any())
				return true;
			foreach (var scaleType in AllowedScaleTypes) {
				if (scaleType == ScaleType.Auto || BindingHelper.CheckDataMember(XRDataContext, bindingData.Source, bindingData.Member, scaleType))
					return true;
			}
			return false;
		}
		/// <summary>
		/// The base list holds only Auto, so AllowDrow accepts every field for subclasses that keep
		/// it.
		/// </summary>
		protected virtual ScaleType[] AllowedScaleTypes {
			get { return new[] { ScaleType.Auto }; }
		}
		/// <summary>
		/// Formats the localized label followed by the member in parentheses, or by the localized
		/// no-data text when the member is null or empty.
		/// </summary>
		protected static string GetControlText(ReportDesignerStringId stringId, string dataMember) {
			return string.Format("{0} ({1})", ReportDesignerLocalizer.GetString(stringId), string.IsNullOrEmpty(dataMember) ? ReportDesignerLocalizer.GetString(ReportDesignerStringId.ChartDesigner_DataTab_NoDataTargetControlText) : dataMember);
		}
		void OnChartDesignerReportModelChanged() {
			if (ChartDesignerReportModel != null) {
				XRDataContext = new XRDataContextBase(ChartDesignerReportModel.XRObject.CalculatedFields);
			}
		}
		void DataMemberDropTargetControl_DragOver(object sender, DragEventArgs e) {
			// A drag whose DragSource entry is this control is refused, as is a field failing
			// AllowDrow; Move signals acceptance and Link refusal.
			var source = e.Data.GetData("DragSource");
			var bindingData = (BindingData)e.Data.GetData(typeof(BindingData));
			if (source != this && AllowDrow(bindingData)) {
				allowDrop = true;
				IsHot = true;
				e.Effects = DragDropEffects.Move;
			} else {
				allowDrop = false;
				IsHot = false;
				e.Effects = DragDropEffects.Link;
			}
			e.Handled = true;
		}
		void DataMemberDropTargetControl_DragLeave(object sender, DragEventArgs e) {
			IsHot = false;
		}
		void IBindingDataDroppable.DoDropAction(BindingData bindingData) {
			// Checked again because the interface method can be called without a preceding
			// DragOver; after a successful set, command states are requeried, the highlight
			// cleared and the text refreshed before ControlStateUpdated fires.
			if (DesignerXRChartDiagramItem == null)
				return;
			if (AllowDrow(bindingData)) {
				SetBindingData(bindingData);
				CommandManager.InvalidateRequerySuggested();
				IsHot = false;
				UpdateControlState();
				if (ControlStateUpdated != null)
					ControlStateUpdated(this, EventArgs.Empty);
			}
		}
		/// <summary>
		/// Writes the value into the subclass's member of the given series and returns the previous
		/// value.
		/// </summary>
		protected abstract string UpdateDataMember(string value, SeriesBase series);
		#region Properties
		public string Text {
			get { return (string)GetValue(TextProperty); }
			set { SetValue(TextProperty, value); }
		}
		public bool IsHot {
			get { return (bool)GetValue(IsHotProperty); }
			set { SetValue(IsHotProperty, value); }
		}
		public bool IsDataMemberSet {
			get { return (bool)GetValue(IsDataMemberSetProperty); }
			set { SetValue(IsDataMemberSetProperty, value); }
		}
		public IXRDiagramItem SelectedModel {
			get { return (IXRDiagramItem)GetValue(SelectedModelProperty); }
			set { SetValue(SelectedModelProperty, value); }
		}
		public XtraReportDiagramItem ChartDesignerReportModel {
			get { return (XtraReportDiagramItem)GetValue(ChartDesignerReportModelProperty); }
			set { SetValue(ChartDesignerReportModelProperty, value); }
		}
		public DesignerXRChartDiagramItem DesignerXRChartDiagramItem {
			get { return (DesignerXRChartDiagramItem)GetValue(DesignerXRChartDiagramItemProperty); }
			set { SetValue(DesignerXRChartDiagramItemProperty, value); }
		}
		#endregion
	}

	/// <summary>
	/// Accepts only fields matching the edited series' ArgumentScaleType; with no series the list
	/// is empty and any field is accepted.
	/// </summary>
	public class ArgumentDataMemberDropTargetControl : DataMemberDropTargetControlBase {
		protected override string GetText() {
			return GetControlText(ReportDesignerStringId.ChartDesigner_DataTab_ArgumentDropTargetControlText, GetDataMember());
		}
		protected override ScaleType[] AllowedScaleTypes {
			get {
				var series = GetEditingSeries();
				return series == null ? new ScaleType[] { } : new[] { series.ArgumentScaleType };
			}
		}
		protected override string UpdateDataMember(string value, SeriesBase series) {
			var result = series.ArgumentDataMember;
			series.ArgumentDataMember = value;
			return result;
		}
		protected override bool GetIsDataMemberSet() {
			return !string.IsNullOrEmpty(GetEditingSeries().ArgumentDataMember);
		}
		internal override string GetDataMember() {
			return GetEditingSeries().ArgumentDataMember;
		}
	}
	/// <summary>
	/// Binds ColorDataMember of the edited series; fields must fit a numerical or qualitative
	/// scale.
	/// </summary>
	public class ColorDataMemberDropTargetControl : DataMemberDropTargetControlBase {
		protected override string GetText() {
			return GetControlText(ReportDesignerStringId.ChartDesigner_DataTab_ColorDropTargetControlText, GetDataMember());
		}
		protected override ScaleType[] AllowedScaleTypes {
			get { return new[] { ScaleType.Numerical, ScaleType.Qualitative }; }
		}
		protected override bool GetIsDataMemberSet() {
			return !string.IsNullOrEmpty(GetDataMember());
		}
		protected override string UpdateDataMember(string value, SeriesBase series) {
			var result = series.ColorDataMember;
			series.ColorDataMember = value;
			return result;
		}
		internal override string GetDataMember() {
			return GetEditingSeries().ColorDataMember;
		}
	}
	/// <summary>
	/// Binds the chart's SeriesDataMember rather than a series member, with an empty scale list so
	/// any field is accepted.
	/// </summary>
	public class SeriesDataMemberDropTargetControl : DataMemberDropTargetControlBase {
		protected override string GetText() {
			return GetControlText(ReportDesignerStringId.ChartDesigner_DataTab_SeriesDropTargetControlText, GetDataMember());
		}
		protected override void SetBindingData(BindingData bindingData) {
			// Sets the chart property through the index-restoring helper inside a
			// selection-restoring transaction, so UpdateDataMember is never reached from here.
			SelectionActions.ExecuteWithSelectionRestore(DesignerXRChartDiagramItem.GetDiagram(), transaction => SetPropertyWithIndicesRestoreHelper.SetProperty(transaction, DesignerXRChartDiagramItem, XRDiagramItemProperties.SeriesDataMember, bindingData));
		}
		protected override ScaleType[] AllowedScaleTypes {
			get { return new ScaleType[0]; }
		}
		protected override bool GetIsDataMemberSet() {
			return !string.IsNullOrEmpty(GetDataMember());
		}
		protected override string UpdateDataMember(string value, SeriesBase series) {
			throw new NotSupportedException();
		}
		internal override string GetDataMember() {
			return DesignerXRChartDiagramItem.XRObject.SeriesDataMember;
		}
	}
	/// <summary>
	/// Binds ToolTipHintDataMember of the edited series and keeps the base AllowedScaleTypes, so
	/// any field is accepted.
	/// </summary>
	public class ToolTipHintDataMemberDropTargetControl : DataMemberDropTargetControlBase {
		protected override string GetText() {
			return GetControlText(ReportDesignerStringId.ChartDesigner_DataTab_ToolTipHintDropTargetControlText, GetDataMember());
		}
		protected ScaleType[] ToolTipHintScaleTypes {
			get { return new ScaleType[0]; }
		}
		protected override bool GetIsDataMemberSet() {
			return !string.IsNullOrEmpty(GetDataMember());
		}
		protected override string UpdateDataMember(string value, SeriesBase series) {
			var result = series.ToolTipHintDataMember;
			series.ToolTipHintDataMember = value;
			return result;
		}
		internal override string GetDataMember() {
			return GetEditingSeries().ToolTipHintDataMember;
		}
	}
	/// <summary>
	/// Binds only the first entry of ValueDataMembers, checked against the series' ValueScaleType;
	/// this control neither shows nor changes the other entries.
	/// </summary>
	public class ValueDataMembersDropTargetControl : DataMemberDropTargetControlBase {
		protected override string GetText() {
			return GetControlText(ReportDesignerStringId.ChartDesigner_DataTab_ValueDropTargetControlText, GetDataMember());
		}
		protected override ScaleType[] AllowedScaleTypes {
			get {
				var series = GetEditingSeries();
				return series == null ? new ScaleType[0] : new[] { series.ValueScaleType };
			}
		}
		protected override bool GetIsDataMemberSet() {
			return !string.IsNullOrEmpty(GetEditingSeries().ValueDataMembers[0]);
		}
		protected override string UpdateDataMember(string value, SeriesBase series) {
			var result = series.ValueDataMembers[0];
			series.ValueDataMembers[0] = value;
			return result;
		}
		internal override string GetDataMember() {
			return GetEditingSeries().ValueDataMembers[0];
		}
	}
}
