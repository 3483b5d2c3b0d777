using System;
using System.ComponentModel.DataAnnotations;
using static DevExpress.Diagram.Core.Native.ProxyPropertyDescriptor;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;
using System.ComponentModel;
using DevExpress.XtraCharts;
using DevExpress.XtraCharts.Native;
namespace DevExpress.Xpf.Reports.UserDesigner.Native {
	public class SeriesViewPropertyDescriptor : ProxyPropertyDescriptorCore<ChartSeriesBaseDiagramItem> {
		public const string EditableViewPropertyName = EditablePropertyPrefix + "View";
		public SeriesViewPropertyDescriptor() : base(DependencyPropertyDescriptor.FromProperty(ChartSeriesBaseDiagramItem.ViewProperty, typeof(ChartSeriesBaseDiagramItem)), x => x) { }
		public override string Name { get { return EditableViewPropertyName; } }
		public override Type PropertyType { get { return typeof(ViewType); } }
		public override void SetValue(object component, object value) {
			ChartSeriesBaseDiagramItem diagramItem = (ChartSeriesBaseDiagramItem)component;
			// The passed value is unused; the XRObject's current view is written to the View
			// property again.
			base.SetValue(component, diagramItem.XRObject.View);
		}
		public override object GetValue(object component) {
			var view = (SeriesViewBase)baseDescriptor.GetValue(component);
			return SeriesViewFactory.GetViewType(view);
		}
		/// <summary>
		/// Built anew on each access by adding the display attribute to the base attributes.
		/// </summary>
		public override AttributeCollection Attributes { get { return GetAttributes(); } }
		protected AttributeCollection GetAttributes() {
			return AttributeCollection.FromExisting(base.Attributes, new DisplayAttribute { AutoGenerateField = false  });
		}
	}
}
