/*
 * A node of the field list: a data source, a data member (list or complex property) or a field of
 * the report's data. Each node knows the design surface it belongs to (Owner), its parent, the
 * data source and member path it stands for (BindingData, which dragging it onto the surface binds
 * to) and what kind of data it is (TypeSpecifics). Children are read from the data source's
 * schema on first use.
 */
using System.Collections.Generic;
using System.Linq;
using DevExpress.Data.Browsing.Design;
using DevExpress.Xpf.Reports.UserDesigner.Native.ReportExtensions;

namespace DevExpress.Xpf.Reports.UserDesigner.FieldList {
	public abstract class FieldListNodeBase {
		IEnumerable<FieldListNodeBase> children;
		protected FieldListNodeBase(object owner, FieldListNodeBase parent, object dataSource, string dataMember, string displayName, TypeSpecifics typeSpecifics) {
			Owner = owner;
			Parent = parent;
			DataSource = dataSource;
			DataMember = dataMember ?? string.Empty;
			DisplayName = displayName;
			TypeSpecifics = typeSpecifics;
			BindingData = new BindingData(dataSource, DataMember);
		}
		/// <summary>
		/// The design surface (diagram) whose report the node belongs to.
		/// </summary>
		public object Owner { get; private set; }
		public FieldListNodeBase Parent { get; private set; }
		public object DataSource { get; private set; }
		public string DataMember { get; private set; }
		public string DisplayName { get; private set; }
		public TypeSpecifics TypeSpecifics { get; private set; }
		public BindingData BindingData { get; private set; }
		public virtual bool IsDataSourceNode { get { return false; } }
		/// <summary>
		/// For a member or field, the name of the data source it comes from; null for a data
		/// source node.
		/// </summary>
		public string Description {
			get {
				var root = this;
				while(root.Parent != null)
					root = root.Parent;
				return root == this ? null : root.DisplayName;
			}
		}
		public IEnumerable<FieldListNodeBase> Children {
			get { return children ?? (children = CreateChildren().ToArray()); }
		}
		protected abstract IEnumerable<FieldListNodeBase> CreateChildren();
		public override string ToString() {
			return DisplayName;
		}
	}
}
