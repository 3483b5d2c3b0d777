/*
 * Saves and reapplies which report controls use a given style. CollectRestoreStyleInfos records,
 * for each control that references the style as its Style, EvenStyle or OddStyle, a diagram item
 * finder and a flag set. ApplyRestoreStyleInfos later resolves each finder back to its control and
 * assigns the style to the recorded slots. Controls are kept as finders and looked up again
 * through the diagram when the style is restored.
 */
using System;
using System.Collections.Generic;
using DevExpress.Diagram.Core.Native;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;
using DevExpress.XtraReports.UI;

namespace DevExpress.Xpf.Reports.UserDesigner.Native {
    static class XRControlStyleRestoreHelper {
        internal static void ApplyRestoreStyleInfos(IEnumerable<RestoreInfo> infos, XRControlStyle style) {
            foreach(RestoreInfo info in infos) {
                XRControl control = info.ControlFinder.FindItem().GetXRObject<XRControl>();
                // Each flag is tested on its own, so one control can get the style in several
                // slots; for example, Style | OddStyle (value 5) sets two slots.
                if(info.Kind.HasFlag(StyleKind.Style))
                    control.Styles.Style = style;
                if(info.Kind.HasFlag(StyleKind.EvenStyle))
                    control.Styles.EvenStyle = style;
                if(info.Kind.HasFlag(StyleKind.OddStyle))
                    control.Styles.OddStyle = style;
            }
        }

        internal static IEnumerable<RestoreInfo> CollectRestoreStyleInfos(XtraReportDiagramItem reportDiagramItem, XRControlStyle style) {
            List<RestoreInfo> result = new List<RestoreInfo>();
            // A style that is not attached to the report gives an empty list without scanning any
            // controls.
            if(reportDiagramItem.XRObject.IsAttachedStyle(style)) {
                foreach(XRControl control in reportDiagramItem.XRObject.AllControls<XRControl>()) {
                    StyleKind kind = StyleKind.None;
                    if(control.Styles.Style == style)
                        kind |= StyleKind.Style;
                    if(control.Styles.EvenStyle == style)
                        kind |= StyleKind.EvenStyle;
                    if(control.Styles.OddStyle == style)
                        kind |= StyleKind.OddStyle;
                    // Controls that do not reference the style in any slot are not recorded.
                    if(kind != StyleKind.None) {
                        // The finder comes from the control's diagram model, which is obtained
                        // through the report item's factory.
                        DiagramItemFinder controlFinder = reportDiagramItem.Factory.GetModel(control).GetFinder();
                        result.Add(new RestoreInfo(controlFinder, kind));
                    }
                }
            }
            return result;
        }

        internal class RestoreInfo {
            readonly DiagramItemFinder controlFinder;
            readonly StyleKind kind;

            public RestoreInfo(DiagramItemFinder controlFinder, StyleKind kind) {
                this.controlFinder = controlFinder;
                this.kind = kind;
            }

            public DiagramItemFinder ControlFinder { get { return controlFinder; } }
            public StyleKind Kind { get { return kind; } }
        }

        /// <summary>
        /// The values are powers of two so they can be combined with | and tested with HasFlag.
        /// </summary>
        [Flags]
        internal enum StyleKind {
            None = 0,
            Style = 1,
            EvenStyle = 2,
            OddStyle = 4,
        }
    }
}
