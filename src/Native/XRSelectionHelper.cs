/*
 * Picks the component to select in place of a given designer component, falling back to the report
 * itself when no better candidate exists. Report controls move to a sibling or their parent.
 * Styles and formatting rules move to a neighbour in the report's style sheet or formatting rule
 * sheet. Any other component moves to another component in the designer host's container.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using DevExpress.XtraReports.UI;
using DevExpress.XtraReports.Native.Services;
using System.ComponentModel.Design;
using System.Windows.Forms.Design;


namespace DevExpress.Xpf.Reports.UserDesigner.Native
{
	internal static class XRSelectionHelper
	{
		internal static IComponent GetNextSelectionComponent(XtraReport report, IDesignerHost designerHost, IComponent component)
		{
			// Controls with no sibling and no parent yield null here, which the null-coalescing
			// turns into the report.
			if (component is XRControl)
				return GetNextControl((XRControl)component) ?? (IComponent)report;
			if (component is XRControlStyle || component is FormattingRule)
				return GetNextFormattingComponent(report, component);
			return GetNextComponent(designerHost, component) ?? (IComponent)report;
		}

		static XRControl GetNextControl(XRControl control) {
			if (control == null)
				return null;
			// A cell that is the only cell in its row is replaced by the row. A row that is the
			// only row in its table is replaced by the table, so a lone cell in a 1x1 table
			// searches among the table's siblings.
			if (control is XRTableCell || control is XRTableRow)
				control = GetNextTableElement(control);
			XRControl parent = control.Parent;
			if (parent != null) {
				// Returns the first child in collection order that is not the control itself; with
				// no such sibling the parent is returned.
				foreach (XRControl childControl in parent.Controls) {
					if (!control.Equals(childControl))
						return childControl;
				}
			}
			return parent;
		}
		static XRControl GetNextTableElement(XRControl tableElement) {
			if (tableElement is XRTableCell) {
				XRTableCell cell = (XRTableCell)tableElement;
				if (cell.Row.Cells.Count == 1)
					tableElement = cell.Row;
			}
			if (tableElement is XRTableRow) {
				XRTableRow row = (XRTableRow)tableElement;
				if (row.Table.Rows.Count == 1)
					tableElement = row.Table;
			}
			return tableElement;
		}

		static IComponent GetNextFormattingComponent(XtraReport report, IComponent component)
		{
			if (component is XRControlStyle)
				return GetNextFormattingComponent(report, report.StyleSheet, (XRControlStyle)component);
			if (component is FormattingRule)
				return GetNextFormattingComponent(report, report.FormattingRuleSheet, (FormattingRule)component);
			return report;
		}
		static IComponent GetNextFormattingComponent<T>(XtraReport report, IList<T> collection, T component) where T : IComponent
		{
			int index = collection.IndexOf(component);
			if (index < 0)
				return report;
			if (collection.Count <= 1)
				return report;
			// The last item steps back and any other steps forward: with three items, index 2
			// gives 1 and index 0 gives 1. Lone or unlisted items yield the report.
			bool lastIndex = (index == collection.Count - 1);
			return collection[lastIndex ? (index - 1) : (index + 1)];
		}

		static IComponent GetNextComponent(IDesignerHost designerHost, IComponent deleted)
		{
			foreach (IComponent component in designerHost.Container.Components) {
				// Skips the given component and returns the first other one that is either not an
				// XRControl or is marked DesignTimeVisible(false).
				if (component != deleted && (!(component is XRControl) || !ComponenIsVisible(component)))
					return component;
			}
			return null;
		}
		static bool ComponenIsVisible(IComponent component)
		{
			AttributeCollection attributes = TypeDescriptor.GetAttributes(component);
			// A component counts as visible unless its attributes contain a DesignTimeVisible
			// attribute equal to false.
			return !attributes.Contains(new DesignTimeVisibleAttribute(false));
		}
	}
}
