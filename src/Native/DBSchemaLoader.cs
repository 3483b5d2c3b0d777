/*
 * Loads a database schema for the tables that a structured query references. The wizard's UI data
 * loader does the loading, so waiting and errors go through the supplied activator and handler.
 * Custom SQL queries yield null.
 */
using System.Linq;
using DevExpress.DataAccess.Sql;
using DevExpress.DataAccess.Wizard.Presenters;
using DevExpress.DataAccess.Wizard.Services;
using DevExpress.DataAccess.Wizard.Views;
using DevExpress.XtraReports.UI;

namespace DevExpress.Xpf.Reports.UserDesigner.Native {
	internal static class DBSchemaLoader {
		internal static DBSchema Load(SqlDataSource dataSource, SqlQuery query, IWaitFormActivator waitFormActivator, DevExpress.DataAccess.Wizard.Services.IExceptionHandler exceptionHandler) {
			DBSchema schema = null;
			// Custom SQL has no table list to draw from, so no schema is loaded and null is
			// returned.
			if(!(query is CustomSqlQuery)) {
				var dataLoader = new DevExpress.DataAccess.Wizard.UIDataLoader(waitFormActivator, exceptionHandler);
				// Stays empty when the query is neither a select nor a table query, and the loader
				// is then called with no table names.
				string[] tables = new string[0];
				var selectQuery = query as SelectQuery;
				if(selectQuery != null) {
					tables = selectQuery.Tables.Select(t => t.Name).ToArray();
				}
				else {
					var tableQuery = query as TableQuery;
					if(tableQuery != null) {
						tables = tableQuery.Tables.Select(t => t.Name).ToArray();
					}
				}
				var schemaProvider = new DBSchemaProviderEx();
				schema = dataLoader.LoadSchema(schemaProvider, dataSource.Connection, tables);
			}
			return schema;
		}
	}
}
