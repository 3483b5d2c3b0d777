/*
 * Presents a radar chart diagram as a container whose child elements are its X axis and its Y
 * axis. CreateElements joins two single-object adapters into one element list. Each adapter reads
 * its axis through a getter on the typed XRObject property. That property casts the wrapped
 * object, so this item must wrap a RadarDiagram.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DevExpress.Mvvm.Native;

namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram {
	public class RadarDiagramDiagramItem : XRChartElementDiagramContainer {
        internal override System.Collections.Generic.IList<DevExpress.XtraCharts.ChartElement> CreateElements() {
            // The X-axis adapter is passed first and the Y-axis adapter second, so the X axis
            // comes before the Y axis in the list.
            IList<DevExpress.XtraCharts.ChartElement> elements = ListAdapter<DevExpress.XtraCharts.ChartElement>.FromTwoLists
                (
                    ListAdapter<DevExpress.XtraCharts.RadarAxisX>.FromObject
                    (
                        () => 
                        {
                            return XRObject.AxisX; 
                        }, 
                        _ => 
                        { 
                            // The second delegate of each adapter always throws
                            // NotSupportedException, so neither axis can be assigned through this
                            // list.
                            throw new NotSupportedException();
                        }, 
                        null
                    )
                    ,
                    ListAdapter<DevExpress.XtraCharts.RadarAxisY>.FromObject
                    (
                        () => 
                        { 
                            return XRObject.AxisY; 
                        }, 
                        _ => 
                        {
                            throw new NotSupportedException();
                        }, 
                        null
                    )
                    ,
                    null
                );
            return elements;
        }

        
        /// <summary>
        /// Hides the base XRObject with a RadarDiagram-typed view; the cast throws
        /// InvalidCastException if the wrapped object is any other non-null type.
        /// </summary>
        public DevExpress.XtraCharts.RadarDiagram XRObject {
	        get {
                return (DevExpress.XtraCharts.RadarDiagram)base.XRObject;
	        }
        }
	}
}
