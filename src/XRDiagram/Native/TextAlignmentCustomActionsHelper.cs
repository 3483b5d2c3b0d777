/*
 * Applies a text-alignment property change to an XR control item and returns a state holding what
 * it replaced, so the step can be reversed. Before writing, it reads the old property value,
 * StylePriority.UseTextAlignment, TextAlignment and whether TextAlignment should serialize. It
 * then sets the property, and either sets the alignment through the report-level or control-level
 * descriptor or resets it. Finally it writes the flag from the state.
 */
using System.ComponentModel;
using DevExpress.Diagram.Core;
using DevExpress.Xpf.Reports.UserDesigner.Native;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram.Native;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;

namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram.Native {
	static class TextAlignmentCustomActionsHelper {
		internal static SetTextAlignmentState GetTextAlignmentState(SetTextAlignmentState state) {
			IDiagramItem item = state.Finder.FindItem();
			XRControl xrControl = (XRControl)((IXRDiagramItem)item).XRObject;
			bool shouldSerializeTextAlignment = xrControl.ShouldSerializeTextAlignment();
			object value = state.Property.GetValue(item);
			bool useStyleSettings = xrControl.StylePriority.UseTextAlignment;
			TextAlignment textAlignment = xrControl.TextAlignment;
			state.Property.SetValue(item, state.Value);
			if(state.ShouldSetTextAlignment) {
				PropertyDescriptor property = item is XtraReportDiagramItem ? XRDiagramItemProperties.ReportTextAlignmentProperty : XRDiagramItemProperties.TextAlignmentProperty;
				property.SetValue(item, state.XRTextAlignment);
			} else {
				xrControl.ResetTextAlignment();
			}
			xrControl.StylePriority.UseTextAlignment = state.UseStyleSettings;
			return new SetTextAlignmentState(value, useStyleSettings, state.Finder, state.Property, textAlignment, shouldSerializeTextAlignment);
		}
	}
}
