/*
 * Exposes a data source's queries to the property grid under the name EditableQueries by wrapping
 * the component in an XRSqlQueryCollection, while the base collection descriptor handles the rest.
 */
using System.ComponentModel;
using DevExpress.DataAccess.Sql;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram.Native;
namespace DevExpress.Xpf.Reports.UserDesigner.Native {
	public class EditableQueriesPropertyDescriptor : EditableCollectionPropertyDescriptor {
		public EditableQueriesPropertyDescriptor(PropertyDescriptor baseDescriptor) : base(baseDescriptor) { }
		public override string Name { get { return "EditableQueries"; } }
		public override System.Type PropertyType { get { return typeof(XRSqlQueryCollection); } }
		public override object GetValue(object component) {
			// A new wrapper is built on every read, and the cast throws for any component that is
			// not a SqlDataSource.
			return new XRSqlQueryCollection((SqlDataSource)component);
		}
	}
}
