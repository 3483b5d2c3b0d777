/*
 * Property descriptors that change how diagram item properties appear and behave in a property
 * grid. Each wraps an existing descriptor. One exposes the name as browsable and validates it
 * through the report designer host before writing it. One converts font size between pixels and
 * points. One hides a property, and one exposes a single font style flag as a bool through
 * supplied delegates.
 */
using System;
using System.ComponentModel;
using DevExpress.Diagram.Core.Native;
using DevExpress.Data.Utils;
using DevExpress.Xpf.Reports.UserDesigner.Native;
using DevExpress.Xpf.Reports.UserDesigner.Native.ReportExtensions;
using DevExpress.Mvvm.Native;
using DevExpress.XtraReports.UI;
namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram {
    class NamePropertyDescriptor : PropertyDescriptorWrapper {
        public NamePropertyDescriptor(PropertyDescriptor baseDescriptor)
            : base(baseDescriptor, false) { }
        public override string Name { get { return "Name"; } }
        public override AttributeCollection Attributes {
            get {
                var attributes = base.Attributes;
                // FromExisting replaces any Browsable attribute in the wrapped set, so the name
                // shows even if the base descriptor hid it.
                return AttributeCollection.FromExisting(attributes, new Attribute[] { BrowsableAttribute.Yes });
            }
        }
        public override void SetValue(object component, object value) {
            var host = GetDesignerHost(component);
            // ValidateName is called before the write; when no host is found, Do skips the call
            // and the value is written without a check.
            host.Do(x => x.ValidateName(value as string));
            base.SetValue(component, value);
        }
        static IReportDesignerHost GetDesignerHost(object component) {
            // Looks for the host through the diagram item's diagram root first; if the component
            // is not a diagram item or has no diagram, it falls back to the IComponent site's
            // services.
            return (component as DevExpress.Xpf.Diagram.DiagramItem).With(x => XRDiagramItemBase.GetDiagram(x).With(d => d.RootItem.DesignerHost))
                ??
                (component as IComponent).With(x => ((IServiceProvider)x.Site).GetService<IReportDesignerHost>());
        }
    }
    sealed class FontSizePropertyDescriptor : PropertyDescriptorWrapper {
        public FontSizePropertyDescriptor() : base(XRDiagramItemProperties.FontSizeProperty, false) { }
        public override Type PropertyType { get { return typeof(float); } }
        public override object GetValue(object component) {
            // The wrapped property stores pixels as a double, while the grid shows and edits
            // points as a float.
            var size = (double)base.GetValue(component);
            return WinFontHelper.FontSizeInPixelsToPoints(size);
        }
        public override void SetValue(object component, object value) {
            // Value must be a boxed float, as PropertyType reports; any other boxed numeric type
            // makes the unboxing cast throw.
            base.SetValue(component, WinFontHelper.FontSizeInPointsToPixels((float)value));
        }
    }
    sealed class NonBrowsablePropertyDescriptor : PropertyDescriptorWrapper {
        public NonBrowsablePropertyDescriptor(PropertyDescriptor baseDescriptor) : base(baseDescriptor, false) { }
        public override AttributeCollection Attributes {
            get { return AttributeCollection.FromExisting(base.Attributes, new BrowsableAttribute(false)); }
        }
    }
    sealed class FontFlagPropertyDescriptor : PropertyDescriptorWrapper {
        readonly string name;
        readonly Func<DevExpress.Xpf.Diagram.DiagramItem, bool> getter;
        readonly Action<DevExpress.Xpf.Diagram.DiagramItem, bool> setter;
        /// <summary>
        /// Browsable(false) is given as the attribute set, so the flag stays hidden; name replaces
        /// the wrapped descriptor's name, so several flags can wrap one base descriptor.
        /// </summary>
        public FontFlagPropertyDescriptor(PropertyDescriptor baseDescriptor, string name, Func<DevExpress.Xpf.Diagram.DiagramItem, bool> getter, Action<DevExpress.Xpf.Diagram.DiagramItem, bool> setter) : base(baseDescriptor, new Attribute[] { new BrowsableAttribute(false) }) {
            this.name = name;
            this.getter = getter;
            this.setter = setter;
        }
        public override string Name { get { return name; } }
        public override bool Equals(object obj) {
            var descriptor = obj as FontFlagPropertyDescriptor;
            // Names are compared ordinally as well, so flags over the same base descriptor stay
            // distinct; the hash mixes in the name to agree with this.
            return descriptor != null && base.Equals(obj) && string.Equals(name, descriptor.name, StringComparison.Ordinal);
        }
        public override int GetHashCode() {
            return base.GetHashCode() ^ name.GetHashCode();
        }
        public override Type PropertyType { get { return typeof(bool); } }
        /// <summary>
        /// The component must be a DiagramItem; any other type makes the cast throw.
        /// </summary>
        public override object GetValue(object component) { return getter((DevExpress.Xpf.Diagram.DiagramItem)component); }
        public override void SetValue(object component, object value) { setter((DevExpress.Xpf.Diagram.DiagramItem)component, (bool)value); }
    }
}
