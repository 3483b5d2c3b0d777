/*
 * Edits the levels of a table of contents in the report designer. New levels come from the owning
 * table-of-contents item's factory, are parented to its report object, and are inserted ahead of
 * the last entry. The editor list hides the title level and the default level, so only the levels
 * in between can be picked or removed there.
 */
using System;
using System.Linq;
using DevExpress.Diagram.Core;
using DevExpress.Diagram.Core.Native;
using DevExpress.Internal;
using DevExpress.Mvvm.UI.Native;
using DevExpress.Xpf.Diagram;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;
using DevExpress.XtraReports.UI;

namespace DevExpress.Xpf.Reports.UserDesigner.Editors {
    public class XRTableOfContentsLevelCollectionEditor : DiagramItemCollectionUITypeEditor<XRTableOfContentsLevelDiagramItem> {
        private XRTableOfContentsDiagramItem tocItem;
        /// <summary>
        /// Found once from the collection owner and then cached for the life of the editor.
        /// </summary>
        private XRTableOfContentsDiagramItem TOCItem {
            get { return tocItem ?? (tocItem = GetOwnerByType<XRTableOfContentsDiagramItem>(controller.GetCollectionOwner())); }
        }
        static XRTableOfContentsLevelCollectionEditor() {
            DependencyPropertyRegistrator<XRTableOfContentsLevelCollectionEditor>.New()
                .OverrideDefaultStyleKey();
        }
        public override object CreateItem() {
            Func<XRTableOfContentsLevelBase, XRTableOfContentsLevelDiagramItemBase> factory = TOCItem.ItemFactory;
            return factory(new XRTableOfContentsLevel { Parent = TOCItem.XRObject });
        }
        protected override void AddItem(object item) {
            var editableCollection = (EditCollectionHelper.StandaloneCollectionModel<IDiagramItem, System.Collections.Generic.IList<DiagramItem>, DiagramItem>)(object)EditableCollectionModel;
            // Inserting at Count - 1 keeps the current last item at the end: with three items, the
            // new level goes to index 2.
            editableCollection.Insert(tocItem.Items.Count - 1, (XRTableOfContentsLevelDiagramItem)CreateItem());
            SetSelected(controller.GetCollectionEditorItems().Last());
        }
        public override Predicate<IMultiModel> IsEditorItem {
            get {
                return (item) => {
                    var levelItem = SelectionModelHelper<IDiagramItem, DiagramItem>.GetUnderlyingItem(item) as XRTableOfContentsLevelDiagramItem;
                    // Levels are compared by reference, so only the exact LevelTitle and
                    // LevelDefault instances are hidden. Items that are not level diagram items
                    // also yield false.
                    Func<XRTableOfContentsLevelDiagramItemBase, bool> isDefaultLevel = l => (object)TOCItem.XRObject.LevelTitle == (object)l.XRObject || (object)TOCItem.XRObject.LevelDefault == (object)l.XRObject;
                    return levelItem.Return(x => !isDefaultLevel(x), () => false);
                };
            }
        }
    }
}
