/*
 * Selection adorner for the chart designer. It behaves like the base diagram adorner but has its
 * own default style key, so themes can style it separately. The static constructor overrides the
 * style key, and the instance constructor passes the selection handler and the optional
 * multiple-selection margin to the base unchanged.
 */
using DevExpress.Diagram.Core;
using DevExpress.Xpf.Diagram;
using DevExpress.Xpf.Diagram.Native;
using DevExpress.Xpf.Paint;
using System.Windows.Controls;
using DevExpress.Mvvm.UI.Native;
using DevExpress.Xpf.Utils.Themes;

namespace DevExpress.Xpf.Reports.UserDesigner.ChartDesigner.Native {
    public class ChartDesignerSelectionAdorner : SelectionAdorner {
        static ChartDesignerSelectionAdorner() {
            DependencyPropertyRegistrator<ChartDesignerSelectionAdorner>.New()
                .OverrideDefaultStyleKey();
        }
        public ChartDesignerSelectionAdorner(DefaultSelectionLayerHandler selectionHandler, double? multipleSelectionMargin)
            : base(selectionHandler, multipleSelectionMargin) {
        }
    }
}
