/*
 * Design-surface item of an XY chart diagram: besides the panes it lists the primary axes and the
 * secondary axes.
 */
using System;
using System.Collections.Generic;
using DevExpress.Mvvm.Native;
using DevExpress.XtraCharts;

namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram {
	public class ChartXYDiagramDiagramItem : ChartXYDiagram2DDiagramItem {
		public new XYDiagram XRObject { get { return (XYDiagram)base.XRObject; } }
		internal override IList<ChartElement> CreateElements() {
			var elements = base.CreateElements();
			// The setter given for each primary axis throws NotSupportedException, so neither axis
			// can be replaced through this list.
			var axes = ListAdapter<Axis>.FromTwoLists(
				ListAdapter<AxisX>.FromObject(() => XRObject.AxisX, _ => { throw new NotSupportedException(); }),
				ListAdapter<AxisY>.FromObject(() => XRObject.AxisY, _ => { throw new NotSupportedException(); }));
			// The primary X and Y axes are passed ahead of the base elements (the panes).
			elements = ListAdapter<ChartElement>.FromTwoLists(axes, elements);
			// The secondary X axes come from the diagram's collections and are passed before the
			// secondary Y axes.
			var secondaryAxes = ListAdapter<Axis>.FromTwoLists(
				ListAdapter<SecondaryAxisX>.FromObjectList(XRObject.SecondaryAxesX),
				ListAdapter<SecondaryAxisY>.FromObjectList(XRObject.SecondaryAxesY));
			// The secondary axes are passed first, ahead of the primary axes and the panes.
			return ListAdapter<ChartElement>.FromTwoLists(secondaryAxes, elements);
		}
	}
}
