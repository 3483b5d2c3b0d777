// The data member row's tree picker: the field list's nodes, lists alone pickable, the value shown by its node.
using System.Collections.Generic;
using System.Linq;
using DevExpress.Xpf.Reports.UserDesigner.Editors;
using DevExpress.Xpf.Reports.UserDesigner.FieldList;
using DevExpress.Xpf.Reports.UserDesigner.Native;
using DevExpress.XtraReports.UI;
using Xunit;

namespace DevExpress.Xpf.Reports.UserDesigner.Tests.PropertyEditing {
    public class DataMemberPickerTests {
        public class Line { public int Quantity { get; set; } }
        public class Order { public string Number { get; set; } public List<Line> Lines { get; set; } }
        /// <summary>
        /// Picker supplies the member names the items provider reads: DisplayName to show,
        /// DataMember as the value, Children as the child path, and no hierarchical path provider.
        /// </summary>
        class Picker : IPopupTreeListEditItemsProviderOwner {
            public object ItemsSource { get; set; }
            public string DisplayMember { get { return "DisplayName"; } }
            public string ValueMember { get { return "DataMember"; } }
            public string ChildNodesPath { get { return "Children"; } }
            public IHierarchicalPathProvider HierarchicalPathProvider { get { return null; } }
        }
        [Fact]
        public void OnlyListsArePickedAndTheValueShowsItsNode() {
            var orders = new List<Order>();
            var sources = FieldListDataSource.GetDataSources(new XtraReport { DataSource = orders }, null, false).ToList();
            var fields = sources[0].Children.ToDictionary(x => x.DisplayName);
            // Only list members can be picked: the Lines list is allowed, while a string field,
            // the second source and a field inside the list are refused.
            var validator = new DataMemberPopupSelectionValidator(null);
            Assert.True(validator.CanSelectItem(fields["Lines"]));
            Assert.False(validator.CanSelectItem(fields["Number"]));
            Assert.False(validator.CanSelectItem(sources[1]));
            Assert.False(validator.CanSelectItem(fields["Lines"].Children.Single()));

            // The provider searches the sources' tree by value: Lines maps to the Lines node and
            // back to its display name, and a value that no node has gives null.
            var provider = new PopupTreeListEditItemsProvider(new Picker { ItemsSource = sources });
            Assert.Equal("Lines", provider.GetValue(fields["Lines"]));
            Assert.Same(fields["Lines"], provider.GetItemByValue("Lines"));
            Assert.Equal("Lines", provider.GetDisplayValue(provider.GetItemByValue("Lines")));
            Assert.Null(provider.GetItemByValue("Nothing"));
        }
    }
}
