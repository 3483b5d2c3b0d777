/*
 * Places a table of contents control into a report on the diagram. DefaultAction first looks for a
 * report header or footer band that accepts the control and drops a new item below its content. If
 * none accepts it, a missing header or footer band is created with the control already inside; if
 * both bands exist, an error message is shown instead. GetDefaultSize gives the page's width minus
 * right padding and the height of the title and default levels. The diagram passed in must be an
 * XRDiagramControl, since several helpers cast to it.
 */
using System;
using System.Linq;
using DevExpress.Diagram.Core;
using DevExpress.Xpf.Reports.UserDesigner.Native;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;
using DevExpress.Diagram.Core.LayoutBase;
using System.Windows;
using System.ComponentModel.Design;
using DevExpress.Mvvm;
using DevExpress.Diagram.Core.Native;
using DevExpress.Xpf.Reports.UserDesigner.Helpers;
using DevExpress.Utils;
using DevExpress.XtraReports.Localization;
using DevExpress.Diagram.Core.InteractiveLayout;
using DevExpress.Diagram.Core.LayoutBase.Native;

namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram {
	public class XRTableOfContentsTool : XRControlTool<XRTableOfContents> {
		public XRTableOfContentsTool(XRDiagramControl diagram, Func<XRDiagramControl, Size> getSizeFunc) : base(diagram, getSizeFunc) { }
		public override void DefaultAction(IDiagramControl diagram) {
			// The bitwise test keeps bands whose kind shares a flag with ReportHeader or
			// ReportFooter; CanAddControl is probed with a fresh instance, and the first band that
			// accepts it is used.
			BandDiagramItem band = diagram.RootItem().NestedItems.OfType<BandDiagramItem>().Where(x => ((int)x.BandKind & (int)(BandKind.ReportHeader | BandKind.ReportFooter)) > 0).Where(x => x.XRObject.CanAddControl(typeof(XRTableOfContents), new XRTableOfContents())).FirstOrDefault();
			if(band == null) {
				// No header or footer band accepts the control here, so a new band of a missing
				// kind is needed; null means both kinds already exist.
				BandKind? bandKind = GetInsertBandKind(diagram);
				if(!bandKind.HasValue) {
					ShowError(diagram, ReportStringId.UD_TOC_ActionFailed.GetString());
					return;
				}
				InsertWithBand(diagram, bandKind.Value);
				return;
			}
			XRTableOfContentsDiagramItem insertItem = (XRTableOfContentsDiagramItem)CreateItem(diagram, ItemUsage.New);
			BandDiagramItem insertTarget = band;
			diagram.Controller.DoCoercedInsertTargetAction(insertTarget, insertItem.Yield(), owner => {
				// The new item starts at the left edge, at the band's minimum bottom resize
				// height, so it sits under existing content; it has the default size and is
				// snapped with the owner's snap info before being drawn.
				var insertArea = new Rect(new Point(0, insertTarget.Controller.Layout.GetMinResizingSize(Sides.Bottom, new DesiredDiagram(diagram)).Value.Height), GetDefaultSize(diagram));
				var snapInfo = diagram.GetSnapInfo(target: owner);
				var snappedResult = snapInfo.SnapRectLocation(insertArea);
				diagram.DrawItem(insertItem, owner, snappedResult.Result);
			});
		}
		void InsertWithBand(IDiagramControl diagram, BandKind bandKind) {
			var toc = new XRTableOfContents();
			var band = XtraReportBase.CreateBand(bandKind);
			band.Controls.Add(toc);
			BandDiagramItem bandItem = (BandDiagramItem)GetXRDiagram(diagram).ItemFactory(band);
			// The band is inserted at the index that keeps the report's band order.
			int insertIndex = BandsOrderingHelper.GetOrderedBandIndex(GetXRDiagram(diagram).RootItem.XRObject, bandItem.XRObject);
			// The insertion runs in a transaction that restores selection afterward, selecting the
			// table of contents model rather than the new band.
			SelectionActions.ExecuteWithSelectionRestore(GetXRDiagram(diagram), transaction => {
				AddRemoveDiagramItemActions.AddItem(transaction, bandItem, GetXRDiagram(diagram).RootItem, insertIndex);
			}, RestoreSelectionInfo.RestoreSpecificItems(GetXRDiagram(diagram).RootItem.Factory.GetModel(toc).YieldToArray()));
		}
		void ShowError(IDiagramControl diagram, string message) {
			IReportDesignerUI designer = ReportDesigner.GetDesigner(GetXRDiagram(diagram));
			designer.DoWithMessageBoxService(dialog => {
				dialog.ShowMessage(message, ReportStringId.UD_ErrorCaption.GetString(), MessageButton.OK, MessageIcon.Error);
			});
		}
		XRDiagramControl GetXRDiagram(IDiagramControl diagram) {
			return (XRDiagramControl)diagram;
		}
		BandKind? GetInsertBandKind(IDiagramControl diagram) {
			// The header is checked before the footer, so a missing header is chosen first; null
			// means both already exist.
			var headerBands = diagram.Items().OfType<BandDiagramItem>().Where(x => x.BandKind == BandKind.ReportHeader || x.BandKind == BandKind.ReportFooter);
			if(!headerBands.Any(x => x.BandKind == BandKind.ReportHeader)) return BandKind.ReportHeader;
			if(!headerBands.Any(x => x.BandKind == BandKind.ReportFooter)) return BandKind.ReportFooter;
			return null;
		}
		public static Size GetDefaultSize(IDiagramControl control) {
			XRDiagramControl diagram = (XRDiagramControl)control;
			var toc = new XRTableOfContents();
			// The heights of the title and default levels are added and converted with the root
			// item's DPI.
			var height = (toc.LevelTitle.Height + toc.LevelDefault.Height).ToDouble(XRDiagramItemBase.GetDpi(diagram.RootItem));
			return new Size(diagram.PageSize.Width - diagram.RightPadding, height);
		}
	}
}
