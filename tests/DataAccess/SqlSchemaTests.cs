// A SQL data source's fields come from its database: a SQLite file the test makes.
using System;
using System.IO;
using System.Linq;
using DevExpress.Data.Browsing.Design;
using DevExpress.DataAccess.ConnectionParameters;
using DevExpress.DataAccess.Sql;
using DevExpress.Xpf.Reports.UserDesigner.FieldList;
using DevExpress.Xpf.Reports.UserDesigner.Native;
using DevExpress.XtraReports.UI;
using Xunit;

namespace DevExpress.Xpf.Reports.UserDesigner.Tests.DataAccess {
    public class SqlSchemaTests {
        [Fact]
        public void AQuerysColumnsShowInTheFieldListAsTheDatabaseHasThem() {
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".sqlite");
            try {
                var parameters = new ConnectionStringParameters("SQLite", "Data Source=" + path);
                using(var db = parameters.CreateConnection()) {
                    db.Open();
                    var command = db.CreateCommand();
                    command.CommandText = "CREATE TABLE Orders (Id INTEGER, City TEXT, Price REAL); CREATE VIEW Cities AS SELECT City FROM Orders";
                    command.ExecuteNonQuery();
                }
                var dataSource = new SqlDataSource { Connection = new SqlDataConnection("orders", parameters) };
                var report = new XtraReport { DataSource = dataSource };
                var query = new SelectQuery("Orders");
                query.Tables.Add(new Table { Name = "Orders" });
                new XRSqlQueryCollection(dataSource).Add(query);

                var source = FieldListDataSource.GetDataSources(report, null, false).First();
                var orders = source.Children.Single();
                Assert.Equal("Orders", orders.DisplayName);
                Assert.Equal(new[] { "Id", "City", "Price" }, orders.Children.Select(x => x.DisplayName));
                Assert.Equal(TypeSpecifics.String, orders.Children.ElementAt(1).TypeSpecifics);

                var schema = DBSchemaLoader.Load(dataSource, query, null, null);
                Assert.Equal(new[] { "Orders" }, schema.Tables.Select(x => x.Name));
                Assert.Equal("Cities", schema.Views.Single().Name);
                Assert.Empty(schema.Views.Single().Columns);
                Assert.Equal(typeof(double), schema.Tables[0].Columns[2].Type);
            } finally {
                File.Delete(path);
            }
        }
    }
}
