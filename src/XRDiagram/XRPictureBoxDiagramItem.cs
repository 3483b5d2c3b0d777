/*
 * Design-surface item of a picture box. Image, ImageUrl and Sizing mirror the picture box's
 * properties: edits of them go back to the control, and the property grid shows them under the
 * control's property names. An icon adorner marks the picture box on the surface.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using System.Windows.Media;
using DevExpress.Diagram.Core;
using DevExpress.Mvvm.UI.Native;
using DevExpress.Xpf.Reports.UserDesigner.Native;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;

namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram {
	public class XRPictureBoxDiagramItem : SimpleXRControlDiagramItem {
		public static readonly DependencyProperty ImageProperty = DependencyProperty.Register("Image", typeof(System.Drawing.Image), typeof(XRPictureBoxDiagramItem), new PropertyMetadata(null));
		public static readonly DependencyProperty ImageUrlProperty = DependencyProperty.Register("ImageUrl", typeof(string), typeof(XRPictureBoxDiagramItem), new PropertyMetadata(string.Empty));
		public static readonly DependencyProperty SizingProperty = DependencyProperty.Register("Sizing", typeof(ImageSizeMode), typeof(XRPictureBoxDiagramItem), new PropertyMetadata(default(ImageSizeMode)));
		static XRPictureBoxDiagramItem() {
			DependencyPropertyRegistrator<XRPictureBoxDiagramItem>.New()
				.OverrideDefaultStyleKey();
		}
		public XRPictureBoxDiagramItem() : base(false) { }
		public override ImageSource Icon { get { return ReportDesignerImageLoader.GetImageSource("ReportExplorer16x16/XRPictureBox"); } }
		public new XRPictureBox XRObject { get { return (XRPictureBox)base.XRObject; } }
		public System.Drawing.Image Image {
			get { return (System.Drawing.Image)GetValue(ImageProperty); }
			set { SetValue(ImageProperty, value); }
		}
		public string ImageUrl {
			get { return (string)GetValue(ImageUrlProperty); }
			set { SetValue(ImageUrlProperty, value); }
		}
		public ImageSizeMode Sizing {
			get { return (ImageSizeMode)GetValue(SizingProperty); }
			set { SetValue(SizingProperty, value); }
		}
		/// <summary>
		/// The current values are read first: binding to the source pushes the item's defaults
		/// into the control, and assigning the saved values restores them through the bindings.
		/// </summary>
		protected override void InitializeCore() {
			base.InitializeCore();
			var image = XRObject.Image;
			var imageUrl = XRObject.ImageUrl;
			var sizing = XRObject.Sizing;
			SetBinding(ImageProperty, new Binding("Image") { Source = XRObject, Mode = BindingMode.OneWayToSource });
			SetBinding(ImageUrlProperty, new Binding("ImageUrl") { Source = XRObject, Mode = BindingMode.OneWayToSource });
			SetBinding(SizingProperty, new Binding("Sizing") { Source = XRObject, Mode = BindingMode.OneWayToSource });
			Image = image;
			ImageUrl = imageUrl;
			Sizing = sizing;
		}
		protected override IEnumerable<PropertyDescriptor> GetEditableProperties() {
			return base.GetEditableProperties()
				.InjectProperty(XRDiagramItemProperties.ImageProperty, "Image")
				.InjectProperty(XRDiagramItemProperties.ImageUrlProperty, "ImageUrl")
				.InjectProperty(XRDiagramItemProperties.SizingProperty, "Sizing");
		}
		protected override XRDiagramItemControllerBase CreateXRItemController() {
			return new XRPictureBoxDiagramItemController(this);
		}
		protected class XRPictureBoxDiagramItemController : XRControlDiagramItemController {
			public XRPictureBoxDiagramItemController(XRPictureBoxDiagramItem item) : base(item) { }
			protected internal override IEnumerable<IAdorner> CreateAdorners() {
				return base.CreateAdorners().Concat(new[] { Diagram.CreateAdorner(new XRPictureBoxIconAdorner(Item) { IsHitTestVisible = false }) });
			}
		}
	}
}
