/*
 * Creates chart custom legend items for the collection editor, naming each with the localized
 * default name plus the lowest free numeric suffix.
 */
using System.Linq;
using DevExpress.Diagram.Core.Native;

namespace DevExpress.Xpf.Reports.UserDesigner.Editors {
    public class CustomLegendItemCollectionUITypeEditor : SingleSelectionCollectionEditor {
        public override object CreateItem() {
            return new DevExpress.XtraCharts.CustomLegendItem(GetDisplayPropertyName(DevExpress.XtraCharts.Localization.ChartLocalizer.GetString(DevExpress.XtraCharts.Localization.ChartStringId.EditorCustomLegendItemDefaultName)));
        }
        string GetDisplayPropertyName(string baseName) {
            int i = 0;
            // Suffixes start at 1 and rise until no existing item has that name: with base1 and
            // base2 taken the result is base3; with only base2 taken it is base1.
            string name = baseName + ++i;
            while(controller.GetCollectionEditorItems().Cast<DevExpress.Diagram.Core.SelectionModel<DevExpress.XtraCharts.CustomLegendItem>>().Any(x => x.GetPropertyValueEx(y => y.Name)==name)) {
                name = baseName + ++i;
            }
            return name;
        }
    }
}
