/*
 * Holds chart indicators grouped under captions for an indicator picker. Each IndicatorGroup keeps
 * a caption and the items shown beneath it. Each IndicatorItem pairs a display caption with the
 * Indicator instance it stands for. Both types are read-only after construction, and the group
 * stores the items sequence exactly as passed in.
 */
using System.Collections.Generic;
using DevExpress.XtraCharts;
using DevExpress.Xpf.Reports.UserDesigner.Native;
using DevExpress.XtraCharts.Designer.Localization;
using DevExpress.XtraCharts.Designer;

namespace DevExpress.Xpf.Reports.UserDesigner.Editors.Native {
	public class IndicatorGroup {
		private readonly string caption;
		private readonly IEnumerable<IndicatorItem> items;
		public IndicatorGroup(string caption, IEnumerable<IndicatorItem> items) {
			this.caption = caption;
			this.items = items;
		}
		public string Caption {
			get { return caption; }
		}
		public IEnumerable<IndicatorItem> Items {
			get { return items; }
		}
	}
	public class IndicatorItem {
		private readonly string caption;
		private readonly Indicator indicator;
		public IndicatorItem(string caption, Indicator indicator) {
			this.caption = caption;
			this.indicator = indicator;
		}
		public string Caption {
			get { return caption; }
		}
		public Indicator Indicator {
			get { return indicator; }
		}
	}
}
