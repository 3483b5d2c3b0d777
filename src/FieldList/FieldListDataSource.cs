/*
 * Builds the field list of a report: one node per data source of the report (optionally counting
 * pivot grids as data sources) and one for its parameters, each with the members and fields of its
 * schema below it, read through the data browsing properties provider. The parameters node holds one
 * node per report parameter; a list's calculated fields follow its fields. GetNoneNode gives the
 * "(none)" entry that clears a binding.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using DevExpress.Data.Browsing;
using DevExpress.Data.Browsing.Design;
using DevExpress.XtraReports.Native;
using DevExpress.XtraReports.Native.Parameters;
using DevExpress.XtraReports.UI;

namespace DevExpress.Xpf.Reports.UserDesigner.FieldList {
	public static class FieldListDataSource {
		public const string NoneNodeName = "(none)";
		/// <summary>
		/// A null report throws through the guard. Every node gets the same owner. The data sources
		/// come first, in the order the collector returns them, and the parameters node always
		/// comes last.
		/// </summary>
		public static IEnumerable<FieldListNodeBase> GetDataSources(XtraReport report, object owner, bool considerPivotGridAsDataSource) {
			DevExpress.Utils.Guard.ArgumentNotNull(report, "report");
			var nodes = new List<FieldListNodeBase>();
			foreach(object dataSource in DataSourcesCollector.GetDataSources(report, considerPivotGridAsDataSource))
				nodes.Add(new DataSourceNode(report, owner, dataSource, GetDataSourceName(dataSource), TypeSpecifics.ListSource));
			// Added even when the report has no parameters; its children then come out empty.
			nodes.Add(new DataSourceNode(report, owner, report.ParametersDataSource, "Parameters", TypeSpecifics.ListOfParameters));
			return nodes;
		}
		public static FieldListNodeBase GetNoneNode() {
			// The node has no report, owner, parent or data source, an empty member path and no
			// children.
			return new MemberNode(null, null, null, null, string.Empty, NoneNodeName, TypeSpecifics.None, false);
		}
		static string GetDataSourceName(object dataSource) {
			// Uses the site name when the component is sited and named; otherwise the runtime type
			// name. For example, an unsited object of type Foo is shown as "Foo", and two unsited
			// sources of one type share the name.
			var component = dataSource as IComponent;
			if(component != null && component.Site != null && !string.IsNullOrEmpty(component.Site.Name))
				return component.Site.Name;
			return dataSource.GetType().Name;
		}
		/// <summary>
		/// Lists and complex properties become members with children of their own; other
		/// properties become fields typed by their value type.
		/// </summary>
		static IEnumerable<FieldListNodeBase> GetMembers(XtraReport report, FieldListNodeBase parent) {
			// A node without a data source has no children.
			if(parent.DataSource == null)
				return Enumerable.Empty<FieldListNodeBase>();
			var parameters = parent.DataSource as ParametersDataSource;
			// Each parameter becomes a leaf whose member path is its bare name, with no parent
			// prefix.
			if(parameters != null)
				return parameters.Parameters.Select(x => (FieldListNodeBase)new MemberNode(report, parent.Owner, parent, parameters, x.Name, x.Name, GetTypeSpecifics(x.Type), false)).ToArray();
			IPropertyDescriptor[] properties = null;
			// The provider gets a fresh DataContext and is disposed in the finally block.
			// Properties is read right after the call, so only what the callback delivered before
			// the call returned is used; if it never ran, the node has no fields.
			var provider = new PropertiesProvider(new DataContext(), null);
			try {
				provider.GetListItemProperties(parent.DataSource, parent.DataMember, (s, e) => properties = e.Properties);
			} finally {
				((IDisposable)provider).Dispose();
			}
			// A list or complex property is marked as having children, and its node reads its own
			// members when opened.
			var fields = (properties ?? new IPropertyDescriptor[0]).Select(x => (FieldListNodeBase)new MemberNode(report, parent.Owner, parent, parent.DataSource,
				GetMemberPath(parent, x.Name), x.DisplayName, GetTypeSpecifics(x), x.IsListType || x.IsComplex));
			return fields.Concat(GetCalculatedFields(report, parent)).ToArray();
		}
		static string GetMemberPath(FieldListNodeBase parent, string name) {
			// For example, parent member "Orders" and name "Total" give "Orders.Total"; under a
			// data source node (empty member) the path is just "Total".
			return string.IsNullOrEmpty(parent.DataMember) ? name : parent.DataMember + "." + name;
		}
		/// <summary>
		/// The report's calculated fields bound to the parent's list or object member; a field with no data source
		/// of its own belongs to the report's data.
		/// </summary>
		static IEnumerable<FieldListNodeBase> GetCalculatedFields(XtraReport report, FieldListNodeBase parent) {
			// Only data source nodes, lists and complex members can hold calculated fields, and
			// with no report there are none.
			if(report == null || !(parent.IsDataSourceNode || parent.TypeSpecifics == TypeSpecifics.List || parent.TypeSpecifics == TypeSpecifics.DataMember))
				return Enumerable.Empty<FieldListNodeBase>();
			// For example, a field with no data source and no member, in a report whose DataMember
			// is "Customers", is matched against the report's effective data source and the member
			// "Customers". A field with its own source compares its DataMember, with null read as
			// "".
			return report.CalculatedFields.Where(x => Equals(x.DataSource ?? report.GetEffectiveDataSource(), parent.DataSource)
					&& (x.DataSource == null && string.IsNullOrEmpty(x.DataMember) ? report.DataMember ?? string.Empty : x.DataMember ?? string.Empty) == parent.DataMember)
				.Select(x => (FieldListNodeBase)new MemberNode(report, parent.Owner, parent, parent.DataSource, GetMemberPath(parent, x.Name), x.DisplayName ?? x.Name, GetCalcTypeSpecifics(x.FieldType), false));
		}
		/// <summary>
		/// Any FieldType value not listed below maps to CalcDefault.
		/// </summary>
		static TypeSpecifics GetCalcTypeSpecifics(FieldType type) {
			switch(type) {
				case FieldType.Boolean: return TypeSpecifics.CalcBool;
				case FieldType.String: return TypeSpecifics.CalcString;
				case FieldType.DateTime: return TypeSpecifics.CalcDate;
				case FieldType.Guid: return TypeSpecifics.CalcGuid;
				case FieldType.Float: case FieldType.Double: case FieldType.Decimal: return TypeSpecifics.CalcFloat;
				case FieldType.Byte: case FieldType.Int16: case FieldType.Int32: return TypeSpecifics.CalcInteger;
				default: return TypeSpecifics.CalcDefault;
			}
		}
		/// <summary>
		/// Checked in order: list first, then complex, then the value type. So a property that is
		/// both list and complex counts as a list.
		/// </summary>
		static TypeSpecifics GetTypeSpecifics(IPropertyDescriptor property) {
			if(property.IsListType)
				return TypeSpecifics.List;
			if(property.IsComplex)
				return TypeSpecifics.DataMember;
			return GetTypeSpecifics(property.PropertyType);
		}
		static TypeSpecifics GetTypeSpecifics(Type propertyType) {
			// Nullable types are unwrapped, so int? is read as int. A null type falls through to
			// Default.
			var type = propertyType == null ? null : Nullable.GetUnderlyingType(propertyType) ?? propertyType;
			if(type == typeof(string))
				return TypeSpecifics.String;
			if(type == typeof(bool))
				return TypeSpecifics.Bool;
			if(type == typeof(DateTime))
				return TypeSpecifics.Date;
			if(type == typeof(Guid))
				return TypeSpecifics.Guid;
			if(type == typeof(float) || type == typeof(double) || type == typeof(decimal))
				return TypeSpecifics.Float;
			// Primitives not matched above, such as long or byte, count as Integer. Char, IntPtr
			// and UIntPtr go to Default.
			if(type != null && type.IsPrimitive && type != typeof(char) && type != typeof(IntPtr) && type != typeof(UIntPtr))
				return TypeSpecifics.Integer;
			return TypeSpecifics.Default;
		}
		/// <summary>
		/// A root node: no parent and an empty member path. Its children come from the schema of
		/// the whole data source.
		/// </summary>
		class DataSourceNode : FieldListNodeBase {
			readonly XtraReport report;
			public DataSourceNode(XtraReport report, object owner, object dataSource, string displayName, TypeSpecifics typeSpecifics)
				: base(owner, null, dataSource, string.Empty, displayName, typeSpecifics) {
				this.report = report;
			}
			public override bool IsDataSourceNode { get { return true; } }
			protected override IEnumerable<FieldListNodeBase> CreateChildren() {
				return GetMembers(report, this);
			}
		}
		/// <summary>
		/// A node built with hasChildren false stays a leaf and never reads the schema.
		/// </summary>
		class MemberNode : FieldListNodeBase {
			readonly XtraReport report;
			readonly bool hasChildren;
			public MemberNode(XtraReport report, object owner, FieldListNodeBase parent, object dataSource, string dataMember, string displayName, TypeSpecifics typeSpecifics, bool hasChildren)
				: base(owner, parent, dataSource, dataMember, displayName, typeSpecifics) {
				this.report = report;
				this.hasChildren = hasChildren;
			}
			protected override IEnumerable<FieldListNodeBase> CreateChildren() {
				return hasChildren ? GetMembers(report, this) : Enumerable.Empty<FieldListNodeBase>();
			}
		}
	}
}
