// Plain stand-in for the framework's data source wizard services, models and helpers, written from the library's calls.
using System;
using System.Collections.Generic;
using System.Linq;
using DevExpress.Data;
using DevExpress.DataAccess.Sql;

namespace DevExpress.DataAccess.Wizard.Services {
    public interface IParameterService {
        bool CanCreateParameters { get; }
        string AddParameterString { get; }
        string CreateParameterString { get; }
        IEnumerable<IParameter> Parameters { get; }
        IParameter CreateParameter(Type type);
        void AddParameter(IParameter parameter);
    }
    public interface IExceptionHandler { void HandleException(Exception exception); }
    public interface IWaitFormActivator { }
    public interface IConnectionProviderService { }
    /// <summary>
    /// This stub's validator is empty, so no custom query is checked. The framework's data access
    /// wizard checks a custom SQL query's text before it accepts the query.
    /// </summary>
    public class CustomQueryValidator { }
    public interface IConnectionStorageService { void SaveConnection(string connectionName, SqlDataConnection connection); }
}

namespace DevExpress.DataAccess.Native.Sql {
    using DevExpress.DataAccess.ConnectionParameters;
    public interface IDataConnectionParametersService { }
    public static class DBSchemaProviderExFactory {
        public static IDBSchemaProviderEx GetIDBSchemaProviderEx(DBSchemaProvider provider, IDBSchemaProviderEx providerEx) { return providerEx; }
    }
    public static class ExternalParameterHelper {
        public static string GenerateParameterName(Func<string, bool> isNameUsed) {
            for(int i = 1; ; i++) { string name = "parameter" + i; if(!isNameUsed(name)) return name; }
        }
    }
    public static class SqlQueryHelper {
        // The rows the query returns from its database (a table of them), or null when the database or the query fails: the context's handler is told why.
        public static object LoadPreviewData(Wizard.Native.PreviewContext context) {
            if(context.Query == null || !Wizard.Native.ConnectionHelper.OpenConnection(context.Connection, context.ConnectionExceptionHandler, context.WaitFormActivator, context.ConnectionParametersService))
                return null;
            try {
                return new DBSchemaProviderEx().LoadData(context.Connection, context.Query);
            } catch(Exception e) when(e is System.Data.Common.DbException || e is InvalidOperationException || e is NotSupportedException) {
                context.LoaderExceptionHandler?.HandleException(e);
                return null;
            }
        }
    }
    public static class ParametersEvaluator {
        public static IEnumerable<IParameter> EvaluateParameters(IEnumerable<IParameter> sourceParameters, IEnumerable<IParameter> parameters) { return parameters; }
    }
}

namespace DevExpress.DataAccess.Native.Sql.QueryBuilder {
    using DevExpress.Xpo.DB;
    public class FilterModel {
        public FilterModel(string filterString, IEnumerable<QueryParameter> parameters) { FilterString = filterString; Parameters = parameters; }
        public string FilterString { get; set; }
        public IEnumerable<QueryParameter> Parameters { get; private set; }
    }
    public class FilterPresenter<TModel, TView> where TModel : FilterModel where TView : DevExpress.Xpf.DataAccess.Native.FiltersView {
        public FilterPresenter(TModel model, TView view, SelectQuery query, IDictionary<string, DBTable> tables) { Model = model; View = view; Query = query; Tables = tables; }
        public TModel Model { get; private set; }
        public TView View { get; private set; }
        public SelectQuery Query { get; private set; }
        public IDictionary<string, DBTable> Tables { get; private set; }
        public virtual void InitView() { View.FilterString = Model.FilterString; }
    }
    public class ParameterCreatedEventArgs : EventArgs {
        public ParameterCreatedEventArgs(QueryParameter parameter) { Parameter = parameter; }
        public QueryParameter Parameter { get; private set; }
    }
    public static class GroupFilterPatcher {
        public static string PrependTableNames(string filterString, SelectQuery query) { return filterString; }
        public static string CutOffTableNames(string filterString, SelectQuery query) { return filterString; }
        public static IEnumerable<DBTable> GetVirtualSchema(SelectQuery query, DBSchema schema, IEnumerable<IParameter> parameters) {
            if(schema == null) return Enumerable.Empty<DBTable>();
            var names = new HashSet<string>(query.Tables.Select(x => x.Name));
            return schema.Tables.Concat(schema.Views).Where(x => names.Contains(x.Name));
        }
    }
}

namespace DevExpress.DataAccess.Native {
    public class PrefixNameGenerator {
        readonly string prefix, separator; readonly int start;
        public PrefixNameGenerator(string prefix, string separator, int start) { this.prefix = prefix; this.separator = separator; this.start = start; }
        public string GenerateName(Func<string, bool> isNameUsed) {
            for(int i = start; ; i++) { string name = prefix + separator + i; if(!isNameUsed(name)) return name; }
        }
    }
}

namespace DevExpress.DataAccess.Native.EntityFramework {
    using DevExpress.DataAccess.EntityFramework;
    using DevExpress.DataAccess.Wizard.Services;
    public static class EFPreviewHelper {
        /// <summary>
        /// This stub always returns null, so no rows are ever previewed for a stored procedure. The
        /// framework's data source wizard instead shows the rows that the stored procedure returns
        /// in its preview.
        /// </summary>
        public static object GetPreviewData(EFConnection connection, EFStoredProcedureInfo storedProcedure, IEnumerable<IParameter> parameters, IExceptionHandler exceptionHandler, IWaitFormActivator waitFormActivator) { return null; }
    }
}

namespace DevExpress.DataAccess.Wizard {
    using DevExpress.DataAccess.Wizard.Services;
    public class UIDataLoader {
        public UIDataLoader(IWaitFormActivator waitFormActivator, IExceptionHandler exceptionHandler) { WaitFormActivator = waitFormActivator; ExceptionHandler = exceptionHandler; }
        public IWaitFormActivator WaitFormActivator { get; private set; }
        public IExceptionHandler ExceptionHandler { get; private set; }
        public DBSchema LoadSchema(IDBSchemaProviderEx schemaProvider, SqlDataConnection connection, string[] tables) { return (schemaProvider as DBSchemaProviderEx ?? new DBSchemaProviderEx()).GetSchema(connection, tables); }
    }
    public class DataComponentCreator {
        public static void SaveConnectionIfShould(DevExpress.DataAccess.Wizard.Model.IDataComponentModelWithConnection model, IConnectionStorageService connectionStorageService) {
            if(model != null && connectionStorageService != null && model.DataConnection != null) connectionStorageService.SaveConnection(model.ConnectionName, model.DataConnection);
        }
        public virtual IDataComponent CreateDataComponent(DevExpress.DataAccess.Wizard.Model.IDataSourceModel model) {
            var sqlModel = model as DevExpress.DataAccess.Wizard.Model.ISqlDataSourceModel;
            if(sqlModel == null || sqlModel.DataConnection == null && sqlModel.Query == null) return null;
            var dataSource = new SqlDataSource(sqlModel.ConnectionName) { Connection = sqlModel.DataConnection };
            if(sqlModel.Query != null) dataSource.Queries.Add(sqlModel.Query);
            foreach(var query in sqlModel.Queries.Where(x => x != sqlModel.Query)) dataSource.Queries.Add(query);
            foreach(var relation in sqlModel.Relations) dataSource.Relations.Add(relation);
            return dataSource;
        }
    }
}

namespace DevExpress.DataAccess.Wizard.Native {
    using DevExpress.DataAccess.Native.Sql;
    using DevExpress.DataAccess.Wizard.Services;
    public static class ConnectionHelper {
        public static bool OpenConnection(object connection, IExceptionHandler exceptionHandler, IWaitFormActivator waitFormActivator) { return OpenConnection(connection, exceptionHandler, waitFormActivator, null); }
        // Whether the connection's database opens.
        public static bool OpenConnection(object connection, IExceptionHandler exceptionHandler, IWaitFormActivator waitFormActivator, IDataConnectionParametersService connectionParametersService) {
            var sqlConnection = connection as SqlDataConnection;
            if(sqlConnection == null)
                return connection != null;
            try {
                sqlConnection.Open().Dispose();
                return true;
            } catch(Exception e) when(e is System.Data.Common.DbException || e is InvalidOperationException || e is ArgumentException) {
                exceptionHandler?.HandleException(e);
                return false;
            }
        }
    }
    public class PreviewContext {
        public PreviewContext(SqlQuery query, SqlDataConnection connection, IEnumerable<IParameter> parameters, IDataConnectionParametersService connectionParametersService, IDBSchemaProviderEx schemaProvider,
            CustomQueryValidator customQueryValidator, IWaitFormActivator waitFormActivator, IExceptionHandler exceptionHandler, IExceptionHandler connectionExceptionHandler, IExceptionHandler loaderExceptionHandler) {
            Query = query; Connection = connection; Parameters = parameters; ConnectionParametersService = connectionParametersService; SchemaProvider = schemaProvider;
            CustomQueryValidator = customQueryValidator; WaitFormActivator = waitFormActivator; ExceptionHandler = exceptionHandler; ConnectionExceptionHandler = connectionExceptionHandler; LoaderExceptionHandler = loaderExceptionHandler;
        }
        public SqlQuery Query { get; private set; }
        public SqlDataConnection Connection { get; private set; }
        public IEnumerable<IParameter> Parameters { get; private set; }
        public IDataConnectionParametersService ConnectionParametersService { get; private set; }
        public IDBSchemaProviderEx SchemaProvider { get; private set; }
        public CustomQueryValidator CustomQueryValidator { get; private set; }
        public IWaitFormActivator WaitFormActivator { get; private set; }
        public IExceptionHandler ExceptionHandler { get; private set; }
        public IExceptionHandler ConnectionExceptionHandler { get; private set; }
        public IExceptionHandler LoaderExceptionHandler { get; private set; }
    }
}

namespace DevExpress.DataAccess.Wizard.Model {
    public interface IDataComponentModel { object DataSchema { get; set; } }
    public interface IDataComponentModelWithConnection : IDataComponentModel { string ConnectionName { get; set; } SqlDataConnection DataConnection { get; set; } }
    // A data source of several queries (a multi-query wizard's) has them all in Queries, and their relations; Query is the one a report shows.
    public interface ISqlDataSourceModel : IDataComponentModelWithConnection { SqlQuery Query { get; set; } List<SqlQuery> Queries { get; } MasterDetailInfoCollection Relations { get; } }
    public interface IDataSourceModel : ISqlDataSourceModel { }
    public class DataSourceModel : IDataSourceModel {
        public object DataSchema { get; set; }
        public string ConnectionName { get; set; }
        public SqlDataConnection DataConnection { get; set; }
        public SqlQuery Query { get; set; }
        public List<SqlQuery> Queries { get; } = new List<SqlQuery>();
        public MasterDetailInfoCollection Relations { get; } = new MasterDetailInfoCollection();
    }
}

namespace DevExpress.DataAccess.Wizard.Presenters {
    using DevExpress.Data.WizardFramework;
    // The query page: a table of the model's database (listed on Begin), or the SQL text of a custom query; Commit puts the query and its columns in the model.
    public class ConfigureQueryPage<TModel> : DevExpress.Mvvm.BindableBase, IWizardPage<TModel> where TModel : DevExpress.DataAccess.Wizard.Model.IDataSourceModel {
        public TModel Model { get; set; }
        public IEnumerable<string> Tables { get { return GetProperty(() => Tables); } private set { SetProperty(() => Tables, value); } }
        public string Table { get { return GetProperty(() => Table); } set { SetProperty(() => Table, value, () => Changed?.Invoke(this, EventArgs.Empty)); } }
        public string Sql { get { return GetProperty(() => Sql); } set { SetProperty(() => Sql, value, () => Changed?.Invoke(this, EventArgs.Empty)); } }
        public bool FinishEnabled { get { return !string.IsNullOrEmpty(Table) || !string.IsNullOrWhiteSpace(Sql); } }
        public bool MoveNextEnabled { get { return false; } }
        public object PageContent { get { return this; } }
        public event EventHandler Changed;
        public event EventHandler<WizardPageErrorEventArgs> Error;
        public void Begin() {
            try {
                var schema = new DBSchemaProviderEx().GetSchema(Model.DataConnection ?? new SqlDataConnection(), null);
                Tables = schema.Tables.Concat(schema.Views).Select(x => x.Name).ToArray();
            } catch(Exception e) when(e is System.Data.Common.DbException || e is InvalidOperationException || e is ArgumentException) {
                Tables = new string[0];
                Error?.Invoke(this, new WizardPageErrorEventArgs(e.Message));
            }
            Table = (Model.Query as SelectQuery)?.Tables.Select(x => x.Name).FirstOrDefault();
            Sql = (Model.Query as CustomSqlQuery)?.Sql;
        }
        public void Commit() {
            SqlQuery query;
            if(!string.IsNullOrWhiteSpace(Sql))
                query = new CustomSqlQuery { Name = "Query", Sql = Sql };
            else {
                var select = new SelectQuery(Table);
                select.Tables.Add(new Table { Name = Table });
                query = select;
            }
            var dataSchema = new DevExpress.DataAccess.Native.Data.DataView(new DevExpress.DataAccess.Native.Data.SelectStatementResultRow[0]);
            dataSchema.ColumnDescriptors.AddRange(new DBSchemaProviderEx().GetResultColumns(Model.DataConnection, query).Select(x => ResultSet.CreateProperty(x.Name, x.Type)));
            Model.Query = query;
            Model.DataSchema = dataSchema;
        }
        public Type GetNextPageType() { return null; }
        public bool Validate(out string errorMessage) {
            errorMessage = null;
            try {
                if(!string.IsNullOrWhiteSpace(Sql))
                    new DBSchemaProviderEx().GetResultColumns(Model.DataConnection, new CustomSqlQuery { Sql = Sql });
            } catch(Exception e) when(e is System.Data.Common.DbException || e is InvalidOperationException) {
                errorMessage = e.Message;
            }
            return errorMessage == null;
        }
    }
}

namespace DevExpress.DataAccess.Wizard.Presenters {
    using DevExpress.Data.WizardFramework;
    using DevExpress.XtraReports.Wizards.Views;
    // The new data source's page: a database by provider and connection string (Connect lists its tables and views; a failed
    // connection reports its message) and the table the data source queries; Commit puts the connection, the query and its columns in the model.
    public class ChooseConnectionPage<TModel> : IWizardPage<TModel> where TModel : DevExpress.DataAccess.Wizard.Model.IDataSourceModel {
        readonly IChooseDataSourcePageView view;
        DBSchema schema;
        public ChooseConnectionPage(IChooseDataSourcePageView view) {
            this.view = view;
            view.ConnectClicked += (s, e) => Connect();
            view.TableChanged += (s, e) => Changed?.Invoke(this, EventArgs.Empty);
        }
        public TModel Model { get; set; }
        SqlDataConnection Connection { get { return new SqlDataConnection("Connection", new DevExpress.DataAccess.ConnectionParameters.ConnectionStringParameters(view.Provider, view.ConnectionString)); } }
        DevExpress.Xpo.DB.DBTable Table { get { return schema == null ? null : schema.Tables.Concat(schema.Views).FirstOrDefault(x => x.Name == view.Table); } }
        public bool FinishEnabled { get { return Table != null; } }
        public bool MoveNextEnabled { get { return false; } }
        public object PageContent { get { return view; } }
        public event EventHandler Changed;
        public event EventHandler<WizardPageErrorEventArgs> Error;
        public void Begin() { }
        void Connect() {
            string error = null;
            try {
                schema = new DBSchemaProviderEx().GetSchema(Connection, null);
            } catch(Exception e) when(e is System.Data.Common.DbException || e is InvalidOperationException || e is ArgumentException) {
                schema = null;
                error = e.Message;
            }
            Error?.Invoke(this, new WizardPageErrorEventArgs(error));
            view.Tables = schema == null ? new string[0] : schema.Tables.Concat(schema.Views).Select(x => x.Name).ToArray();
            view.Table = view.Tables.FirstOrDefault();
            Changed?.Invoke(this, EventArgs.Empty);
        }
        public void Commit() {
            var table = Table;
            var query = new SelectQuery(table.Name);
            query.Tables.Add(new Table { Name = table.Name });
            var dataSchema = new DevExpress.DataAccess.Native.Data.DataView(new DevExpress.DataAccess.Native.Data.SelectStatementResultRow[0]);
            dataSchema.ColumnDescriptors.AddRange(table.Columns.Select(x => ResultSet.CreateProperty(x.Name, x.Type)));
            Model.DataConnection = Connection;
            Model.ConnectionName = Model.DataConnection.Name;
            Model.Query = query;
            Model.DataSchema = dataSchema;
        }
        public Type GetNextPageType() { return null; }
        public bool Validate(out string errorMessage) { errorMessage = null; return true; }
    }
}

namespace DevExpress.DataAccess.UI.Wizard {
    [Flags] public enum SqlDataProviders { None = 0, MsSqlServer = 1, Others = 2, All = 3 }
    public class SqlWizardSettings { public bool EnableCustomSql { get; set; } public bool MultiQueryWizard { get; set; } public SqlDataProviders AvailableDataProviders { get; set; } = SqlDataProviders.All; }
}

namespace DevExpress.DataAccess.UI.Localization {
    public enum DataAccessUIStringId { PreviewDataWindowCaption, PreviewResultTitle }
    // English defaults of the preview windows' titles.
    public static class DataAccessUILocalizer {
        static readonly Dictionary<DataAccessUIStringId, string> strings = new Dictionary<DataAccessUIStringId, string> {
            { DataAccessUIStringId.PreviewDataWindowCaption, "Data Preview" },
            { DataAccessUIStringId.PreviewResultTitle, "Query Result" },
        };
        public static string GetString(DataAccessUIStringId id) { string value; return strings.TryGetValue(id, out value) ? value : id.ToString(); }
    }
}

namespace DevExpress.DataAccess.Native.Data {
    using System.ComponentModel;
    public class SelectStatementResultRow { }
    public class DataView {
        public DataView(SelectStatementResultRow[] rows) { Rows = rows; }
        public SelectStatementResultRow[] Rows { get; private set; }
        public List<PropertyDescriptor> ColumnDescriptors { get; } = new List<PropertyDescriptor>();
    }
}

namespace DevExpress.DataAccess.Native.ExpressionEditor {
    public class CategoryNode {
        public CategoryNode(string category) { Category = category; }
        public string Category { get; private set; }
    }
}
