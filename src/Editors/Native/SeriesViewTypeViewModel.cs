/*
 * Wraps a single chart ViewType as a view model; the property remains settable after construction.
 */
using DevExpress.Utils;
using DevExpress.XtraCharts;

namespace DevExpress.Xpf.Reports.UserDesigner.Editors.Native {
    class SeriesViewTypeViewModel : ImmutableObject {
        public SeriesViewTypeViewModel(ViewType viewType) {
            ViewType = viewType;
        }
        public ViewType ViewType { get; set; }
    }
}
