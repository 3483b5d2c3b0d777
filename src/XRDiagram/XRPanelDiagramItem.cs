/*
 * Represents a report panel on the design surface as a container of other diagram items. A
 * read-only PanelText property holds a localized empty-panel message while the panel has no child
 * items and null once it has any. The text is recomputed on every Items change. Initialization
 * binds the layout properties to the panel's report object. The nested controller adds the panel's
 * adorner and routes layout through the shared report-element helper. Table-of-contents items are
 * refused as children.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using DevExpress.Diagram.Core.Native;
using DevExpress.Diagram.Core.InteractiveLayout;
using DevExpress.Xpf.Reports.UserDesigner.Native;
using System.Linq.Expressions;
using DevExpress.Internal;
using DevExpress.XtraReports.Native;
using DevExpress.XtraReports.UI;
using DevExpress.Utils;
using DevExpress.XtraReports.Serialization;
using System.Windows;
using DevExpress.Xpf.Diagram;
using DevExpress.Mvvm.UI.Native;
using DevExpress.Diagram.Core;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram.Native;
using System.Runtime.CompilerServices;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram.Layout;
namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram {
	public class XRPanelDiagramItem : XRControlDiagramContainer, IReportElementDiagramItem {
		static readonly DependencyPropertyKey PanelTextPropertyKey;
		public static readonly DependencyProperty PanelTextProperty;
		static XRPanelDiagramItem() {
			var dependencyPropertyBuilder = DependencyPropertyRegistrator<XRPanelDiagramItem>.New();
			// The empty message is also the registered default, so a new panel shows it before
			// Items ever changes.
			dependencyPropertyBuilder
				.RegisterReadOnly<string>(d => d.PanelText, out PanelTextPropertyKey, out PanelTextProperty, EmptyPanelText)
				.OverrideDefaultStyleKey();
		}
		/// <summary>
		/// Created once per instance and attached to this item in the constructor; the same object
		/// is later bound in InitializeCore.
		/// </summary>
		public readonly ReportElementLayoutProperties LayoutProperties;
		public XRPanelDiagramItem() : base(false) {
			LayoutProperties = new ReportElementLayoutProperties(this);
			SetLayoutProperties(this, LayoutProperties);
			// Every add, remove or reset recomputes the text, so it follows the current item
			// count, not the kind of change.
			Items.CollectionChanged += (s, e) => UpdateText();
		}
		#region IReportElementDiagramItem implementation
		ReportElementLayoutProperties IReportElementDiagramItem.LayoutProperties {
			get { return LayoutProperties; }
		}
		#endregion
		static string EmptyPanelText { get { return XtraReports.Localization.ReportStringIdExtensions.GetString(XtraReports.Localization.ReportStringId.UD_EmptyXRPanelDesignerMessage); } }
		public string PanelText {
			get { return (string)GetValue(PanelTextProperty); }
			private set { base.SetValue(PanelTextPropertyKey, value); }
		}
		void UpdateText() {
			// Items.Count 0 gives the message; one or more children clear it to null.
			PanelText = Items.Count == 0 ? EmptyPanelText : null;
		}
		#region XRControlDiagramItem
		public override System.Windows.Media.ImageSource Icon { get { return ReportDesignerImageLoader.GetImageSource("ReportExplorer16x16/XRPanel"); } }
		protected internal override bool CanAddItem(DiagramItem item) {
			// Every item type except the table of contents may be dropped into a panel.
			return !(item is XRTableOfContentsDiagramItem);
		}
		protected override XRDiagramItemControllerBase CreateXRItemController() {
			return new XRPanelDiagramItemController(this);
		}
		#endregion
		#region XRDiagramList
		/// <summary>
		/// True here, while the table item returns false.
		/// </summary>
		protected override bool ReverseItemsOrder { get { return true; } }
		#endregion
		#region XRDiagramItem
		protected override void InitializeCore() {
			base.InitializeCore();
			// Runs after the base initialization, binding the layout properties to the current
			// XRObject.
			LayoutProperties.Bind(XRObject);
		}
		#endregion
		protected class XRPanelDiagramItemController : XRControlDiagramContainerController {
			public XRPanelDiagramItemController(XRPanelDiagramItem item)
				: base(item) {
			}
			protected XRPanelDiagramItem Item { get { return (XRPanelDiagramItem)base.Item; } }
			protected internal override IEnumerable<IAdorner> CreateAdorners() {
				// Keeps all base adorners and appends one XRAdorner for this panel at the end.
				return base.CreateAdorners().Concat(new IAdorner[] {
					Diagram.CreateAdorner(new XRAdorner(Item))
				});
			}
			internal override IAdjustment CreateLayoutAdjustment(Rect_Angle diagramBounds, IActualPaddingInfo actualPadding, IMeasuredDiagram measuredDiagram) {
				// The base adjustment is computed first and handed to the helper together with the
				// bounds.
				return ReportElementDiagramItemHelper.CreateControlAdjustment(Item, diagramBounds, base.CreateLayoutAdjustment(diagramBounds, actualPadding, measuredDiagram));
			}
			protected override void UpdateLayout() {
				// The control layout is refreshed before the base layout update runs.
				ReportElementDiagramItemHelper.UpdateControlLayout(Item);
				base.UpdateLayout();
			}
		}
	}
}
