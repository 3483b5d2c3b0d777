/*
 * Represents a character comb report control as an item on the design surface. The static
 * constructor overrides the default style key for this type, so the item is styled separately from
 * its base class. The properties give the item's explorer icon and the report control typed as
 * XRCharacterComb. The rest of its behavior comes from SimpleXRControlDiagramItem.
 */
using System.Windows;
using System.Windows.Media;
using DevExpress.Utils;
using DevExpress.Diagram.Core;
using DevExpress.Xpf.Reports.UserDesigner.Native;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.Design;
using DevExpress.XtraReports.UI;
using DevExpress.Xpf.Diagram;
using DevExpress.XtraReports.Localization;
using DevExpress.Xpf.Reports.UserDesigner.Localization;
using DevExpress.Xpf.Diagram.Localization;
using DevExpress.Xpf.Reports.UserDesigner.Commands;
using System.ComponentModel.Design;
using DevExpress.XtraReports.Native.Chart;
using DevExpress.Mvvm.Native;
using DevExpress.XtraReports.Native.SerializationRegisterning;
using System.Windows.Markup;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Reports.UserDesigner.Services;
using DevExpress.Mvvm;
using DevExpress.Mvvm.DataAnnotations;
using DevExpress.Xpf.Reports.UserDesigner.LocalizationDescriptions;
using DevExpress.Xpf.Reports.UserDesigner.Factories;
using DevExpress.Mvvm.UI.Native;
using DevExpress.Diagram.Core.Localization;
using DevExpress.Xpf.Printing;

namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram {
	public class XRCharacterCombDiagramItem : SimpleXRControlDiagramItem {
		static XRCharacterCombDiagramItem() {
			DependencyPropertyRegistrator<XRCharacterCombDiagramItem>.New()
				.OverrideDefaultStyleKey();
		}
		public XRCharacterCombDiagramItem()
			: base(true) {
		}
		public override ImageSource Icon {
			get {
				// The icon is looked up by its resource path every time the getter runs.
				return ReportDesignerImageLoader.GetImageSource("ReportExplorer16x16/XRCharacterComb");
			}
		}
		public XRCharacterComb XRObject {
			// Casts the base XRObject; the cast throws if the item holds a control of another
			// type.
			get { return (XRCharacterComb)base.XRObject; }
		}
	}
}
