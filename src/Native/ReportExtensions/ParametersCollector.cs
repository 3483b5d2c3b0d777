/*
 * Copies a report's Parameters collection into a new list of Parameter objects, so adding to or
 * removing from the list leaves the report's collection unchanged.
 */
using DevExpress.XtraReports.Parameters;
using DevExpress.XtraReports.UI;
using System.Collections.Generic;
using System.Linq;
namespace DevExpress.Xpf.Reports.UserDesigner.Native.ReportExtensions
{
    public static class ParametersCollector
    {
        public static List<Parameter> GetParameters(this XtraReport report)
        {
            return report.Parameters.Cast<Parameter>().ToList();
        }
    }
}
