/*
 * Represents the chart's additional legends as a collection node in the designer tree. It creates
 * a ChartLegendNode for each Legend item and creates new items as default Legend objects. The
 * editable collection is read as the XRChart's Legends through the designer's selection model.
 */
using System;
using System.Linq;
using System.Text;
using DevExpress.Mvvm;
using DevExpress.Mvvm.DataAnnotations;
using DevExpress.Mvvm.POCO;
using DevExpress.XtraCharts;
using System.Windows.Media;
using DevExpress.Xpf.Reports.UserDesigner.Native;
using DevExpress.Xpf.Reports.UserDesigner.Localization;

namespace DevExpress.Xpf.Reports.UserDesigner.ChartDesigner.Native {
    [POCOViewModel]
    public class ChartLegendCollectionNode : ChartCollectionNode<Legend> {
        public static ChartLegendCollectionNode Create(ChartNode parent) {
            return ViewModelSource.Create(() => new ChartLegendCollectionNode(parent));
        }
        protected ChartLegendCollectionNode(ChartNode parent) : base(parent, parent.Component.Legends) { }
        public override string Header {
            // The count reflects Children at the moment of reading. For example, two legend
            // children give the localized text followed by " (2)".
            get { return String.Format("{0} ({1})", ReportDesignerLocalizer.GetString(ReportDesignerStringId.ChartDesigner_Tree_AdditionalLegendCollection), Children.Count); }
        }
        public override ImageSource Icon {
            get { return ReportDesignerImageLoader.GetImageSource(@"ChartDesigner/" + typeof(LegendCollection).Name); }
        }
        protected override Legend CreateCollectionItem() {
            return new Legend();
        }
        protected override ChartElementNodeBase CreateNode(Legend component) {
            return ChartLegendNode.Create(this, component);
        }
        /// <summary>
        /// The collection is taken from the XRChart's Legends through the XRDiagram selection
        /// model, not from this node's own component reference.
        /// </summary>
        protected override object GetEditableCollectionCore() {
            return XRDiagram.SelectionModel.GetPropertyValueCore<XtraReports.UI.XRChart, LegendCollection>(x => x.Legends);
        }
    }
}
