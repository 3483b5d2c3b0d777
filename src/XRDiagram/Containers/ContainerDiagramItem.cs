/*
 * Edit actions (smart-tag actions) that the designer offers for objects shown in a container item,
 * such as the elements of a chart or the levels of a table of contents. An object offers them only
 * while its report is open in a designer (a report model owner) and the report is sited in a
 * designer host; no further actions are defined for such nested objects, so the set is empty then.
 * Without a designer the object offers no edit actions at all (null).
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Linq;
using DevExpress.XtraReports.Design;

namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram.Containers {
	public static class ContainerDiagramItem {
		public static IEnumerable<XRComponentDesignerAction> GetEditActions(object element, ISite site, IReportModelOwner owner) {
			if(element == null || owner == null || site == null || site.GetService(typeof(IDesignerHost)) == null)
				return null;
			return Enumerable.Empty<XRComponentDesignerAction>();
		}
	}
}
