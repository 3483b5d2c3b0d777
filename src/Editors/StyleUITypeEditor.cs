/*
 * Answers the style editor's dialog request without showing any dialog. It creates a new report
 * control style, registers it with the report diagram item and hands it back as the edited value.
 */
using System.Windows;
using DevExpress.Printing.DocumentEditor;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;
using DevExpress.XtraReports.UI;

namespace DevExpress.Xpf.Reports.UserDesigner.Editors {
    public class StyleUITypeEditor : ICustomDialogService {
        public bool ShowDialog(string title, object viewModel) {
            var typeEditorValue = (UITypeEditorValue)viewModel;
            var item = (XtraReportDiagramItem)typeEditorValue.Content;
            var style = new XRControlStyle();
            // The style is marked new and its model is added to the item's components before it
            // becomes the editor's value, and returning true reports the edit as accepted.
            item.Factory.MarkAsNew(style);
            item.Components.Add(item.Factory.GetModel(style));
            typeEditorValue.Value = style;
            return true;
        }
    }
}
