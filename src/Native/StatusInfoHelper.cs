/*
 * Builds the status bar text for the selected report or chart component. Types are tested from
 * specific to general: report, table row, table cell, cross-band control, any other control, chart
 * element, then any component, with an empty string as the fallback. Control texts share one
 * builder that places the name, the rounded left, top, width and height, and two localized labels
 * in a fixed argument order. Table rows and cells put their parent's name first, which shifts
 * every index by one.
 */
using System;
using System.Linq;
using System.ComponentModel;
using DevExpress.XtraReports.UI;
using DevExpress.XtraCharts;
using DevExpress.XtraReports.Localization;

namespace DevExpress.Xpf.Reports.UserDesigner.Native {
    public static class StatusInfoHelper {
        public static string GetStatusInfo(object component) {
            // The specific control types are tested before XRControl and IComponent, because a
            // general test placed first would also catch those objects.
            if (component is XtraReport)
                return GetXtraReportStatusInfo((XtraReport)component);
            else if (component is XRTableRow)
                return GetXRTableRowStatusInfo((XRTableRow)component);
            else if (component is XRTableCell)
                return GetXRTableCellStatusInfo((XRTableCell)component);
            else if (component is XRCrossBandControl)
                return GetXRCrossBandControlStatusInfo((XRCrossBandControl)component);
            else if (component is XRControl)
                return GetXRControlStatusInfo((XRControl)component);
            else if (component is ChartElement)
                return GetChartElementStatusInfo((ChartElement)component);
            else if (component is IComponent)
                return GetComponentStatusInfo((IComponent)component);
            return string.Empty;
        }

        static string GetXtraReportStatusInfo(XtraReport report) {
            return string.Format(ReportLocalizer.GetString(ReportStringId.StatusBar_XtraReport_Format), report.Site.Name, report.PaperKind);
        }

        static string GetXRControlStatusInfo(XRControl control) {
            // Example: a control named label1 at 10.4, 20.6 with size 100 by 23 fills {1} to {4}
            // with 10, 21, 100 and 23, and {5} and {6} hold the localized labels.
            return GetXRControlBaseStatusInfo(control, "{0} {{ {5}:{1},{2} {6}:{3},{4} }}");
        }

        static string GetComponentStatusInfo(IComponent component) {
            return component.Site.Name;
        }
                
        static string GetChartElementStatusInfo(ChartElement chartElement) {
            ChartElementNamed chartElementNamed = chartElement as ChartElementNamed;
            if(chartElementNamed != null)
                return chartElementNamed.Name;
            if (chartElement == null || string.IsNullOrEmpty(chartElement.ToString()))
                return string.Empty;
            // Strips the surrounding parentheses, so "(Series 1)" becomes "Series 1". TrimStart
            // and TrimEnd remove every leading and trailing parenthesis, not just one.
            string baseString = chartElement.ToString().TrimStart('(');
            return baseString.TrimEnd(')');
        }

        static string GetXRTableRowStatusInfo(XRTableRow tableRow) {
            // A row or cell that has no parent yields an empty string, so no parent name is ever
            // read from null.
            if(tableRow.Table != null)
                return GetXRTableBaseStatusInfo(tableRow, tableRow.Table.Site.Name);
            return string.Empty;
        }

        static string GetXRTableCellStatusInfo(XRTableCell tableCell) {
            if(tableCell.Row != null)
                return GetXRTableBaseStatusInfo(tableCell, tableCell.Row.Site.Name);
            return string.Empty;
        }

        static string GetXRCrossBandControlStatusInfo(XRCrossBandControl crossBandControl) {
            // Cross-band controls show only their name and width, without a position.
            return string.Format("{0} {{ Width:{1} }}", crossBandControl.Site.Name,
                                                        crossBandControl.WidthF);
        }

        static string GetXRTableBaseStatusInfo(XRControl control, object arg0) {
            // The parent name comes first, so {0} is the parent, {1} is the control's own name,
            // {2} to {5} are the rounded bounds and {6} and {7} are the labels.
            return GetXRControlBaseStatusInfo(control, "{0}.{1} {{ {6}:{2},{3} {7}:{4},{5} }}", arg0);
        }
        
        static string GetXRControlBaseStatusInfo(XRControl control, string format, params object[] args) {
            object[] allArgs = new object[] { control.Site.Name, (int)Math.Round(control.LeftF), (int)Math.Round(control.TopF), (int)Math.Round(control.WidthF), (int)Math.Round(control.HeightF),
                                       ReportLocalizer.GetString(ReportStringId.StatusBar_XRControl_Left), ReportLocalizer.GetString(ReportStringId.StatusBar_XRControl_Top) };
            // Any extra arguments are placed before the fixed seven; when there are none, the
            // fixed array is passed as it is.
            return string.Format(format, args.Length > 0 ? args.Concat(allArgs).ToArray() : allArgs);
        }
    }
}
