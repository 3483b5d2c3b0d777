/*
 * Diagram item for a report Parameter. InitializeCore creates a property model tied to
 * Parameter.Type and relays that model's changes as Type change notifications. Type reads and
 * writes go through the model, so edits reach the Parameter. The editable properties in the
 * property grid gain Type and the lookup settings.
 */
namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram {
	using System;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Linq;
	using System.Windows;
	using System.Windows.Media;
	using DevExpress.Diagram.Core.Native.Types;
	using DevExpress.Diagram.Core;
	using DevExpress.Diagram.Core.GeometryAdorners;
	using DevExpress.Diagram.Core.Layout.Native;
	using System.Collections;
	using System.Windows.Data.Native;
	using DevExpress.Mvvm.Native;
	using AppClipboard;
	using ClipboardFormatBinding;
	using DevExpress.Diagram.Core.Native.Geometry;
	using DevExpress.Diagram.Core.Native;
	using DevExpress.Mvvm;
	using DevExpress.Xpf.Reports.UserDesigner.Native;
	using DevExpress.Xpf.Diagram;
	using DevExpress.Xpf.Reports.UserDesigner.Native.Clipboard;
	using DevExpress.Mvvm.NativeInterfaces;
	using DevExpress.Mvvm.UI.Native;
	using DevExpress.Xpf.Reports.UserDesigner.XRDiagram.Native;
	using DevExpress.XtraReports.Parameters;

	public class ParameterDiagramItem : SimpleXRComponentDiagramItem {
		#region static
		static ParameterDiagramItem() {
			DependencyPropertyRegistrator<ParameterDiagramItem>.New()
				.OverrideDefaultStyleKey();
		}
		#endregion
		/// <summary>
		/// Null until InitializeCore runs. Before then, Type returns null and ignores writes,
		/// because With and Do skip a null target.
		/// </summary>
		XRPropertyModel<Type> typeProperty;
		protected override TypeConverter GetTypeConverter() {
			// A plain TypeConverter with no conversion logic of its own.
			return new TypeConverter();
		}
		public Type Type {
			get { return typeProperty.With(x => x.Value); }
			set { typeProperty.Do(x => x.Value = value); }
		}
		public new Parameter XRObject { get { return base.XRObject as Parameter; } }
		public override ImageSource Icon {
			get { return ReportDesignerImageLoader.GetImageSource("ReportExplorer16x16/Component"); }
		}
		protected override void InitializeCore() {
			base.InitializeCore();
			// The model reads and writes XRObject.Type through the two delegates. The Parameter
			// lambda names the property, and XRObject is the component being tracked.
			typeProperty = XRPropertyModel
				.Create(() => this, (Parameter x) => x.Type, () => XRObject.Type, x => XRObject.Type = x, XRObject);
			// Forwarding ValueChanged keeps bindings and the property grid current whenever Type
			// changes through the model.
			typeProperty.ValueChanged += (s, e) => RaisePropertyChanged(() => Type);
		}
		protected override IEnumerable<PropertyDescriptor> GetEditableProperties() {
			// Type is injected as a property of this item, and the lookup settings descriptor is
			// appended after all other properties.
			// Value converts what the user enters to the parameter's type (ParameterValuePropertyConverter).
			var properties = base.GetEditableProperties().ToList();
			var value = properties.FirstOrDefault(x => x.Name == "Value");
			if(value != null)
				properties = properties.InjectProperty(new ConvertablePropertyDescriptor(value, new UserDesigner.Native.PropertyConverters.ParameterValuePropertyConverter())).ToList();
			return properties.InjectProperty(this, x => x.Type).Concat(XRDiagramItemProperties.LookUpSettingsProperty.Yield());
		}
	}
}
