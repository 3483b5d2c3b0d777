/*
 * Provides two leaf nodes under a series in the designer tree: one for the series label and one
 * for its point collection. The label node takes its visibility from the parent series rather than
 * from the label itself. It toggles that visibility by selecting the series and writing
 * LabelsVisibility through the selection model. The points node only shows a header with the point
 * count and offers no options or properties.
 */
using System;
using System.Linq;
using System.Text;

using DevExpress.Mvvm.POCO;
using DevExpress.Utils;
using DevExpress.Xpf.Diagram;
using DevExpress.Xpf.Reports.UserDesigner.Localization;
using XtraCharts = DevExpress.XtraCharts;

namespace DevExpress.Xpf.Reports.UserDesigner.ChartDesigner.Native {
	using DevExpress.Mvvm.DataAnnotations;
	[POCOViewModel]
	public class SeriesLabelNode : ChartElementNodeBase {
		public static SeriesLabelNode Create(ChartElementNodeBase parent) {
			return ViewModelSource.Create(() => new SeriesLabelNode(parent));
		}

		protected SeriesLabelNode(ChartElementNodeBase parent)
			: base(parent, ((XtraCharts.SeriesBase)parent.Component).Label) { }

		public override string Header {
			get {
				return ReportDesignerLocalizer.GetString(ReportDesignerStringId.ChartDesigner_Tree_SeriesLabel);
			}
		}
		public override bool CanChangeVisibility { get { return true; } }
		public override bool Visible { get { return ((XtraCharts.SeriesBase)Parent.Component).ActualLabelsVisibility; } }
		protected override void ChangeVisibilityCore() {
			DoWithRestoreSelection(() => {
				DiagramControl diagram = ChartDiagramItem.GetDiagram();
				XtraCharts.SeriesBase series = (XtraCharts.SeriesBase)Parent.Component;
				// The series must be selected before the write, because SetPropertyValueCore
				// applies to the selected items. ReplaceSelection drops whatever was selected
				// before.
				diagram.SelectItem(ChartDiagramItem.ItemFactory(series), DevExpress.Diagram.Core.ModifySelectionMode.ReplaceSelection);
				var property = diagram.SelectionModel;
				// Writes an explicit True or False, so a series whose setting was Default holds a
				// fixed value after one toggle.
				property.SetPropertyValueCore((XtraCharts.SeriesBase x) => x.LabelsVisibility, Visible ? DefaultBoolean.False : DefaultBoolean.True);
			});
		}
	}

	[POCOViewModel]
	public class SeriesPointsNode : ChartElementNodeBase {
		public static SeriesPointsNode Create(ChartSeriesNode parent) {
			return ViewModelSource.Create(() => new SeriesPointsNode(parent));
		}

		protected SeriesPointsNode(ChartSeriesNode parent)
			: base(parent, parent.Component.Points) { }

		public override string Header {
			get {
				return String.Format("{0} ({1})", ReportDesignerLocalizer.GetString(ReportDesignerStringId.ChartDesigner_Tree_SeriesPointCollection), Component.Count);
			}
		}
		public new XtraCharts.SeriesPointCollection Component { get { return (XtraCharts.SeriesPointCollection)base.Component; } }
		public override bool HasOptions { get { return false; } }
		public override bool HasProperties { get { return false; } }
		internal override ChartElementNodeData Data { get { return ChartElementNodeData.Points; } }
	}
}
