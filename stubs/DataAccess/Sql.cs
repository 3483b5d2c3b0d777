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
    public abstract class DataComponentBase : Component, IDataComponent, IServiceContainer {
        readonly ServiceContainer services = new ServiceContainer();
        public string Name { get; set; }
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
    public abstract class DataConnectionParametersBase { }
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
    }
    public class MasterDetailInfoCollection : Collection<MasterDetailInfo> { }
    public class ConnectionOptions { public bool CloseConnection { get; set; } = true; public int? CommandTimeout { get; set; } }
    public class SqlDataConnection {
        public SqlDataConnection() { }
        public SqlDataConnection(string name, DataConnectionParametersBase connectionParameters) { Name = name; ConnectionParameters = connectionParameters; }
        public string Name { get; set; }
        public DataConnectionParametersBase ConnectionParameters { get; set; }
    }
    public class DBSchema {
        public DBSchema() : this(new DBTable[0], new DBTable[0]) { }
        public DBSchema(DBTable[] tables, DBTable[] views) { Tables = tables; Views = views; }
        public DBTable[] Tables { get; private set; }
        public DBTable[] Views { get; private set; }
    }
    public interface IDBSchemaProviderEx { }
    public class DBSchemaProviderEx : IDBSchemaProviderEx { }
    public class DBSchemaProvider { }
    public class SqlDataSource : DataComponentBase {
        readonly Dictionary<string, object> resultSchemaParts = new Dictionary<string, object>();
        public SqlDataSource() { Queries = new SqlQueryCollection(this); }
        public SqlDataSource(string connectionName) : this() { ConnectionName = connectionName; }
        public string ConnectionName { get; set; }
        public SqlDataConnection Connection { get; set; }
        public DataConnectionParametersBase ConnectionParameters { get; set; }
        public ConnectionOptions ConnectionOptions { get; } = new ConnectionOptions();
        public SqlQueryCollection Queries { get; private set; }
        public MasterDetailInfoCollection Relations { get; } = new MasterDetailInfoCollection();
        public IDictionary<string, object> ResultSchemaParts { get { return resultSchemaParts; } }
        public void RebuildResultSchema() { }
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

namespace DevExpress.DataAccess.Sql.DataApi { internal static class NamespaceAnchor { } }

namespace DevExpress.Xpo.DB {
    public class DBTable {
        public DBTable() { }
        public DBTable(string name) { Name = name; }
        public string Name { get; set; }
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
