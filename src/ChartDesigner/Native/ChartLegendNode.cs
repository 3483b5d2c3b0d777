/*
 * Tree node for a single additional legend that the user can show or hide. Visibility is read from
 * the legend's three-state Visibility and written back through the chart diagram's selection
 * model.
 */
using DevExpress.Mvvm;
using DevExpress.Mvvm.DataAnnotations;
using DevExpress.Mvvm.POCO;
using DevExpress.XtraCharts;
using DevExpress.Xpf.Reports.UserDesigner.Localization;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;

namespace DevExpress.Xpf.Reports.UserDesigner.ChartDesigner.Native {
    [POCOViewModel]
    public class ChartLegendNode : ChartCollectionItemNamedNode<Legend> {
        public static ChartLegendNode Create(ChartLegendCollectionNode legendsNode, Legend legend) {
            return ViewModelSource.Create(() => new ChartLegendNode(legendsNode, legend));
        }
        protected ChartLegendNode(ChartLegendCollectionNode legendsNode, Legend legend) : base(legendsNode, legend) { }
        public override bool CanChangeVisibility {
            get { return true; }
        }
        /// <summary>
        /// Default counts as visible, so only an explicit False hides the legend.
        /// </summary>
        public override bool Visible {
            get {
                return Component.Visibility == DevExpress.Utils.DefaultBoolean.True || Component.Visibility == DevExpress.Utils.DefaultBoolean.Default;
            }
        }
        /// <summary>
        /// Toggling always writes an explicit True or False and never Default. For example, a
        /// legend at Default reads as visible, so it is set to False. The write happens inside
        /// DoWithRestoreSelection and goes through the chart diagram's selection model.
        /// </summary>
        protected override void ChangeVisibilityCore() {
            DoWithRestoreSelection(() => {
                var diagram = ChartDiagramItem.GetDiagram();
                diagram.SelectionModel.SetPropertyValueCore<Legend, DevExpress.Utils.DefaultBoolean>(
                    x => x.Visibility,
                    Visible ? DevExpress.Utils.DefaultBoolean.False : DevExpress.Utils.DefaultBoolean.True);
            });
        }
    }
}
