/*
 * Edits a band's sub-band collection, where CreateItem wraps a new SubBand through the report
 * diagram's item factory.
 */
using System;
using DevExpress.Mvvm.UI.Native;
using DevExpress.XtraReports.UI;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;
using DevExpress.Diagram.Core;
using DevExpress.Diagram.Core.Native;
using DevExpress.Xpf.Diagram;
using DevExpress.Xpf.Diagram.Native;

namespace DevExpress.Xpf.Reports.UserDesigner.Editors {
	public class SubBandCollectionUITypeEditor : DiagramItemCollectionUITypeEditor<SubBandDiagramItem> {
		static SubBandCollectionUITypeEditor() {
			DependencyPropertyRegistrator<SubBandCollectionUITypeEditor>.New().OverrideDefaultStyleKey();
		}
		public override object CreateItem() {
			return ReportModel.Diagram.ItemFactory(new SubBand());
		}
		/// <summary>
		/// An item counts unless its underlying item is a BandControlsContainerDiagramItem. An
		/// underlying item that is not a SubBandDiagramItem becomes null here and therefore counts.
		/// </summary>
		public override Predicate<IMultiModel> IsEditorItem { get { return item => !((SelectionModelHelper<IDiagramItem, DiagramItem>.GetUnderlyingItem(item) as SubBandDiagramItem) is BandControlsContainerDiagramItem); } }
	}
}
