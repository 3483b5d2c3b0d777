/*
 * Declares a property-level attribute that carries a PropertyGridKey value, set once in the
 * constructor and read back through a read-only property.
 */
using System;
using DevExpress.Xpf.Reports.UserDesigner.Native;

namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram {
	[AttributeUsage(AttributeTargets.Property)]
	public sealed class PropertyGridKeyAttribute : Attribute {
		readonly PropertyGridKey propertyGridKey;
		public PropertyGridKeyAttribute(PropertyGridKey propertyGridKey) {
			this.propertyGridKey = propertyGridKey;
		}
		public PropertyGridKey PropertyGridKey { get { return propertyGridKey; } }
	}
}
