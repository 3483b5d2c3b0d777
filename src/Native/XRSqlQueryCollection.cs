/*
 * Wraps a SqlDataSource's Queries list as an IList<SqlQuery> whose edits keep the source's result
 * schema in step. Reads and lookups pass straight through to the list. Adding or inserting
 * rebuilds the whole result schema, while each removal drops only the schema part named after the
 * removed query. The wrapper holds no copy, so changes made directly on sqlDataSource.Queries show
 * up here but skip the schema updates.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DevExpress.Utils;
using DevExpress.DataAccess.Sql;

namespace DevExpress.Xpf.Reports.UserDesigner.Native {
    public class XRSqlQueryCollection: IList<SqlQuery> {
        readonly SqlDataSource sqlDataSource;
        readonly IList<SqlQuery> queryCollection;

        public XRSqlQueryCollection(SqlDataSource sqlDataSource) {
            Guard.ArgumentNotNull(sqlDataSource, "sqlDataSource");
            this.sqlDataSource = sqlDataSource;
            // This stores the source's own list, not a copy, so every edit lands in the data
            // source.
            queryCollection = sqlDataSource.Queries;
        }
        public SqlQuery this[int index] {
            get { return queryCollection[index]; }
            // Replacing a query by index does not touch the result schema, unlike Add, Insert and
            // the removals.
            set { queryCollection[index] = value; }
        }

        public int Count {
            get { return queryCollection.Count; }
        }

        public bool IsReadOnly {
            get { return queryCollection.IsReadOnly; }
        }

        public void Add(SqlQuery item) {
            queryCollection.Add(item);
            sqlDataSource.RebuildResultSchema();
        }

        public void Clear() {
            // The snapshot is taken before clearing because the removed queries' names are needed
            // afterwards to drop one schema part per query.
            var queries = new List<SqlQuery>(queryCollection);
            queryCollection.Clear();
            foreach(var query in queries)
                sqlDataSource.RemoveResultSchemaPart(query.Name);
        }

        public bool Contains(SqlQuery item) {
            return queryCollection.Contains(item);
        }

        public void CopyTo(SqlQuery[] array, int arrayIndex) {
            queryCollection.CopyTo(array, arrayIndex);
        }

        public IEnumerator<SqlQuery> GetEnumerator() {
            return queryCollection.GetEnumerator();
        }

        public int IndexOf(SqlQuery item) {
            return queryCollection.IndexOf(item);
        }

        public void Insert(int index, SqlQuery item) {
            queryCollection.Insert(index, item);
            sqlDataSource.RebuildResultSchema();
        }

        public bool Remove(SqlQuery item) {
            var result = queryCollection.Remove(item);
            // This runs whether or not item was found, so the schema part named item.Name is
            // dropped in both cases.
            sqlDataSource.RemoveResultSchemaPart(item.Name);
            return result;
        }

        public void RemoveAt(int index) {
            // The query is read before removal so its name is still available afterwards; an
            // out-of-range index throws here, before anything changes.
            var query = queryCollection[index];
            queryCollection.RemoveAt(index);
            sqlDataSource.RemoveResultSchemaPart(query.Name);
        }

        IEnumerator IEnumerable.GetEnumerator() {
            return queryCollection.GetEnumerator();
        }
    }
}
