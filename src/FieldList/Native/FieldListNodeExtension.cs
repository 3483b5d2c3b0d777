/*
 * Classifies field-list nodes by TypeSpecifics and by role (list, calculated field, parameter,
 * deletable), and maps simple kinds to CLR types. It also expands a node into the (data source,
 * member) pairs of its fields. GetDataPairs drives that expansion: GetData reads a member's
 * properties through a PropertiesProvider and filters them, and GetNestedData expands each result
 * one level. When nothing qualifies, the node's own pair is kept. Member paths are joined with
 * dots.
 */
namespace DevExpress.Xpf.Reports.UserDesigner.FieldList.Native {
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using DevExpress.Data.Browsing;
	using DevExpress.Data.Browsing.Design;
	using DevExpress.Utils;
	using DevExpress.Xpf.Reports.UserDesigner.RTFEditor;
	using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;
	public static class FieldListNodeExtension {
		public static bool IsListNode(this FieldListNodeBase node) {
			Guard.ArgumentNotNull(node, "node");
			return node.TypeSpecifics == TypeSpecifics.ListSource || node.TypeSpecifics == TypeSpecifics.List || node.TypeSpecifics == TypeSpecifics.ListOfParameters;
		}
		public static bool IsCalculatedFieldNode(this FieldListNodeBase node) {
			Guard.ArgumentNotNull(node, "node");
			return node.TypeSpecifics == TypeSpecifics.CalcDefault ||
				node.TypeSpecifics == TypeSpecifics.CalcBool ||
				node.TypeSpecifics == TypeSpecifics.CalcString ||
				node.TypeSpecifics == TypeSpecifics.CalcDate ||
				node.TypeSpecifics == TypeSpecifics.CalcGuid ||
				node.TypeSpecifics == TypeSpecifics.CalcFloat ||
				node.TypeSpecifics == TypeSpecifics.CalcInteger;
		}
		/// <summary>
		/// The parameter list node itself is never a parameter node. Other nodes count as
		/// parameters when their DataSource is the report's ParametersDataSource, reached through
		/// the node's Owner diagram.
		/// </summary>
		public static bool IsParameterNode(this FieldListNodeBase node) {
			Guard.ArgumentNotNull(node, "node");
			if(node.TypeSpecifics == TypeSpecifics.ListOfParameters) return false;
			XRDiagramControl diagram = (XRDiagramControl) node.Owner;
			DevExpress.XtraReports.UI.XtraReport report = diagram.RootItem.XRObject;
			object parametersDataSource = report.ParametersDataSource;
			return node.DataSource == parametersDataSource;
		}
		public static bool CanDeleteNode(this FieldListNodeBase node) {
			Guard.ArgumentNotNull(node, "node");
			return IsCalculatedFieldNode(node) || IsParameterNode(node);
		}
		/// <summary>
		/// A List or ListSource node is its own container; any other node, ListOfParameters
		/// included, gives its Parent.
		/// </summary>
		public static FieldListNodeBase GetContainer(this FieldListNodeBase node) {
			Guard.ArgumentNotNull(node, "node");
			if(node.TypeSpecifics == TypeSpecifics.List || node.TypeSpecifics == TypeSpecifics.ListSource)
				return node;
			return node.Parent;
		}
		/// <summary>
		/// Calculated kinds such as CalcString, and every other kind not listed, map to object.
		/// </summary>
		public static Type GetNodeType(this FieldListNodeBase node) {
			Guard.ArgumentNotNull(node, "node");
			switch (node.TypeSpecifics) {
				case TypeSpecifics.String:
					return typeof(string);
				case TypeSpecifics.Integer:
					return typeof(int);
				case TypeSpecifics.Float:
					return typeof(float);
				case TypeSpecifics.Bool:
					return typeof(bool);
				case TypeSpecifics.Date:
					return typeof(DateTime);
				case TypeSpecifics.Guid:
					return typeof(Guid);
				default:
					return typeof(object);
			}
		}
		public static bool IsComplex(this FieldListNodeBase fieldListNode) {
			return fieldListNode.Children.Any();
		}
		/// <summary>
		/// For a list node, each non-list property is expanded one level to its simple members. For
		/// example, list "Orders" with Id and Customer(Name) gives Orders.Id and
		/// Orders.Customer.Name, where Id, having no members, is kept whole.
		/// </summary>
		public static List<DataPair> GetDataPairs(this FieldListNodeBase fieldListNode) {
			var list = new List<DataPair>();
			if(IsListNode(fieldListNode)) {
				foreach(var dt in GetData(fieldListNode.DataSource, fieldListNode.DataMember, x => !x.IsListType))
					list.AddRange(GetNestedData(dt));
				return list;
			}
			// A non-list node with children is expanded one level; a leaf node gives just itself.
			if(IsComplex(fieldListNode))
				list.AddRange(GetNestedData(new DataPair(fieldListNode.DataSource, fieldListNode.DataMember)));
			else
				list.Add(new DataPair(fieldListNode.DataSource, fieldListNode.DataMember));
			return list;
		}
		static IList<DataPair> GetNestedData(DataPair dataPair) {
			DataPair[] result = GetData(dataPair.Source, dataPair.Member, item => !item.IsListType && !item.IsComplex);
			if(!result.Any()) return new[] { dataPair };
			return result;
		}

		/// <summary>
		/// The provider fills properties through its callback and is disposed right after. Each
		/// kept property becomes a pair on the same data source.
		/// </summary>
		static DataPair[] GetData(object dataSource, string dataMember, Predicate<IPropertyDescriptor> shouldCreateDataInfo) {
			DevExpress.Data.Browsing.Design.IPropertyDescriptor[] properties = null;
			DevExpress.Data.Browsing.Design.IPropertiesProvider provider = new DevExpress.Data.Browsing.Design.PropertiesProvider(new DataContext(), null);
			provider.GetListItemProperties(dataSource, dataMember, (s, e) => properties = e.Properties);
			((IDisposable)provider).Dispose();
			var result = new List<DataPair>(properties.Length);
			foreach(IPropertyDescriptor pd in properties)
				if(shouldCreateDataInfo(pd))
					result.Add(new DataPair(dataSource, GetFullName(dataMember, pd.Name)));
			return result.ToArray();
		}
		/// <summary>
		/// ("", "Id") gives "Id"; ("Orders", "Id") gives "Orders.Id".
		/// </summary>
		static string GetFullName(string dataMember, string name) {
			return string.IsNullOrEmpty(dataMember) ? name : (dataMember + "." + name);
		}
	}
}
