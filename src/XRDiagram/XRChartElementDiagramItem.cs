namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram {
	using System;
	using System.Windows;
	using System.Windows.Controls;
	using DevExpress.Diagram.Core;
	using DevExpress.Xpf.Diagram;
	using DevExpress.XtraCharts;
	using DevExpress.Diagram.Core.Layout;
	using DevExpress.Xpf.Reports.UserDesigner.XRDiagram.Layout;
	using DevExpress.Diagram.Core.Native;
	using DevExpress.Mvvm.UI.Native;
	using DevExpress.Utils;
	using DevExpress.XtraCharts.Native;
	using DevExpress.Xpf.Reports.UserDesigner.Native;
	using DevExpress.XtraPrinting.Export;

	public abstract class XRChartElementDiagramItem : XRObjectDiagramItem {
		public XRChartDiagramItem Chart { get { return (XRChartDiagramItem)ModelOwner; } }
		protected override void InitializeCore() {
			base.InitializeCore();
			XRDiagramItemBase.SetOnIsSelectedChangedAction(this, () => {
				Chart.UpdateSelection();
			});
		}

		static XRChartElementDiagramItem() {
			DependencyPropertyRegistrator<XRChartElementDiagramItem>
				.New()
				.OverrideMetadata(FrameworkElement.DefaultStyleKeyProperty, null)
				.OverrideMetadata(DiagramItem.CanCopyProperty, false)
				.OverrideMetadata(DiagramItem.CanMoveProperty, false)
				.OverrideMetadata(DiagramItem.CanResizeProperty, false)
				.OverrideMetadata(DiagramItem.CanDeleteProperty, false);
		}
		public XRChartElementDiagramItem() {
			SelectionLayer = new EmptySelectionLayer();
		}
		public new ChartElement XRObject { get { return (ChartElement)base.XRObject; } }
		protected override XRDiagramItemControllerBase CreateXRItemController() {
			return new XRChartElementDiagramItemController(this);
		}
		protected class XRChartElementDiagramItemController : XRDiagramItemControllerBase {
			public XRChartElementDiagramItemController(XRChartElementDiagramItem item)
				: base(item) {
			}
			public new XRChartElementDiagramItem Item { get { return (XRChartElementDiagramItem)base.Item; } }
			internal override Func<IDiagramItem> StoreAsSerializable() {
				var chartFinder = Item.Chart.GetFinder();
				var storedObject = (ChartElement)Item.XRObject.Clone();
				return () => ((XRChartDiagramItem)chartFinder.FindItem()).Factory.GetModel(storedObject);
			}
		}
	}
}

/*
 * Declares a design-surface item type for each chart element, such as series views, radar axes,
 * constant lines, strips, scale breaks, labels, indicators, legends and titles. Each type is a
 * thin subclass of XRChartElementDiagramContainer, SimpleXRChartElementDiagramItem or
 * XRChartElementDiagramItem, and all behaviour comes from that base. Some types narrow XRObject to
 * the chart class they wrap, so callers get typed access without casting.
 */
namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram {
	using System.Runtime.CompilerServices;
	using System.Windows;
	using DevExpress.Diagram.Core;
	using DevExpress.Mvvm.UI.Native;
	using DevExpress.Xpf.Diagram;
	using DevExpress.XtraCharts;
    public class SeriesViewBaseDiagramItem : XRChartElementDiagramContainer {
        public SeriesViewBaseDiagramItem()
            : base() { }
    }

    public class ChartConstantLineDiagramItem : SimpleXRChartElementDiagramItem {
        public ChartConstantLineDiagramItem()
            : base() {
        }
    }
    public class ChartScaleBreakDiagramItem : SimpleXRChartElementDiagramItem {
        public ChartScaleBreakDiagramItem()
            : base() {
        }
    }
    public class ChartStripDiagramItem : SimpleXRChartElementDiagramItem {
        public ChartStripDiagramItem()
            : base() {
        }
    }
    public class ChartCustomAxisLabelDiagramItem : SimpleXRChartElementDiagramItem {
        public ChartCustomAxisLabelDiagramItem()
            : base() {
        }
    }
    public class IndicatorDiagramItem : SimpleXRChartElementDiagramItem {
        /// <summary>
        /// Casts the base object each time. If this item wraps anything other than an Indicator,
        /// reading it throws InvalidCastException.
        /// </summary>
        public new Indicator XRObject { get { return (Indicator)base.XRObject; } }
        public IndicatorDiagramItem()
            : base() {
        }
        /// <summary>
        /// A data member of the indicator (error bars' positive and negative ones) is a field of its series' data.
        /// </summary>
        protected override System.Collections.Generic.IEnumerable<System.ComponentModel.PropertyDescriptor> GetEditableProperties() {
            return System.Linq.Enumerable.Select(base.GetEditableProperties(), x => x.Name.EndsWith("DataMember") ? new ConvertablePropertyDescriptor(x, new UserDesigner.Native.PropertyConverters.IndicatorFieldNamePropertyConverter()) : x);
        }
    }
    public class RadarAxisXDiagramItem : XRChartElementDiagramContainer {
        /// <summary>
        /// Typed access to the wrapped radar X axis. The cast throws if the object is not a
        /// RadarAxisX.
        /// </summary>
        public new RadarAxisX XRObject { get { return (RadarAxisX)base.XRObject; } }
        public RadarAxisXDiagramItem()
            : base() { }
    }
    public class RadarAxisYDiagramItem : XRChartElementDiagramContainer {
        /// <summary>
        /// Typed access to the wrapped radar Y axis. The cast throws if the object is not a
        /// RadarAxisY.
        /// </summary>
        public new RadarAxisY XRObject { get { return (RadarAxisY)base.XRObject; } }
        public RadarAxisYDiagramItem()
            : base() { }
    }
    public class ChartSeriesLabelBaseDiagramItem : SimpleXRChartElementDiagramItem {
        public ChartSeriesLabelBaseDiagramItem()
            : base() {
        }
    }
    public class ChartDiagramDiagramItem : XRChartElementDiagramItem {
        public ChartDiagramDiagramItem()
            : base() {
        }
    }
    public class ChartLegendDiagramItem : SimpleXRChartElementDiagramItem {
        public ChartLegendDiagramItem()
            : base() {
        }
    }
    public class ChartChartTitleDiagramItem : SimpleXRChartElementDiagramItem {
        public ChartChartTitleDiagramItem()
            : base() {
        }
    }
}
