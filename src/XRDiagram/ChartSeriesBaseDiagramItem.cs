/*
 * Diagram items for a chart series that expose its view, label and property-grid entries. The View
 * dependency property is tied to the series through a OneWayToSource binding, so assigning View
 * writes the series' view. The child list holds the label and view, read and written through a
 * SeriesBaseController. The property list adds view, colorizer, visibility and palette entries,
 * cached under a key of series type, grid key and pivot auto-binding use. The chart designer
 * subclass also reports each view change to the chart so its logic items are rebuilt, and it adds
 * a label-visibility entry that can be hidden from the property grid.
 */
namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram {
	using System;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Linq;
	using System.Windows;
	using System.Windows.Data;
	using DevExpress.Diagram.Core;
	using DevExpress.Diagram.Core.Native;
	using DevExpress.Mvvm;
	using DevExpress.Mvvm.Native;
	using DevExpress.Mvvm.UI.Native;
	using DevExpress.Xpf.Reports.UserDesigner.ChartDesigner.Native;
	using DevExpress.Xpf.Reports.UserDesigner.Native;
	using DevExpress.Xpf.Reports.UserDesigner.XRDiagram.Native;
	using DevExpress.XtraCharts;
	using DevExpress.XtraCharts.Native;

	public class ChartSeriesBaseDiagramItem : XRChartElementDiagramContainer {
		public static readonly DependencyProperty ViewProperty;

		static ChartSeriesBaseDiagramItem() {
			// View is registered with a null default and OnViewChanged as its change callback.
			var registrator = DependencyPropertyRegistrator<ChartSeriesBaseDiagramItem>
				.New()
				.Register(d => d.View, out ViewProperty, null, d => d.OnViewChanged(), FrameworkPropertyMetadataOptions.None);
		}

		public SeriesViewBase View {
			get { return (SeriesViewBase)GetValue(ViewProperty); }
			set { SetValue(ViewProperty, value); }
		}
		/// <summary>
		/// Subclasses extend this; the chart designer subclass calls the base first and then
		/// refreshes the chart's logic items.
		/// </summary>
		internal virtual void OnViewChanged() {
			RaisePropertyChanged(() => View);
		}

		protected override void InitializeCore() {
			base.InitializeCore();
			// The view is read before binding because attaching a OneWayToSource binding can push
			// the property's current null default into the series.
			var initialView = XRObject.View;
			var binding = new Binding(BindableBase.GetPropertyName(() => XRObject.View))
			{
				Source = XRObject,
				Mode = BindingMode.OneWayToSource,
				Converter = IncorrectValuePreventer.Create(() => XRObject.View)
			};
			SetBinding(ViewProperty, binding);
			// Assigning the saved view sends it back through the binding, so the series keeps its
			// original view and the dependency property now holds it.
			View = initialView;
		}
		protected override IEnumerable<PropertyDescriptor> GetEditableProperties() {
			var modelProps = base.GetEditableProperties()
				.Concat(XRDiagramItemProperties.SeriesViewProperty.Yield())
				.Concat(XRDiagramItemProperties.SeriesBaseColorizerProperty.Yield())
				.InjectProperty(XRDiagramItemProperties.SeriesVisibleProperty);

			// Palettes is added from this item rather than from the series, so the grid edits the
			// owning chart's palette collection.
			return ModelPropertyHelper.InjectProperty(modelProps, this, x => x.Palettes);
		}
		[UseCollectionEditor]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		public PaletteCollection Palettes { get { return Chart.Palettes; } }
		public new SeriesBase XRObject { get { return (SeriesBase)base.XRObject; } }
		/// <summary>
		/// Two series of the same type under the same grid key share cached descriptors, but they
		/// get separate entries when only one uses pivot auto-binding settings.
		/// </summary>
		protected override object EditablePropertiesCacheKey {
			get {
				// The parent item must be an XRChartDiagramItem, or the cast throws.
				var chart = ((XRChartDiagramItem)this.ParentItem()).XRObject.Chart;
				var usesAutoBindingSettings = PivotGridDataSourceUtils.IsAutoBindingSettingsUsed(chart.DataContainer.PivotGridDataSourceOptions, XRObject);
				return Tuple.Create(XRObject.GetType(), XRDiagramItemBase.GetDiagram(this).PropertyGridKey, usesAutoBindingSettings);
			}
		}
		protected override ITypeDescriptorContext GetEditablePropertiesRealComponentContext() {
			// Descriptor converters and editors see the series itself as the context instance.
			return new RootDescriptorContext(XRObject);
		}
		internal override IList<ChartElement> CreateElements() {
			// Label and View are each wrapped as a one-item list with a getter and setter, so
			// swapping an element in the list writes it back through the controller.
			var seriesBaseController = new SeriesBaseController(XRObject);
			var innerElements = ListAdapter<ChartElement>.FromTwoLists<SeriesLabelBase, SeriesViewBase>(
				ListAdapter<SeriesLabelBase>.FromObject(() => seriesBaseController.Label, x => seriesBaseController.Label = x),
				ListAdapter<SeriesViewBase>.FromObject(() => seriesBaseController.View, x => seriesBaseController.View = x),
				null);
			return innerElements;
		}

		/// <summary>
		/// Minimal context and container: it holds no components, adds and removes nothing, offers
		/// no services and no property descriptor, and OnComponentChanging always returns false.
		/// </summary>
		sealed class RootDescriptorContext : ITypeDescriptorContext, IContainer {
			readonly object instance;
			public RootDescriptorContext(object instance) {
				this.instance = instance;
			}
			ComponentCollection IContainer.Components { get { return new ComponentCollection(new IComponent[0]); } }
			IContainer ITypeDescriptorContext.Container { get { return this; } }
			object ITypeDescriptorContext.Instance { get { return instance; } }
			PropertyDescriptor ITypeDescriptorContext.PropertyDescriptor { get { return null; } }
			void IContainer.Add(IComponent component) {
			}
			void IContainer.Add(IComponent component, string name) {
			}
			void IDisposable.Dispose() {
			}
			object IServiceProvider.GetService(Type serviceType) {
				return null;
			}
			void ITypeDescriptorContext.OnComponentChanged() {
			}
			bool ITypeDescriptorContext.OnComponentChanging() {
				return false;
			}
			void IContainer.Remove(IComponent component) {
			}
		}
	}
}
namespace DevExpress.Xpf.Reports.UserDesigner.ChartDesigner.Native {
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Linq;
	using DevExpress.Diagram.Core.Native;
	using DevExpress.Mvvm.Native;
	using DevExpress.Utils;
	using DevExpress.Xpf.Reports.UserDesigner.Native;
	using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;
	using DevExpress.XtraCharts;

	public class ChartDesignerSeriesBaseDiagramItem : ChartSeriesBaseDiagramItem {
		new public DesignerXRChartDiagramItem Chart { get { return (DesignerXRChartDiagramItem)base.Chart; } }
		internal override void OnViewChanged() {
			base.OnViewChanged();
			Chart.UpdateLogicItems(this);
		}
		/// <summary>
		/// LabelsVisibility is wrapped in a label-visibility descriptor and then proxied so that it
		/// reads and writes the series, not this item.
		/// </summary>
		protected override IEnumerable<PropertyDescriptor> GetEditableProperties() {
		var propertyDescriptor = new LabelVisibilityPropertyDescriptor(PropertyDescriptorHelper.GetProperty<SeriesBase, DefaultBoolean>(x => x.LabelsVisibility));
			var otherPropertyDescriptor = XRProxyPropertyDescriptor.Create<ChartDesignerSeriesBaseDiagramItem>(propertyDescriptor, x => x.XRObject);
			var propertyGridKey = XRDiagramItemBase.GetDiagram(this).PropertyGridKey;
			// The flag is tested bitwise, so other bits in the key do not affect the check; when
			// it is set, the entry stays in the list but is hidden.
			if((propertyGridKey & PropertyGridKey.HideInChartDesignerPropertiesTab) == PropertyGridKey.HideInChartDesignerPropertiesTab) {
				otherPropertyDescriptor = ReportDesignerPropertyDescriptorHelper.HideInPropertyGrid(otherPropertyDescriptor);
			}
			return base.GetEditableProperties()
				.Concat(otherPropertyDescriptor.Yield());
		}
	}
}
