// Plain stand-in for the framework's data access types (data sources, SQL queries, schema), written from the library's calls.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Linq;
using DevExpress.Data;

namespace DevExpress.DataAccess {
    public interface IDataComponent : IComponent { string Name { get; set; } string DataMember { get; } }
    public abstract class DataSourceParameterBase : IParameter {
        protected DataSourceParameterBase() { }
        protected DataSourceParameterBase(string name, Type type, object value) { Name = name; Type = type; Value = value; }
        public string Name { get; set; }
        public Type Type { get; set; }
        public object Value { get; set; }
        public static IParameter FromIParameter(IParameter parameter) { return parameter == null ? null : new Sql.QueryParameter(parameter.Name, parameter.Type, parameter.Value); }
    }
    public abstract class DataComponentBase : DevExpress.XtraReports.UI.NamedComponent, IDataComponent, IServiceContainer {
        readonly ServiceContainer services = new ServiceContainer();
        public virtual string DataMember { get { return null; } }
        public T GetService<T>() where T : class { return (T)services.GetService(typeof(T)); }
        protected override object GetService(Type service) { return services.GetService(service) ?? base.GetService(service); }
        object IServiceProvider.GetService(Type serviceType) { return GetService(serviceType); }
        public void AddService(Type serviceType, object serviceInstance) { services.AddService(serviceType, serviceInstance); }
        public void AddService(Type serviceType, object serviceInstance, bool promote) { services.AddService(serviceType, serviceInstance, promote); }
        public void AddService(Type serviceType, ServiceCreatorCallback callback) { services.AddService(serviceType, callback); }
        public void AddService(Type serviceType, ServiceCreatorCallback callback, bool promote) { services.AddService(serviceType, callback, promote); }
        public void RemoveService(Type serviceType) { services.RemoveService(serviceType); }
        public void RemoveService(Type serviceType, bool promote) { services.RemoveService(serviceType, promote); }
    }
}

namespace DevExpress.DataAccess.ConnectionParameters {
    using System.Data.Common;
    public abstract class DataConnectionParametersBase { }
    // A database by its ADO.NET provider ("SQLite", or an invariant name registered with DbProviderFactories) and connection string.
    public class ConnectionStringParameters : DataConnectionParametersBase {
        public ConnectionStringParameters() { }
        public ConnectionStringParameters(string provider, string connectionString) { Provider = provider; ConnectionString = connectionString; }
        public string Provider { get; set; }
        public string ConnectionString { get; set; }
        public DbConnection CreateConnection() {
            DbProviderFactory factory = string.Equals(Provider, "SQLite", StringComparison.OrdinalIgnoreCase) ? Microsoft.Data.Sqlite.SqliteFactory.Instance : DbProviderFactories.GetFactory(Provider);
            DbConnection connection = factory.CreateConnection();
            connection.ConnectionString = ConnectionString;
            return connection;
        }
    }
}

namespace DevExpress.DataAccess.Sql {
    using DevExpress.DataAccess.ConnectionParameters;
    using DevExpress.Xpo.DB;
    public class QueryParameter : DataSourceParameterBase {
        public QueryParameter() { }
        public QueryParameter(string name, Type type, object value) : base(name, type, value) { }
        public QueryParameter(QueryParameter source) : base(source.Name, source.Type, source.Value) { }
        public static new QueryParameter FromIParameter(IParameter parameter) { return parameter == null ? null : new QueryParameter(parameter.Name, parameter.Type, parameter.Value); }
    }
    public class QueryParameterCollection : List<QueryParameter> { }
    public abstract class SqlQuery {
        protected SqlQuery() { }
        protected SqlQuery(string name) { Name = name; }
        public string Name { get; set; }
        public QueryParameterCollection Parameters { get; private set; } = new QueryParameterCollection();
        public SqlDataSource DataSource { get; internal set; }
        public SqlQuery Clone() {
            var clone = (SqlQuery)MemberwiseClone();
            clone.Parameters = new QueryParameterCollection();
            clone.Parameters.AddRange(Parameters);
            clone.CopyCollections();
            return clone;
        }
        protected virtual void CopyCollections() { }
    }
    public class Table { public string Name { get; set; } public string Alias { get; set; } public string ActualName { get { return string.IsNullOrEmpty(Alias) ? Name : Alias; } } }
    public class SelectQuery : SqlQuery {
        public SelectQuery() { }
        public SelectQuery(string name) : base(name) { }
        public List<Table> Tables { get; private set; } = new List<Table>();
        protected override void CopyCollections() { Tables = new List<Table>(Tables); }
        public string FilterString { get; set; }
        public string GroupFilterString { get; set; }
    }
    public class TableInfo { public string Name { get; set; } }
    public class TableQuery : SqlQuery { public List<TableInfo> Tables { get; private set; } = new List<TableInfo>(); protected override void CopyCollections() { Tables = new List<TableInfo>(Tables); } }
    public class CustomSqlQuery : SqlQuery { public string Sql { get; set; } }
    public class StoredProcQuery : SqlQuery { public string StoredProcName { get; set; } }
    public class SqlQueryCollection : Collection<SqlQuery> {
        public SqlQueryCollection(SqlDataSource dataSource) { DataSource = dataSource; }
        public SqlDataSource DataSource { get; private set; }
        public SqlQuery this[string name] { get { return this.FirstOrDefault(x => x.Name == name); } }
        public string GenerateUniqueName(SqlQuery query) {
            string baseName = string.IsNullOrEmpty(query.Name) ? "Query" : query.Name;
            if(!this.Any(x => x != query && x.Name == baseName)) return baseName;
            for(int i = 1; ; i++) { string name = baseName + "_" + i; if(!this.Any(x => x != query && x.Name == name)) return name; }
        }
        protected override void InsertItem(int index, SqlQuery item) { base.InsertItem(index, item); if(item != null) item.DataSource = DataSource; }
        protected override void SetItem(int index, SqlQuery item) { base.SetItem(index, item); if(item != null) item.DataSource = DataSource; }
    }
    public class MasterDetailInfo {
        public MasterDetailInfo() { }
        public MasterDetailInfo(string masterQueryName, string detailQueryName) { MasterQueryName = masterQueryName; DetailQueryName = detailQueryName; }
        string name;
        public string MasterQueryName { get; set; }
        public string DetailQueryName { get; set; }
        public string Name { get { return name ?? MasterQueryName + DetailQueryName; } set { name = value; } }
        public bool HasCustomName { get { return name != null; } }
        public List<RelationColumnInfo> KeyColumns { get; } = new List<RelationColumnInfo>();
    }
    // A pair of key columns of a relation: the master query's column and the detail query's.
    public class RelationColumnInfo {
        public RelationColumnInfo(string parentKeyColumn, string nestedKeyColumn) { ParentKeyColumn = parentKeyColumn; NestedKeyColumn = nestedKeyColumn; }
        public string ParentKeyColumn { get; private set; }
        public string NestedKeyColumn { get; private set; }
    }
    public class MasterDetailInfoCollection : Collection<MasterDetailInfo> { }
    public class ConnectionOptions { public bool CloseConnection { get; set; } = true; public int? CommandTimeout { get; set; } }
    public class SqlDataConnection {
        public SqlDataConnection() { }
        public SqlDataConnection(string name, DataConnectionParametersBase connectionParameters) { Name = name; ConnectionParameters = connectionParameters; }
        public string Name { get; set; }
        public DataConnectionParametersBase ConnectionParameters { get; set; }
        public System.Data.Common.DbConnection Open() {
            var parameters = ConnectionParameters as ConnectionStringParameters;
            if(parameters == null)
                throw new InvalidOperationException("The connection " + Name + " names no provider and connection string.");
            var connection = parameters.CreateConnection();
            connection.Open();
            return connection;
        }
    }
    public class DBSchema {
        public DBSchema() : this(new DBTable[0], new DBTable[0]) { }
        public DBSchema(DBTable[] tables, DBTable[] views) { Tables = tables; Views = views; }
        public DBTable[] Tables { get; private set; }
        public DBTable[] Views { get; private set; }
    }
    public interface IDBSchemaProviderEx { }
    // Reads tables, views and result columns from the database itself.
    public class DBSchemaProviderEx : IDBSchemaProviderEx {
        // The database's tables and views; those named (all, where none are) come with their columns and, in SQLite, their foreign keys.
        public DBSchema GetSchema(SqlDataConnection connection, string[] tables) {
            using(var db = connection.Open()) {
                var names = GetTableNames(db);
                Func<bool, DBTable[]> load = views => names.Where(x => x.Value == views).Select(x => new DBTable(x.Key)).ToArray();
                var schema = new DBSchema(load(false), load(true));
                foreach(var table in schema.Tables.Concat(schema.Views).Where(x => tables == null || tables.Length == 0 || tables.Contains(x.Name))) {
                    table.Columns.AddRange(ReadColumns(db, "SELECT * FROM " + Quote(table.Name), null));
                    if(db is Microsoft.Data.Sqlite.SqliteConnection)
                        table.ForeignKeys.AddRange(ReadForeignKeys(db, table.Name));
                }
                return schema;
            }
        }
        static List<DBForeignKey> ReadForeignKeys(System.Data.Common.DbConnection db, string tableName) {
            var keys = new List<DBForeignKey>();
            using(var command = db.CreateCommand()) {
                command.CommandText = "SELECT k.id, k.\"table\", k.\"from\", COALESCE(k.\"to\", (SELECT c.name FROM pragma_table_info(k.\"table\") c WHERE c.pk = k.seq + 1)) FROM pragma_foreign_key_list(@table) k ORDER BY k.id, k.seq";
                var parameter = command.CreateParameter();
                parameter.ParameterName = "@table";
                parameter.Value = tableName;
                command.Parameters.Add(parameter);
                using(var reader = command.ExecuteReader())
                    for(long id = -1; reader.Read(); ) {
                        if(reader.GetInt64(0) != id)
                            keys.Add(new DBForeignKey { PrimaryKeyTable = reader.GetString(1) });
                        id = reader.GetInt64(0);
                        keys[keys.Count - 1].Columns.Add(reader.GetString(2));
                        keys[keys.Count - 1].PrimaryKeyTableKeyColumns.Add(reader.GetString(3));
                    }
            }
            return keys;
        }
        // The columns a query returns: its tables' columns, or those its SQL yields.
        public DBColumn[] GetResultColumns(SqlDataConnection connection, SqlQuery query) {
            var custom = query as CustomSqlQuery;
            if(custom != null) {
                using(var db = connection.Open())
                    return ReadColumns(db, custom.Sql, custom.Parameters).ToArray();
            }
            var tables = query is SelectQuery ? ((SelectQuery)query).Tables.Select(x => x.Name) : query is TableQuery ? ((TableQuery)query).Tables.Select(x => x.Name) : Enumerable.Empty<string>();
            var schema = GetSchema(connection, tables.ToArray());
            return tables.SelectMany(x => schema.Tables.Concat(schema.Views).Where(t => t.Name == x).SelectMany(t => t.Columns)).GroupBy(x => x.Name).Select(x => x.First()).ToArray();
        }
        // The rows a query returns, its parameters passed: its SQL, or all of its tables' rows (a query's filter is no SQL and is not applied).
        public System.Data.DataTable LoadData(SqlDataConnection connection, SqlQuery query) {
            var custom = query as CustomSqlQuery;
            var tables = query is SelectQuery ? ((SelectQuery)query).Tables.Select(x => x.Name) : query is TableQuery ? ((TableQuery)query).Tables.Select(x => x.Name) : Enumerable.Empty<string>();
            if(custom == null && !tables.Any())
                throw new NotSupportedException("The query " + query.Name + " names no table and no SQL.");
            using(var db = connection.Open())
            using(var command = CreateCommand(db, custom != null ? custom.Sql : "SELECT * FROM " + string.Join(", ", tables.Select(Quote)), query.Parameters))
            using(var reader = command.ExecuteReader()) {
                var table = new System.Data.DataTable(query.Name);
                table.Load(reader);
                return table;
            }
        }
        static System.Data.Common.DbCommand CreateCommand(System.Data.Common.DbConnection db, string sql, IEnumerable<QueryParameter> parameters) {
            var command = db.CreateCommand();
            command.CommandText = sql;
            foreach(var parameter in parameters ?? Enumerable.Empty<QueryParameter>()) {
                var dbParameter = command.CreateParameter();
                dbParameter.ParameterName = "@" + parameter.Name;
                dbParameter.Value = parameter.Value ?? DBNull.Value;
                command.Parameters.Add(dbParameter);
            }
            return command;
        }
        static List<KeyValuePair<string, bool>> GetTableNames(System.Data.Common.DbConnection db) {
            var names = new List<KeyValuePair<string, bool>>();
            if(db is Microsoft.Data.Sqlite.SqliteConnection) {
                using(var command = db.CreateCommand()) {
                    command.CommandText = "SELECT name, type FROM sqlite_master WHERE type IN ('table', 'view') AND name NOT LIKE 'sqlite_%' ORDER BY name";
                    using(var reader = command.ExecuteReader())
                        while(reader.Read())
                            names.Add(new KeyValuePair<string, bool>(reader.GetString(0), reader.GetString(1) == "view"));
                }
            } else {
                foreach(System.Data.DataRow row in db.GetSchema("Tables").Rows)
                    names.Add(new KeyValuePair<string, bool>((string)row["TABLE_NAME"], Convert.ToString(row["TABLE_TYPE"]).IndexOf("VIEW", StringComparison.OrdinalIgnoreCase) >= 0));
            }
            return names;
        }
        static string Quote(string name) { return "\"" + name.Replace("\"", "\"\"") + "\""; }
        static List<DBColumn> ReadColumns(System.Data.Common.DbConnection db, string sql, IEnumerable<QueryParameter> parameters) {
            using(var command = CreateCommand(db, sql, parameters)) {
                using(var reader = command.ExecuteReader(System.Data.CommandBehavior.SchemaOnly))
                    return Enumerable.Range(0, reader.FieldCount).Select(i => new DBColumn(reader.GetName(i), reader.GetFieldType(i))).ToList();
            }
        }
    }
    public class DBSchemaProvider { }
    /// <summary>
    /// This stub has no Fill method and loads no rows, so binding to it yields the query and
    /// relation lists with their columns but no data; the real SqlDataSource has Fill, which runs
    /// its queries and keeps their rows in the result set.
    /// </summary>
    public class SqlDataSource : DataComponentBase, IListSource {
        readonly Dictionary<string, object> resultSchemaParts = new Dictionary<string, object>();
        ResultSet resultSchema;
        // A list per query with the query's result columns: what the field list shows of the data source.
        [Browsable(false)]
        public ResultSet ResultSchema { get { if(resultSchema == null) RebuildResultSchema(); return resultSchema; } }
        bool IListSource.ContainsListCollection { get { return true; } }
        System.Collections.IList IListSource.GetList() { return ResultSchema; }
        public SqlDataSource() { Queries = new SqlQueryCollection(this); }
        public SqlDataSource(string connectionName) : this() { ConnectionName = connectionName; }
        public string ConnectionName { get; set; }
        public SqlDataConnection Connection { get; set; }
        public DataConnectionParametersBase ConnectionParameters { get; set; }
        public ConnectionOptions ConnectionOptions { get; } = new ConnectionOptions();
        public SqlQueryCollection Queries { get; private set; }
        public override string DataMember { get { return Queries.Count == 0 ? null : Queries[0].Name; } }
        public MasterDetailInfoCollection Relations { get; } = new MasterDetailInfoCollection();
        public IDictionary<string, object> ResultSchemaParts { get { return resultSchemaParts; } }
        // Each query's columns come from the database where the connection opens, else from the schema part set for the query.
        public void RebuildResultSchema() {
            var schema = new ResultSet();
            foreach(var relation in Relations)
                schema.Relations.Add(relation);
            foreach(var query in Queries)
                schema.Add(new ResultTable(query.Name, GetResultColumns(query)));
            resultSchema = schema;
        }
        IEnumerable<DBColumn> GetResultColumns(SqlQuery query) {
            var connection = Connection ?? (ConnectionParameters == null ? null : new SqlDataConnection(ConnectionName, ConnectionParameters));
            if(connection != null && connection.ConnectionParameters != null) {
                try {
                    return new DBSchemaProviderEx().GetResultColumns(connection, query);
                } catch(System.Data.Common.DbException) {
                } catch(InvalidOperationException) { }
            }
            object part;
            resultSchemaParts.TryGetValue(query.Name ?? string.Empty, out part);
            var view = part as DevExpress.DataAccess.Native.Data.DataView;
            IEnumerable<PropertyDescriptor> properties = view != null ? view.ColumnDescriptors : part is ITypedList ? ((ITypedList)part).GetItemProperties(null).Cast<PropertyDescriptor>() : Enumerable.Empty<PropertyDescriptor>();
            return properties.Select(x => new DBColumn(x.Name, x.PropertyType));
        }
        public void SetResultSchemaPart(string queryName, object schema) { if(queryName != null) resultSchemaParts[queryName] = schema; }
        public void RemoveResultSchemaPart(string queryName) { if(queryName != null) resultSchemaParts.Remove(queryName); }
        public void RenameResultSchemaPart(string oldName, string newName) {
            object schema;
            if(oldName == null || newName == null || !resultSchemaParts.TryGetValue(oldName, out schema)) return;
            resultSchemaParts.Remove(oldName);
            resultSchemaParts[newName] = schema;
        }
        public void UpdateRelations(string oldQueryName, string newQueryName) {
            foreach(var relation in Relations) {
                if(relation.MasterQueryName == oldQueryName) relation.MasterQueryName = newQueryName;
                if(relation.DetailQueryName == oldQueryName) relation.DetailQueryName = newQueryName;
            }
        }
    }
}

namespace DevExpress.DataAccess.Sql {
    using DevExpress.Xpo.DB;
    // A data source's result schema: one list per query, whose items have the query's columns.
    public class ResultTable {
        public ResultTable(string name, IEnumerable<DBColumn> columns) { Name = name; Columns = columns.ToArray(); }
        public string Name { get; private set; }
        public DBColumn[] Columns { get; private set; }
    }
    // A master query's items list the details of its relations.
    public class ResultSet : Collection<ResultTable>, ITypedList {
        public List<MasterDetailInfo> Relations { get; } = new List<MasterDetailInfo>();
        public PropertyDescriptorCollection GetItemProperties(PropertyDescriptor[] listAccessors) {
            if(listAccessors == null || listAccessors.Length == 0)
                return new PropertyDescriptorCollection(this.Select(x => new ListPropertyDescriptor(this, x.Name, new PropertyDescriptor[0])).ToArray());
            var table = this.FirstOrDefault(x => x.Name == listAccessors[0].Name);
            foreach(var accessor in listAccessors.Skip(1)) {
                var relation = table == null ? null : Relations.FirstOrDefault(x => x.MasterQueryName == table.Name && x.Name == accessor.Name);
                table = relation == null ? null : this.FirstOrDefault(x => x.Name == relation.DetailQueryName);
            }
            return table == null ? PropertyDescriptorCollection.Empty : new PropertyDescriptorCollection(table.Columns.Select(x => CreateProperty(x.Name, x.Type))
                .Concat(Relations.Where(x => x.MasterQueryName == table.Name).Select(x => new ListPropertyDescriptor(this, x.Name, listAccessors))).ToArray());
        }
        public static PropertyDescriptor CreateProperty(string name, Type type) { return new ResultPropertyDescriptor(name, type); }
        public string GetListName(PropertyDescriptor[] listAccessors) { return listAccessors == null || listAccessors.Length == 0 ? string.Empty : listAccessors[listAccessors.Length - 1].Name; }
        class ResultPropertyDescriptor : PropertyDescriptor {
            readonly Type type;
            public ResultPropertyDescriptor(string name, Type type) : base(name, null) { this.type = type; }
            public override Type ComponentType { get { return typeof(ResultTable); } }
            public override bool IsReadOnly { get { return true; } }
            public override Type PropertyType { get { return type; } }
            public override bool CanResetValue(object component) { return false; }
            /// <summary>
            /// In this stub every value reads as null and SetValue drops what it is given, because
            /// the result set here holds only column lists and no rows; the real data source's
            /// result set gives each field's value once the data source has been filled.
            /// </summary>
            public override object GetValue(object component) { return null; }
            public override void ResetValue(object component) { }
            public override void SetValue(object component, object value) { }
            public override bool ShouldSerializeValue(object component) { return false; }
        }
        // A query's or a relation's list: its items' properties are those of the result set at its path (a relation's, the detail query's columns and relations).
        class ListPropertyDescriptor : ResultPropertyDescriptor, ITypedList {
            readonly ResultSet owner;
            readonly PropertyDescriptor[] path;
            public ListPropertyDescriptor(ResultSet owner, string name, PropertyDescriptor[] parents) : base(name, typeof(System.Collections.IList)) { this.owner = owner; path = parents.Concat(new PropertyDescriptor[] { this }).ToArray(); }
            public PropertyDescriptorCollection GetItemProperties(PropertyDescriptor[] listAccessors) { return owner.GetItemProperties(path.Concat(listAccessors ?? new PropertyDescriptor[0]).ToArray()); }
            public string GetListName(PropertyDescriptor[] listAccessors) { return Name; }
        }
    }
}

namespace DevExpress.DataAccess.Sql.DataApi { internal static class NamespaceAnchor { } }

namespace DevExpress.Xpo.DB {
    public class DBTable {
        public DBTable() { }
        public DBTable(string name) { Name = name; }
        public string Name { get; set; }
        public List<DBColumn> Columns { get; } = new List<DBColumn>();
        public List<DBForeignKey> ForeignKeys { get; } = new List<DBForeignKey>();
    }
    // A table's reference to another (the primary key table): its columns and the key columns they match.
    public class DBForeignKey {
        public string PrimaryKeyTable { get; set; }
        public List<string> Columns { get; } = new List<string>();
        public List<string> PrimaryKeyTableKeyColumns { get; } = new List<string>();
    }
    public class DBColumn {
        public DBColumn(string name, Type type) { Name = name; Type = type; }
        public string Name { get; private set; }
        public Type Type { get; private set; }
    }
}

namespace DevExpress.DataAccess.Excel {
    public class ExcelSourceOptions { public object ImportSettings { get; set; } }
    public class ExcelDataSource : DataComponentBase {
        public string FileName { get; set; }
        public ExcelSourceOptions SourceOptions { get; set; } = new ExcelSourceOptions();
    }
}

namespace DevExpress.DataAccess.ObjectBinding {
    public class ObjectDataSource : DataComponentBase { }
}

namespace DevExpress.DataAccess.EntityFramework {
    public class EFParameter : DataSourceParameterBase {
        public EFParameter() { }
        public EFParameter(string name, Type type, object value) : base(name, type, value) { }
        public EFParameter(EFParameter source) : base(source.Name, source.Type, source.Value) { }
        public static new EFParameter FromIParameter(IParameter parameter) { return parameter == null ? null : new EFParameter(parameter.Name, parameter.Type, parameter.Value); }
    }
    public class EFParameterCollection : List<EFParameter> { }
    public class EFStoredProcedureInfo {
        public string Name { get; set; }
        public EFParameterCollection Parameters { get; } = new EFParameterCollection();
        public EFStoredProcedureInfoCollection ParentCollection { get; internal set; }
    }
    public class EFStoredProcedureInfoCollection : Collection<EFStoredProcedureInfo> {
        public EFStoredProcedureInfoCollection(EFDataSource dataSource) { DataSource = dataSource; }
        public EFDataSource DataSource { get; private set; }
        protected override void InsertItem(int index, EFStoredProcedureInfo item) { base.InsertItem(index, item); if(item != null) item.ParentCollection = this; }
    }
    public class EFConnection { public string ConnectionString { get; set; } }
    public class EFDataSource : DataComponentBase {
        public EFDataSource() { StoredProcedures = new EFStoredProcedureInfoCollection(this); }
        public EFConnection Connection { get; set; }
        public EFStoredProcedureInfoCollection StoredProcedures { get; private set; }
    }
}
