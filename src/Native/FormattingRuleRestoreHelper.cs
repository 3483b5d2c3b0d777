/*
 * Deleting a formatting rule takes it out of the rule lists of the controls that use it. Before
 * the rule goes, CollectRestoreStyleInfos records, for each such control, where the control's item
 * can be found again and the rule's position in its list; ApplyRestoreStyleInfos puts the rule
 * back at those positions when the deletion is undone.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DevExpress.Diagram.Core.Native;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;
using DevExpress.XtraReports.UI;

namespace DevExpress.Xpf.Reports.UserDesigner.Native {
	static class FormattingRuleRestoreHelper {
		internal static void ApplyRestoreStyleInfos(IEnumerable<RestoreInfo> infos, FormattingRule rule) {
			foreach(RestoreInfo info in infos) {
				var control = info.ControlFinder.FindItem().GetXRObject<XRControl>();
				if(control.FormattingRules.Contains(rule))
					continue;
				control.FormattingRules.Insert(Math.Min(info.Index, control.FormattingRules.Count), rule);
			}
		}
		internal static IEnumerable<RestoreInfo> CollectRestoreStyleInfos(XtraReportDiagramItem reportDiagramItem, FormattingRule rule) {
			var result = new List<RestoreInfo>();
			foreach(XRControl control in reportDiagramItem.XRObject.AllControls<XRControl>()) {
				int index = control.FormattingRules.IndexOf(rule);
				if(index < 0)
					continue;
				DiagramItemFinder controlFinder = reportDiagramItem.Factory.GetModel(control).GetFinder();
				result.Add(new RestoreInfo(controlFinder, index));
			}
			return result;
		}

		internal class RestoreInfo {
			readonly DiagramItemFinder controlFinder;
			readonly int index;
			public RestoreInfo(DiagramItemFinder controlFinder, int index) {
				this.controlFinder = controlFinder;
				this.index = index;
			}
			public DiagramItemFinder ControlFinder { get { return controlFinder; } }
			public int Index { get { return index; } }
		}
	}
}
