/*
 * Builds the field list of a report: one node per data source of the report (optionally counting
 * pivot grids as data sources) and one for its parameters, each with the members and fields of its
 * schema below it, read through the data browsing properties provider. GetNoneNode gives the
 * "(none)" entry that clears a binding.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using DevExpress.Data.Browsing;
using DevExpress.Data.Browsing.Design;
using DevExpress.XtraReports.Native;
using DevExpress.XtraReports.UI;

namespace DevExpress.Xpf.Reports.UserDesigner.FieldList {
	public static class FieldListDataSource {
		public const string NoneNodeName = "(none)";
		public static IEnumerable<FieldListNodeBase> GetDataSources(XtraReport report, object owner, bool considerPivotGridAsDataSource) {
			DevExpress.Utils.Guard.ArgumentNotNull(report, "report");
			var nodes = new List<FieldListNodeBase>();
			foreach(object dataSource in DataSourcesCollector.GetDataSources(report, considerPivotGridAsDataSource))
				nodes.Add(new DataSourceNode(owner, dataSource, GetDataSourceName(dataSource), TypeSpecifics.ListSource));
			nodes.Add(new DataSourceNode(owner, report.ParametersDataSource, "Parameters", TypeSpecifics.ListOfParameters));
			return nodes;
		}
		public static FieldListNodeBase GetNoneNode() {
			return new MemberNode(null, null, null, string.Empty, NoneNodeName, TypeSpecifics.None, false);
		}
		static string GetDataSourceName(object dataSource) {
			var component = dataSource as IComponent;
			if(component != null && component.Site != null && !string.IsNullOrEmpty(component.Site.Name))
				return component.Site.Name;
			return dataSource.GetType().Name;
		}
		/// <summary>
		/// Lists and complex properties become members with children of their own; other
		/// properties become fields typed by their value type.
		/// </summary>
		static IEnumerable<FieldListNodeBase> GetMembers(FieldListNodeBase parent) {
			if(parent.DataSource == null)
				return Enumerable.Empty<FieldListNodeBase>();
			IPropertyDescriptor[] properties = null;
			var provider = new PropertiesProvider(new DataContext(), null);
			try {
				provider.GetListItemProperties(parent.DataSource, parent.DataMember, (s, e) => properties = e.Properties);
			} finally {
				((IDisposable)provider).Dispose();
			}
			return (properties ?? new IPropertyDescriptor[0]).Select(x => (FieldListNodeBase)new MemberNode(parent.Owner, parent, parent.DataSource,
				string.IsNullOrEmpty(parent.DataMember) ? x.Name : parent.DataMember + "." + x.Name, x.DisplayName, GetTypeSpecifics(x), x.IsListType || x.IsComplex)).ToArray();
		}
		static TypeSpecifics GetTypeSpecifics(IPropertyDescriptor property) {
			if(property.IsListType)
				return TypeSpecifics.List;
			if(property.IsComplex)
				return TypeSpecifics.DataMember;
			var type = Nullable.GetUnderlyingType(property.PropertyType) ?? property.PropertyType;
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
			if(type != null && type.IsPrimitive && type != typeof(char) && type != typeof(IntPtr) && type != typeof(UIntPtr))
				return TypeSpecifics.Integer;
			return TypeSpecifics.Default;
		}
		class DataSourceNode : FieldListNodeBase {
			public DataSourceNode(object owner, object dataSource, string displayName, TypeSpecifics typeSpecifics)
				: base(owner, null, dataSource, string.Empty, displayName, typeSpecifics) {
			}
			public override bool IsDataSourceNode { get { return true; } }
			protected override IEnumerable<FieldListNodeBase> CreateChildren() {
				return GetMembers(this);
			}
		}
		class MemberNode : FieldListNodeBase {
			readonly bool hasChildren;
			public MemberNode(object owner, FieldListNodeBase parent, object dataSource, string dataMember, string displayName, TypeSpecifics typeSpecifics, bool hasChildren)
				: base(owner, parent, dataSource, dataMember, displayName, typeSpecifics) {
				this.hasChildren = hasChildren;
			}
			protected override IEnumerable<FieldListNodeBase> CreateChildren() {
				return hasChildren ? GetMembers(this) : Enumerable.Empty<FieldListNodeBase>();
			}
		}
	}
}
