/*
 * Wraps a property descriptor so that its attributes add a collection-editor marker and a
 * DisplayAttribute with AutoGenerateField set to false. Both are added on top of the base
 * attributes and replace any existing attribute of the same type.
 */
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using DevExpress.Diagram.Core.Native;

namespace DevExpress.Xpf.Reports.UserDesigner.Native {
	public class EditableCollectionPropertyDescriptor : PropertyDescriptorWrapper {
		public EditableCollectionPropertyDescriptor(PropertyDescriptor baseDescriptor) : base(baseDescriptor, true) {
		}
		public override AttributeCollection Attributes {
			get { return GetAttributes(); }
		}
		protected AttributeCollection GetAttributes() {
			return AttributeCollection.FromExisting(base.Attributes, new UseCollectionEditorAttribute(), new DisplayAttribute() { AutoGenerateField = false });
		}
	}
}
