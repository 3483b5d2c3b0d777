/*
 * Checks, before a query editor opens, that the query's SQL data source has a connection to work
 * with: one set on the data source, or one named in the application's connection strings. The
 * connection is returned; without one the user is told why and null is returned.
 */
using DevExpress.DataAccess.Sql;
using DevExpress.Mvvm;

namespace DevExpress.Xpf.Reports.UserDesigner.Editors {
	public static class SlqDataSourceConnectionValidator {
		public static SqlDataConnection ValidateConnection(SqlDataSource dataSource, IMessageBoxService messageBoxService) {
			if(dataSource != null) {
				if(dataSource.Connection != null && (dataSource.Connection.ConnectionParameters != null || !string.IsNullOrEmpty(dataSource.Connection.Name)))
					return dataSource.Connection;
				if(dataSource.ConnectionParameters != null || !string.IsNullOrEmpty(dataSource.ConnectionName))
					return dataSource.Connection = new SqlDataConnection(dataSource.ConnectionName, dataSource.ConnectionParameters);
			}
			if(messageBoxService != null)
				messageBoxService.ShowMessage("The data source has no connection. Configure the connection of the data source first.", "Error", MessageButton.OK, MessageIcon.Error);
			return null;
		}
	}
}
