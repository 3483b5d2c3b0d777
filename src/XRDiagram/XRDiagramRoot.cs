/*
 * Provides an abstract diagram root for a report designer. It keeps the diagram's measure unit in
 * step with a report-unit dependency property and routes WPF logical-tree calls through a helper.
 * Its controller serves font traits, the text property and editable property descriptors, which
 * come from the derived root. The controller also adds margin and ruler adorners and supplies
 * report layout traits. Before each base layout pass it resizes the page to the total height of
 * the band items.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using DevExpress.Diagram.Core;
using DevExpress.Diagram.Core.Native;
using DevExpress.Diagram.Core.InteractiveLayout;
using DevExpress.Diagram.Core.InteractiveLayout.Native;
using DevExpress.Xpf.Diagram;
using System.ComponentModel;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Core.ConditionalFormatting;
using System.Windows.Media;
using DevExpress.Mvvm.UI.Native;
using DevExpress.Xpf.Reports.UserDesigner.Native;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram.Layout;
using DevExpress.XtraReports.UI;

namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram {
	public abstract class XRDiagramRoot : DiagramRoot, ILogicalOwner {
		/// <summary>
		/// Registered in the static constructor with a default of HundredthsOfAnInch; its change
		/// callback converts the new value and assigns it to Diagram.MeasureUnit.
		/// </summary>
		public static readonly DependencyProperty ReportUnitProperty;
		/// <summary>
		/// Created once in the constructor and attached to this root through
		/// XRDiagramItemBase.SetLayoutProperties.
		/// </summary>
		public readonly RootLayoutProperties LayoutProperties;
		protected abstract object EditablePropertiesCacheKey { get; }
		protected abstract IEnumerable<PropertyDescriptor> GetEditableProperties();
		public DevExpress.XtraReports.UI.ReportUnit ReportUnit {
			get { return (ReportUnit)GetValue(ReportUnitProperty); }
			set { SetValue(ReportUnitProperty, value); }
		}
		/// <summary>
		/// Sealed so subclasses pick their controller by overriding CreateXRRootController rather
		/// than this method.
		/// </summary>
		protected sealed override DiagramRootController CreateRootController() {
			return CreateXRRootController();
		}
		protected virtual XRDiagramRootControllerBase CreateXRRootController() {
			return new XRDiagramRootController(this);
		}
		void ILogicalOwner.AddChild(object child) { XRDiagramItemLogicalTreeHelper.AddLogicalChild(this, child); }
		void ILogicalOwner.RemoveChild(object child) { XRDiagramItemLogicalTreeHelper.RemoveLogicalChild(this, child); }
		/// <summary>
		/// Merges the helper's logical children with those from the base class, so items added
		/// through ILogicalOwner.AddChild appear in the logical tree.
		/// </summary>
		protected override IEnumerator LogicalChildren {
			get {
				return XRDiagramItemLogicalTreeHelper.GetLogicalChildrenEnumerator(this, base.LogicalChildren);
			}
		}
		/// <summary>
		/// Runs AssemblyInitializer.Init before registration. It also turns off the selection layer
		/// with EmptySelectionLayer and turns on ClipToBounds by default.
		/// </summary>
		static XRDiagramRoot() {
			AssemblyInitializer.Init();
			DependencyPropertyRegistrator<XRDiagramRoot>.New()
				.Register(d => d.ReportUnit, out ReportUnitProperty, DevExpress.XtraReports.UI.ReportUnit.HundredthsOfAnInch,
							(d, _, value) => d.Diagram.MeasureUnit = value.ToMeasureUnit())
				.OverrideMetadata(DiagramItem.SelectionLayerProperty, EmptySelectionLayer.Instance)
				.OverrideMetadata(UIElement.ClipToBoundsProperty, true)
				.OverrideDefaultStyleKey();
		}
		public XRDiagramRoot(XRDiagramControl diagram)
			: base(diagram) {
			LayoutProperties = new RootLayoutProperties(this);
			XRDiagramItemBase.SetLayoutProperties(this, LayoutProperties);
			// The ReportUnit change callback does not fire for the default value, so the initial
			// measure unit is pushed to the diagram here.
			diagram.MeasureUnit = ReportUnit.ToMeasureUnit();
		}
		public XRDiagramControl Diagram { get { return (XRDiagramControl)diagramCore; } }
		/// <summary>
		/// Builds a resource path from the enum member's name under the "BandIcons/" folder.
		/// </summary>
		internal static ImageSource GetBandIcon(BandKind bandKind) {
			return ReportDesignerImageLoader.GetImageSource("BandIcons/" + bandKind.ToString());
		}
		bool ILogicalOwner.IsLoaded { get { return IsLoaded; } }
		double ILogicalOwner.ActualWidth { get { return ActualWidth; } }
		double ILogicalOwner.ActualHeight { get { return ActualHeight; } }
		event RoutedEventHandler ILogicalOwner.Loaded {
			add { Loaded += value; }
			remove { Loaded -= value; }
		}
		protected class XRDiagramRootControllerBase : DiagramRootController {
			readonly FontTraits fontTraits;
			public XRDiagramRootControllerBase(IDiagramRoot item)
				: base(item) {
				// One FontTraits instance per controller, returned by every GetFontTraits call.
				fontTraits = new FontTraits(Item);
			}
			protected XRDiagramControl Diagram { get { return (XRDiagramControl)base.Diagram; } }
			protected XRDiagramRoot Item { get { return (XRDiagramRoot)base.Item; } }
			internal sealed override IAdorner CreateDragPreviewAdorner(IDiagramControl diagram) {
				return XRDiagramItemBase.CreateDragPreviewAdorner(diagram);
			}
			protected internal sealed override FontTraits GetFontTraits() { return fontTraits; }
			protected internal sealed override PropertyDescriptor GetTextProperty() {
				// Items that are not text items report no text property (null).
				if (!TextItemAspect.GetIsTextItem(Item))
					return null;
				return DependencyPropertyDescriptor.FromProperty(TextItemAspect.TextProperty, Item.GetType());
			}
			/// <summary>
			/// Item properties are not served through this path. Editable and tool properties both
			/// come from the root's GetEditableProperties and share its EditablePropertiesCacheKey.
			/// </summary>
			protected internal sealed override IEnumerable<PropertyDescriptor> GetItemPropertiesCore() {
				throw new System.NotSupportedException();
			}
			protected internal sealed override object ItemPropertiesCacheKey {
				get { throw new System.NotSupportedException(); }
			}
			protected internal sealed override object EditableItemPropertiesCacheKey {
				get { return Item.EditablePropertiesCacheKey; }
			}
			protected internal sealed override object ToolItemPropertiesCacheKey {
				get { return EditableItemPropertiesCacheKey; }
			}
			protected internal sealed override IEnumerable<PropertyDescriptor> GetToolProperties() {
				return GetEditablePropertiesCore();
			}
			protected internal sealed override IEnumerable<PropertyDescriptor> GetEditablePropertiesCore() {
				return Item.GetEditableProperties();
			}
		}
		protected class XRDiagramRootController : XRDiagramRootControllerBase {
			public XRDiagramRootController(XRDiagramRoot item)
				: base(item) {
			}
			public new XRDiagramRoot Item { get { return base.Item; } }
			/// <summary>
			/// Iterator method, so the adorners are built only when the caller enumerates them. The
			/// scale rulers are made topmost and their backgrounds are not, so the scales draw
			/// above the backgrounds.
			/// </summary>
			protected internal override IEnumerable<IAdorner> CreateAdorners() {
				XRDiagramRootMarginsAdorner marginsAdorner = new XRDiagramRootMarginsAdorner(Diagram);
				var multiBindingConverter = new XRDiagramZoomToMarginsConverter();
				// The margins follow both the zoom factor and the diagram's padding, so they
				// update when the user zooms or the padding changes.
				marginsAdorner.SetBinding(XRDiagramRootMarginsAdorner.AdornerLeftMarginProperty, GetMarginToZoomBinding(multiBindingConverter, DiagramControlWithRenderLayer.LeftPaddingProperty.Name)); 
				marginsAdorner.SetBinding(XRDiagramRootMarginsAdorner.AdornerRightMarginProperty, GetMarginToZoomBinding(multiBindingConverter, DiagramControlWithRenderLayer.RightPaddingProperty.Name));
				yield return Diagram.CreateAdorner(marginsAdorner);
				yield return Diagram.CreateHRulerAdorner(new XRHorizontalRulerScale(Diagram)).MakeTopmostEx();
				yield return Diagram.CreateHRulerAdorner(new XRHorizontalRulerScaleBackground(Diagram));
				yield return Diagram.CreateVRulerAdorner(new XRVerticalRulerScaleBackground(Diagram));
				yield return Diagram.CreateVRulerAdorner(new XRVerticalRulerScale(Diagram)).MakeTopmostEx();
			}
			/// <summary>
			/// Binds ZoomFactor first and then the named padding property. The converter receives
			/// its values in that order.
			/// </summary>
			MultiBinding GetMarginToZoomBinding(XRDiagramZoomToMarginsConverter multiBindingConverter, string propertyName) {
				var argumentsConverter = new MultiBinding { Converter = multiBindingConverter};
				argumentsConverter.Bindings.Add(new Binding(DiagramControl.ZoomFactorProperty.Name) { Source = Diagram });
				argumentsConverter.Bindings.Add(new Binding(propertyName) { Source = Diagram });
				argumentsConverter.NotifyOnSourceUpdated = true;
				return argumentsConverter;
			}
			internal override LayoutTraits GetLayoutTraits() {
				return LayoutTraits.Create(Item, new ReportLayoutBehavior());
			}
			internal override IAdjustment CreateLayoutAdjustment(Rect_Angle diagramBounds, IActualPaddingInfo actualPadding, IMeasuredDiagram measuredDiagram) {
				// The lambda captures diagramBounds, so the target size is read when the
				// adjustment invokes it, not when the adjustment is created.
				return new SizeAdjustment(Item, DiagramItemProperties.WidthProperty, DiagramItemProperties.HeightProperty, 
					() => {
						return diagramBounds.Rect.Size;
					});
			}
			protected override void UpdateLayout() {
				// Only the height changes; the width is kept. For example, bands of heights 100
				// and 250 give a page height of 350, and a root with no band items gives 0. This
				// runs before base.UpdateLayout, so the base pass works with the updated page
				// size.
				Item.Diagram.PageSize = new System.Windows.Size(Item.Diagram.PageSize.Width,
					Item.Items.OfType<BandDiagramItem>().Select(x => x.Height).Sum());
				base.UpdateLayout();
			}
		}
	}
}
