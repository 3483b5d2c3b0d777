/*
 * Offers the anchor-point choices for a chart annotation: a chart anchor, a pane anchor and a
 * series-point anchor. The base editor calls CreateItems and ConfigureSelectedItem whenever the
 * annotation changes. It consults CanSave and CanSaveResult when the save command runs. Picking a
 * series-point anchor opens a second dialog, through a service built from
 * SeriesPointEditorDialogServiceTemplate. That choice is saved only if the dialog returns OK and
 * supplies the series point.
 */
namespace DevExpress.Xpf.Reports.UserDesigner.Editors {
	using System.Collections.Generic;
	using System.Linq;
	using System.Windows;
	using DevExpress.Mvvm;
	using DevExpress.Mvvm.UI.Native;
	using DevExpress.Utils;
	using DevExpress.Xpf.Reports.UserDesigner.Editors.Native;
	using DevExpress.Xpf.Reports.UserDesigner.Localization;
	using DevExpress.XtraCharts;
	using DevExpress.XtraCharts.Localization;
	using DevExpress.XtraCharts.Native;
	using DevExpress.XtraReports.UI;

	public class AnnotationAnchorPointUITypeEditor : AnnotationItemKindUITypeEditor {
		public static readonly DependencyProperty SeriesPointEditorDialogServiceTemplateProperty;
		private static readonly System.Action<AnnotationAnchorPointUITypeEditor, System.Action<IDialogService>> seriesPointEditorDialogServiceAccessor;
		/// <summary>
		/// Registers the template property and yields the accessor that
		/// DoWithSeriesPointEditorDialogService uses to run an action against the dialog service.
		/// </summary>
		static AnnotationAnchorPointUITypeEditor() {
			DependencyPropertyRegistrator<AnnotationAnchorPointUITypeEditor>.New()
				.RegisterServiceTemplateProperty<IDialogService>(d => d.SeriesPointEditorDialogServiceTemplate, out SeriesPointEditorDialogServiceTemplateProperty, out seriesPointEditorDialogServiceAccessor)
				.OverrideDefaultStyleKey();
		}
		protected void DoWithSeriesPointEditorDialogService(System.Action<IDialogService> action) {
			seriesPointEditorDialogServiceAccessor(this, action);
		}
		public DataTemplate SeriesPointEditorDialogServiceTemplate { get { return (DataTemplate)GetValue(SeriesPointEditorDialogServiceTemplateProperty); } set { SetValue(SeriesPointEditorDialogServiceTemplateProperty, value); } }
		protected override IEnumerable<ChartElementItem> CreateItems() {
			Chart chart = CommonUtils.FindOwnerChart(Annotation);
			// The chart anchor is always enabled and has an empty tooltip. The pane and
			// series-point kinds are enabled from the helper checks and carry localized tooltips.
			List<ChartElementItem> results = new List<ChartElementItem>() {
				(ChartElementItem)CreateItem(AnnotationHelper.CreateChartAnchorPoint(Annotation, chart), true, string.Empty),
				(ChartElementItem)CreateItem(AnnotationHelper.CreatePaneAnchorPoint(Annotation, chart), AnnotationHelper.IsPaneAnchorPointSupported(Annotation), ChartLocalizer.GetString(ChartStringId.InvAsmtAnchorPointOnPane)),
				(ChartElementItem)CreateItem(new SeriesPointAnchorPoint(), AnnotationHelper.IsSeriesPointAnchorPointSupported(Annotation), ChartLocalizer.GetString(ChartStringId.InvAsmtAnchorPointOnSeriesPoint)),
			};
			return results;
		}
		protected override void ConfigureSelectedItem() {
			string currentAnchorPointStringId = StringResourcesUtils.GetStringId(Annotation.AnchorPoint);
			// Matches by string id rather than by reference, because the items are fresh
			// instances; First throws if no item shares the current anchor point's id.
			SelectedItem = Items.First(x => StringResourcesUtils.GetStringId((AnnotationAnchorPoint)x.Item) == currentAnchorPointStringId);
		}
		internal override bool CanSave() {
			// A disabled kind can be highlighted in the list but not saved.
			return base.CanSave() && ((AnchorPointItem)SelectedItem).Enabled;
		}
		AnchorPointItem CreateItem(AnnotationAnchorPoint item, bool enabled, string toolTip) {
			return new AnchorPointItem(item, enabled, toolTip);
		}
		internal override bool CanSaveResult(ChartElement newValue) {
			bool canSaveResult = true;
			if(newValue is SeriesPointAnchorPoint) {
				// Starts false, so closing the series-point dialog with anything but OK rejects
				// the result; the base Save then leaves EditValue and DialogResult unchanged.
				canSaveResult = false;
				DoWithSeriesPointEditorDialogService(dialog => {
					XRChart targetChart = (XRChart)CommonUtils.FindChartContainer(Annotation);
					var model = new SeriesPointEditorData(targetChart);
					if(dialog.ShowDialog(MessageButton.OKCancel, ReportDesignerStringId.Chart_SeriesPointEditor_Title.GetString(), model) == MessageResult.OK) {
						canSaveResult = true;
						SeriesPointAnchorPoint point = (SeriesPointAnchorPoint)newValue;
						// Writes the chosen series point onto the new anchor instance that Save is
						// about to store.
						point.SeriesPoint = model.SeriesPoint;
					}
				});
			}
			return canSaveResult && base.CanSaveResult(newValue);
		}
		class SeriesPointEditorData : ImmutableObject {
			readonly XRChart chart;
			public SeriesPointEditorData(XRChart chart) {
				this.chart = chart;
			}
			public SeriesPoint SeriesPoint { get; set; }
			public XRChart Chart { get { return chart; } }
		}
	}
}
