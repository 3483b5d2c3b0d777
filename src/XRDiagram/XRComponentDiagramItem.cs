/*
 * Base for diagram items that stand for non-visual report components. These items stay fixed in
 * place: they can be deleted but not copied, moved or resized, and selecting them draws no
 * selection adorner. Their controller is the plain base controller.
 */
namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram {
	using System;
	using System.Windows;
	using DevExpress.Diagram.Core.Native.Types;
	using DevExpress.Diagram.Core;
	using DevExpress.Diagram.Core.GeometryAdorners;
	using DevExpress.Diagram.Core.Layout.Native;
	using System.Windows.Data.Native;
	using DevExpress.Mvvm.Native;
	using AppClipboard;
	using ClipboardFormatBinding;
	using DevExpress.Diagram.Core.Native.Geometry;
	using DevExpress.Diagram.Core.Native;
	using DevExpress.Mvvm;
	using DevExpress.Mvvm.UI.Native;
	using DevExpress.Xpf.Reports.UserDesigner.Native;
	using DevExpress.Xpf.Diagram;
	using DevExpress.Xpf.Reports.UserDesigner.Native.Clipboard;
	using DevExpress.Mvvm.NativeInterfaces;
	using DevExpress.Xpf.Reports.UserDesigner.XRDiagram.Native;
	using DevExpress.XtraReports.UI;

	public abstract class XRComponentDiagramItem : XRComponentDiagramItemBase {
		/// <summary>
		/// Metadata is overridden once per type, before any instance exists. Subclasses such as
		/// ParameterDiagramItem then override the default style key themselves.
		/// </summary>
		static XRComponentDiagramItem() {
			DependencyPropertyRegistrator<XRComponentDiagramItem>.New()
				.OverrideMetadata(FrameworkElement.DefaultStyleKeyProperty, (Action<XRComponentDiagramItem>)null)
				.OverrideMetadata(DiagramItem.CanCopyProperty, false)
				.OverrideMetadata(DiagramItem.CanMoveProperty, false)
				.OverrideMetadata(DiagramItem.CanResizeProperty, false)
				.OverrideMetadata(DiagramItem.CanDeleteProperty, true);
		}
		public XRComponentDiagramItem() {
			// An empty selection layer means selecting the item shows no move or resize handles,
			// which matches the disabled CanMove and CanResize flags.
			SelectionLayer = new EmptySelectionLayer();
		}
		/// <summary>
		/// The plain base controller is used, with none of the band-specific layout logic that
		/// SubBandDiagramItem adds.
		/// </summary>
		protected override XRDiagramItemControllerBase CreateXRItemController() {
			return new XRDiagramItemControllerBase(this);
		}
	}
}
