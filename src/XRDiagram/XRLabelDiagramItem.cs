/*
 * Shows an XRLabel as a multiline text diagram item whose displayed lines are bound two-way to the
 * label's Lines property through a lazily built property model.
 */
using System;
using System.Linq.Expressions;
using System.Windows.Data;
using System.Windows.Media;
using DevExpress.Mvvm.UI.Native;
using DevExpress.XtraReports.UI;
using DevExpress.Xpf.Reports.UserDesigner.Native;
using DevExpress.Diagram.Core;
using DevExpress.Diagram.Core.UI;
using DevExpress.Xpf.Diagram;

namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram {
    [DiagramItem(typeof(XRLabel), ToolboxId = ToolboxIds.CONTROLS)]
    public class XRLabelDiagramItem : SimpleXRControlDiagramItem {
        /// <summary>
        /// This stays null until InitializeCore runs, so reading Lines earlier throws.
        /// </summary>
        Lazy<XRPropertyModel<string[]>> linesPropertyModel;

        static XRLabelDiagramItem() {
            DependencyPropertyRegistrator<XRLabelDiagramItem>.New()
                .OverrideDefaultStyleKey();
        }
        public XRLabelDiagramItem() : base(true) { }
        public new XRLabel XRObject { get { return (XRLabel)base.XRObject; } }
        public override ImageSource Icon { get { return ReportDesignerImageLoader.GetImageSource("ReportExplorer16x16/XRLabel"); } }
        protected override void InitializeCore() {
            base.InitializeCore();
            TextItemAspect.SetIsMultiline(this, true);
            // The model reads the label's Lines and routes writes through Tracker.Set instead of
            // assigning the property directly.
            linesPropertyModel = new Lazy<XRPropertyModel<string[]>>(() => XRPropertyModel.Create(XRObject, () => this, () => XRObject.Lines, () => XRObject.Lines,
                lines => Tracker.Set(XRObject, x => x.Lines, lines)));
            // Passing Lines as an argument reads the property, so the lazy model is created here
            // during initialization.
            this.BindDiagramItem<string[]>(TextItemAspect.LinesProperty, () => Lines.Value, Lines, BindingMode.TwoWay);
        }

        public XRPropertyModel<string[]> Lines { get { return linesPropertyModel.Value; } }
    }
}
