/*
 * Design-surface item for the contents title. It adds a TitleText dependency property that writes
 * back to the title's Text and exposes that property as the editable "Text". It also marks the
 * item as a text item, so in-place editing goes through TitleText.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Data;
using DevExpress.Mvvm;
using DevExpress.Mvvm.UI.Native;
using DevExpress.Xpf.Diagram;
using DevExpress.XtraReports.UI;

namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram {
	public class XRTableOfContentsTitleDiagramItem: XRTableOfContentsLevelDiagramItemBase {
		public static DependencyProperty TitleTextProperty;
		static XRTableOfContentsTitleDiagramItem() {
			DependencyPropertyRegistrator<XRTableOfContentsTitleDiagramItem>.New()
				.Register(d => d.TitleText, out TitleTextProperty, null);
		}
		protected override IEnumerable<PropertyDescriptor> GetEditableProperties() {
			return DiagramItemPropertyHelper.InjectProperty(base.GetEditableProperties(), XRDiagramItemProperties.TOCTitleTextProperty, "Text");
		}
		public string TitleText {
			get { return (string)GetValue(TitleTextProperty); }
			set { this.SetValue(TitleTextProperty, value); }
		}
		public XRTableOfContentsTitle XRObject { get { return (XRTableOfContentsTitle)base.XRObject; } }
		/// <summary>
		/// The same save-then-restore step as the height binding: setting the OneWayToSource
		/// binding would otherwise overwrite XRObject.Text with the empty TitleText. The TwoWay
		/// binding then sends in-place text edits to TitleText, and from there to the report title.
		/// </summary>
		protected override void InitializeCore() {
			base.InitializeCore();
			var originalTitleText = XRObject.Text;
			var binding = new Binding(BindableBase.GetPropertyName(() => XRObject.Text)) {
				Source = XRObject,
				Mode = BindingMode.OneWayToSource
			};
			BindingOperations.SetBinding(this, TitleTextProperty, binding);
			TitleText = originalTitleText;
			TextItemAspect.SetIsTextItem(this, true);
			this.SetBinding(TextItemAspect.TextProperty, new Binding("TitleText") { Source = this, Mode = BindingMode.TwoWay });
		}
	}
}
