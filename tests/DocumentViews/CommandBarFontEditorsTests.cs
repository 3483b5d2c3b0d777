// The command bar's font editors find their property on the selection by its path (SyncPropertyBehavior's PropertyData):
// a tool property of the selected items, or a property of its value; a missing property leaves the editor without one.
using System;
using System.ComponentModel;
using DevExpress.Diagram.Core;
using DevExpress.Xpf.Reports.UserDesigner.Native;
using Xunit;

namespace DevExpress.Xpf.Reports.UserDesigner.Tests.DocumentViews {
    public class CommandBarFontEditorsTests {
        [TypeConverter(typeof(ExpandableObjectConverter))]
        public class Box { public int Left { get; set; } }
        public class Item : TestDiagramItem {
            public string Caption { get; set; }
            public Box Box { get; set; }
        }

        [Fact]
        public void AnEditorFindsItsToolPropertyOrAPropertyOfItsValueAndNoneWhereThePathEndsNowhere() {
            var item = new Item { Caption = "Title", Box = new Box { Left = 7 } };
            var toolProperties = new[] { TypeDescriptor.CreateProperty(typeof(Item), "Caption", typeof(string)), TypeDescriptor.CreateProperty(typeof(Item), "Box", typeof(Box)) };
            var model = new SelectionToolsModel<IDiagramItem>(new IDiagramItem[] { item }, x => toolProperties);

            var caption = PropertyData.GetPropertyData(model, "Caption");
            Assert.Equal("Caption", caption.PropertyDescriptor.Name);
            Assert.Equal("Title", caption.PropertyValue);
            Assert.Same(model, caption.Component);

            var left = PropertyData.GetPropertyData(model, "Box.Left");
            Assert.Equal(7, left.PropertyValue);
            Assert.Same(item.Box, left.Component);

            var missing = PropertyData.GetPropertyData(model, "FontSize");
            Assert.Null(missing.PropertyDescriptor);
            Assert.Null(missing.PropertyValue);
            Assert.Throws<ArgumentException>(() => PropertyData.GetPropertyData(model, "Font.Size"));
        }
    }
}
