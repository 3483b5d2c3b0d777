/*
 * Wraps a chart Annotation as a diagram item that can be cloned. For editing, it adds anchor-point
 * and shape-position properties to the inherited ones.
 */
using DevExpress.Diagram.Core;
using DevExpress.Diagram.Core.Native;
using DevExpress.Mvvm.Native;
using DevExpress.XtraCharts;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram {
    [StoreAsCloneable] 
    public class AnnotationDiagramItem : SimpleXRChartElementDiagramItem, System.ICloneable {
        public Annotation/*!*/ XRObject { get { return (Annotation)base.XRObject; } }
        #region ICloneable
        object System.ICloneable.Clone() {
            // Clones the underlying annotation first, then passes the copy to the chart's item
            // factory to get a new diagram item.
            return Chart.ItemFactory((Annotation)XRObject.Clone());
        }
        #endregion ICloneable
        protected override IEnumerable<PropertyDescriptor> GetEditableProperties() {
            return base.GetEditableProperties()
                .Concat(XRDiagramItemProperties.AnchorPointProperty.Yield())
                .Concat(XRDiagramItemProperties.ShapePositionProperty.Yield());
        }
    }
}
