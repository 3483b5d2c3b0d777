/*
 * Tests the nodes that FieldListDataSource.GetDataSources builds for an object list set as the
 * report's DataSource: their type kinds, member paths, binding data, descriptions and owner. It
 * also covers the child selector's exclusion and the node extension methods that give a node's
 * container and type. Each test builds its own report, so nothing is shared between them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DevExpress.Data.Browsing.Design;
using DevExpress.Xpf.Reports.UserDesigner.FieldList;
using DevExpress.Xpf.Reports.UserDesigner.FieldList.Native;
using DevExpress.Xpf.Reports.UserDesigner.Native.ReportExtensions;
using DevExpress.XtraReports.UI;
using Xunit;

namespace DevExpress.Xpf.Reports.UserDesigner.Tests.FieldList {
    public class FieldListTests {
        public class Customer { public string City { get; set; } }
        public class Line { public int Quantity { get; set; } }
        public class Order {
            public string Number { get; set; }
            public decimal? Amount { get; set; }
            public DateTime Date { get; set; }
            public bool Paid { get; set; }
            public Customer Customer { get; set; }
            public List<Line> Lines { get; set; }
        }
        [Fact]
        public void ReportDataShowsAsTypedNodesWithMemberPaths() {
            var orders = new List<Order>();
            var report = new XtraReport { DataSource = orders };
            var owner = new object();
            var sources = FieldListDataSource.GetDataSources(report, owner, false).ToList();
            // Two sources come back with the orders list first; this test does not inspect the
            // second one.
            Assert.Equal(2, sources.Count);
            var source = sources[0];
            Assert.True(source.IsDataSourceNode);
            Assert.Same(orders, source.DataSource);
            Assert.Equal(TypeSpecifics.ListSource, source.TypeSpecifics);
            Assert.Null(source.Description);

            var fields = source.Children.ToDictionary(x => x.DisplayName);
            Assert.Equal(TypeSpecifics.String, fields["Number"].TypeSpecifics);
            // The nullable decimal Amount is reported as Float, a nested object as DataMember, and
            // a List property as List.
            Assert.Equal(TypeSpecifics.Float, fields["Amount"].TypeSpecifics);
            Assert.Equal(TypeSpecifics.Date, fields["Date"].TypeSpecifics);
            Assert.Equal(TypeSpecifics.Bool, fields["Paid"].TypeSpecifics);
            Assert.Equal(TypeSpecifics.DataMember, fields["Customer"].TypeSpecifics);
            Assert.Equal(TypeSpecifics.List, fields["Lines"].TypeSpecifics);
            // A plain value field has no children, while object and list members expand.
            Assert.Empty(fields["Number"].Children);

            var quantity = fields["Lines"].Children.Single();
            Assert.Equal("Lines.Quantity", quantity.DataMember);
            Assert.Equal(TypeSpecifics.Integer, quantity.TypeSpecifics);
            // A nested field binds the root list with the full path Lines.Quantity, its
            // description is the root source's display name, and it carries the owner passed to
            // GetDataSources.
            Assert.Equal(new BindingData(orders, "Lines.Quantity"), quantity.BindingData);
            Assert.Equal(source.DisplayName, quantity.Description);
            Assert.Same(owner, quantity.Owner);
            Assert.Equal("City", fields["Customer"].Children.Single().DisplayName);
        }
        [Fact]
        public void ChildSelectorLeavesOutTheExcludedBinding() {
            var orders = new List<Order>();
            var source = FieldListDataSource.GetDataSources(new XtraReport { DataSource = orders }, null, false).First();
            // ExcludeValue drops the child whose binding equals the given source and path and
            // leaves its siblings.
            var selector = new FieldListChildNodesSelector { ExcludeValue = new BindingData(orders, "Customer") };
            var names = selector.SelectChildren(source).Cast<FieldListNodeBase>().Select(x => x.DisplayName).ToList();
            Assert.DoesNotContain("Customer", names);
            Assert.Contains("Number", names);
        }
            /// <summary>
            /// Item refers to itself through Parts, a list, and to Product, a single object.
            /// </summary>
            public class Product { public int Code { get; set; } }
        public class Item {
            public int Quantity { get; set; }
            public bool Shipped { get; set; }
            public Product Product { get; set; }
            public List<Item> Parts { get; set; }
        }
        [Fact]
        public void FieldsTellTheirListAndType() {
            var items = new List<Item>();
            var source = FieldListDataSource.GetDataSources(new XtraReport { DataSource = items }, null, false).First();
            Assert.True(source.IsListNode());
            var fields = source.Children.ToDictionary(x => x.DisplayName);
            // GetContainer gives the nearest list node: the root for a plain field, and the node
            // itself for a list field.
            Assert.Same(source, fields["Quantity"].GetContainer());
            Assert.Same(fields["Parts"], fields["Parts"].GetContainer());
            Assert.Equal(typeof(int), fields["Quantity"].GetNodeType());
            // GetNodeType gives the CLR type for a value field but object for a nested object
            // member.
            Assert.Equal(typeof(object), fields["Product"].GetNodeType());
        }
    }
}
