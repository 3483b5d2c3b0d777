/*
 * Child selector for a tree list, usable directly as a markup extension. It returns the checked
 * relations of a MasterDetailQueryInfo as its children, and through With it returns null for any
 * other item.
 */
using System;
using System.Collections;
using System.Linq;
using System.Windows.Markup;
using DevExpress.Mvvm.Native;
using DevExpress.Xpf.Grid;
using DevExpress.XtraReports.Wizards;
namespace DevExpress.Xpf.Reports.UserDesigner.ReportWizard.Native {
    public class QueriesChildNodeSelector : MarkupExtension, IChildNodesSelector {
        public override object ProvideValue(IServiceProvider serviceProvider) {
            return this;
        }
        public IEnumerable SelectChildren(object item) {
            return (item as MasterDetailQueryInfo).With(x => x.Relations.Where(r => r.Checked));
        }
    }
}
