/*
 * Controls what a chart's Diagram looks like to the designer. It can report the diagram as absent
 * while frozen, or hand out an empty diagram instead.
 */
using System;
using System.Drawing;
using DevExpress.XtraCharts;
using DevExpress.XtraCharts.Native;
using DevExpress.XtraReports.UI;

namespace DevExpress.Xpf.Reports.UserDesigner.Native {
	using Diagram = DevExpress.XtraCharts.Diagram;
	class ChartDiagramFreezer {
		/// <summary>
		/// Every override throws, so this diagram can be passed around but not drawn, cloned or
		/// searched.
		/// </summary>
		class FakeDiagram : Diagram {
			protected override bool Contains(object obj) {
				throw new NotSupportedException();
			}

			protected override INativeGraphics CreateNativeGraphics(Graphics gr, IntPtr hDC, Rectangle bounds, Rectangle windowsBounds) {
				throw new NotSupportedException();
			}

			protected override ChartElement CreateObjectForClone() {
				throw new NotSupportedException();
			}
		}

		readonly XRChart chart;
		bool isFreezed;

		public ChartDiagramFreezer(XRChart chart) {
			this.chart = chart;
		}

		public bool UseFakeDiagram { get; set; }
		public Diagram Diagram {
			// In fake mode each read creates a new instance; otherwise the getter returns null
			// while frozen.
			get {
				if(!UseFakeDiagram)
					return isFreezed ? null : chart.Diagram;
				else
					return new FakeDiagram();
			}
			// Setting null freezes, and throws if already frozen. A non-null value is applied only
			// when frozen, and it unfreezes first; when not frozen, the assignment is ignored.
			set {
				if(UseFakeDiagram)
					return;
				if(value == null)
					Freeze();
				else if(isFreezed) {
					Unfreeze();
					chart.BeginInit();
					chart.Diagram = value;
					chart.EndInit();
				}
			}
		}


		/// <summary>
		/// Freeze and Unfreeze each throw on a repeat, so the calls must alternate.
		/// </summary>
		public void Freeze() {
			if(isFreezed)
				throw new InvalidOperationException("Freeze");
			isFreezed = true;
		}

		public void Unfreeze() {
			if(!isFreezed)
				throw new InvalidOperationException("Unfreeze");
			isFreezed = false;
		}
	}
}
