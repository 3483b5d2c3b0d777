/*
 * Design-surface item for one contents level, whose controller can store the level as a detached
 * copy and rebuild a model from it later.
 */
using DevExpress.Diagram.Core;
using DevExpress.Diagram.Core.Native;
using DevExpress.XtraReports.UI;

namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram {
	public class XRTableOfContentsLevelDiagramItem: XRTableOfContentsLevelDiagramItemBase {
		public XRTableOfContentsLevel XRObject { get { return (XRTableOfContentsLevel)base.XRObject; } }
		protected override XRDiagramItemControllerBase CreateXRItemController() {
			return new XRTableOfContentsLevelDiagramItemController(this);
		}
		protected class XRTableOfContentsLevelDiagramItemController: XRTableOfContentsLevelBaseDiagramItemController {
			protected XRTableOfContentsLevelDiagramItem Item { get { return (XRTableOfContentsLevelDiagramItem)base.Item; } }
			public XRTableOfContentsLevelDiagramItemController(XRTableOfContentsLevelDiagramItem item) : base(item) { }
			/// <summary>
			/// Copies the appearance, height, leader symbol, indent and padding into a new level
			/// not attached to any report. The returned function finds the table of contents only
			/// when it is called, through the finder captured now, and asks that item's factory for
			/// a model built from the copy.
			/// </summary>
			internal override System.Func<IDiagramItem> StoreAsSerializable() {
				var tocFinder = Item.TableOfContents.GetFinder();
				var storedObject = new XRTableOfContentsLevel() {
					BackColor = Item.XRObject.BackColor,
					Font = Item.XRObject.Font,
					ForeColor = Item.XRObject.ForeColor,
					Height = Item.XRObject.Height,
					LeaderSymbol = Item.XRObject.LeaderSymbol,
					Indent = Item.XRObject.Indent,
					Padding = Item.XRObject.Padding
				};
				return () => ((XRTableOfContentsDiagramItem)tocFinder.FindItem()).Factory.GetModel(storedObject);
			}
		}
	}
}
