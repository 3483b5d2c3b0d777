/*
 * Presents an XY 2D series view as a container whose child elements are its indicators.
 * CreateElements adapts the Indicators collection of the typed XRObject into the element list.
 */
using System.Collections.Generic;
using DevExpress.Mvvm.Native;

namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram {
    public class XYDiagram2DSeriesViewBaseDiagramItem : XRChartElementDiagramContainer {
    	public DevExpress.XtraCharts.XYDiagram2DSeriesViewBase XRObject {
	        get {
                return (DevExpress.XtraCharts.XYDiagram2DSeriesViewBase)base.XRObject;
	        }
        }

        internal override System.Collections.Generic.IList<DevExpress.XtraCharts.ChartElement> CreateElements() {
            IList<DevExpress.XtraCharts.ChartElement> elements = ListAdapter<DevExpress.XtraCharts.ChartElement>.FromObjectList(this.XRObject.Indicators);
            return elements;
        }
    }
}
