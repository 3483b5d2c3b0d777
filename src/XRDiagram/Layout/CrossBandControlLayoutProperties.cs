/*
 * Holds the layout of a cross-band diagram item as WPF dependency properties, keeping display-unit
 * values (StartPoint, EndPoint, Width) next to float values (StartPointF, EndPointF, WidthF) for
 * the same geometry. Changing a display value or a band reference asks the item to redo its
 * layout. The start and end float points are tied so they always share one X coordinate. On a DPI
 * change the display properties are re-bound to the float ones, and the float values are reloaded
 * from the report control behind the item.
 */
using System.Windows;
using DevExpress.Diagram.Core;
using DevExpress.Diagram.Core.Native;
using DevExpress.Mvvm.Native;
using DevExpress.Mvvm.UI.Native;
using DevExpress.Utils;
using DevExpress.Xpf.Reports.UserDesigner.Native;
using DevExpress.XtraReports.UI;

namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram.Layout {
    public sealed class CrossBandControlLayoutProperties : LayoutProperties<XRCrossBandControlDiagramItem> {
        public static readonly DependencyProperty StartPointProperty;
        public static readonly DependencyProperty StartPointFProperty;
        public static readonly DependencyProperty EndPointProperty;
        public static readonly DependencyProperty EndPointFProperty;
        public static readonly DependencyProperty WidthProperty;
        public static readonly DependencyProperty WidthFProperty;
        public static readonly DependencyProperty StartBandProperty;
        public static readonly DependencyProperty EndBandProperty;
        /// <summary>
        /// Each display-unit property and each band property calls Item.NotifyLayoutChanged when it
        /// changes. Each float point calls its own handler instead, and WidthF has no callback, so
        /// a change to WidthF alone never asks for a new layout.
        /// </summary>
        static CrossBandControlLayoutProperties() {
            var registrator = DependencyPropertyRegistrator<CrossBandControlLayoutProperties>.New();
            registrator.Register(d => d.StartPoint, out StartPointProperty, new Point(), d => d.Item.NotifyLayoutChanged(), null)
                .Register(d => d.StartPointF, out StartPointFProperty, new PointFloat(), d => d.OnStartPointChanged(), null)
                .Register(d => d.EndPoint, out EndPointProperty, new Point(), d => d.Item.NotifyLayoutChanged(), null)
                .Register(d => d.EndPointF, out EndPointFProperty, new PointFloat(), d => d.OnEndPointChanged(), null)
                .Register(d => d.Width, out WidthProperty, 0.0, d => d.Item.NotifyLayoutChanged(), null)
                .Register(d => d.WidthF, out WidthFProperty, 0.0f, null)
                .Register(d => d.StartBand, out StartBandProperty, (Band) null, d => d.Item.NotifyLayoutChanged(), null)
                .Register(d => d.EndBand, out EndBandProperty, (Band) null, d => d.Item.NotifyLayoutChanged(), null);
        }

        /// <summary>
        /// Copies the end point's X into the start point and keeps the start point's own Y. Setting
        /// StartPointF then runs OnStartPointChanged, which writes back an EndPointF equal to the
        /// current one. A dependency property ignores a set to an unchanged value, so the pair
        /// settles after one round trip instead of recursing.
        /// </summary>
        void OnEndPointChanged() {
            StartPointF = new PointFloat(EndPointF.X, StartPointF.Y);
        }

        void OnStartPointChanged() {
            EndPointF = new PointFloat(StartPointF.X, EndPointF.Y);
        }

        public CrossBandControlLayoutProperties(XRCrossBandControlDiagramItem item)
            : base(item) {
        }

        /// <summary>
        /// The display properties are bound before the float values are reloaded. Reloading sets
        /// StartPointF first, which moves EndPointF's X to the start X. Setting EndPointF next
        /// moves StartPointF's X to the end X. For example, a start of (10,5) and an end of (30,80)
        /// finish as (30,5) and (30,80), so the end point's X wins.
        /// </summary>
        protected override void UpdateDpi(float oldDpi, float newDpi) {
            DpiBinder.BindPoint(this, StartPointProperty, StartPointFProperty, newDpi);
            DpiBinder.BindPoint(this, EndPointProperty, EndPointFProperty, newDpi);
            DpiBinder.BindFloat(this, WidthProperty, WidthFProperty, newDpi);
            Item.XRObject.Do(x => {
                StartPointF = x.StartPointFloat;
                EndPointF = x.EndPointFloat;
                WidthF = x.WidthF;
            });
        }

        public Point StartPoint {
            get { return (Point)GetValue(StartPointProperty); }
            set { SetValue(StartPointProperty, value); }
        }

        public PointFloat StartPointF {
            get { return (PointFloat)GetValue(StartPointFProperty); }
            set { SetValue(StartPointFProperty, value); }
        }

        public Point EndPoint {
            get { return (Point)GetValue(EndPointProperty); }
            set { SetValue(EndPointProperty, value); }
        }

        public PointFloat EndPointF {
            get { return (PointFloat)GetValue(EndPointFProperty); }
            set { SetValue(EndPointFProperty, value); }
        }

        public double Width {
            get { return (double)GetValue(WidthProperty); }
            set { SetValue(WidthProperty, value); }
        }

        public float WidthF {
            get { return (float)GetValue(WidthFProperty); }
            set { SetValue(WidthFProperty, value); }
        }

        public Band StartBand {
            get { return (Band)GetValue(StartBandProperty); }
            set { SetValue(StartBandProperty, value); }
        }

        public Band EndBand {
            get { return (Band)GetValue(EndBandProperty); }
            set { SetValue(EndBandProperty, value); }
        }
    }
}
