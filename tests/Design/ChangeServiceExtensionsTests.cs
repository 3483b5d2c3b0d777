using System.Collections.Generic;
using System.ComponentModel;
using DevExpress.Utils;
using DevExpress.Xpf.Reports.UserDesigner.Helpers;
using DevExpress.XtraReports.UI;
using Xunit;

namespace DevExpress.Xpf.Reports.UserDesigner.Tests.Design {
    public class ChangeServiceExtensionsTests {
        class RecordingChanges : IXRChangeService {
            public readonly List<string> Calls = new List<string>();
            public ITransaction Transaction { get { return null; } }
            public void RemoveItem(IComponent component) { }
            public void AddItem(IComponent component, IComponent owner = null) { }
            public void SetProperty(object component, string propertyName, IComponent value) { Calls.Add("component " + propertyName); }
            public void SetProperty(object component, string propertyName, object value) { Calls.Add("value " + propertyName + "=" + value); }
        }
        [Fact]
        public void TypedChangesReachTheServiceByPropertyName() {
            var changes = new RecordingChanges();
            var label = new XRLabel();
            changes.SetProperty(label, x => x.Text, "Total");
            changes.SetProperty(label, x => x.HeightF, 25f);
            changes.SetProperty(label, x => x.Parent, (IComponent)new DetailBand());
            changes.SetPropertyUnsafe(label, x => x.Name, "TotalLabel");
            Assert.Equal(new[] { "value Text=Total", "value HeightF=25", "component Parent", "value Name=TotalLabel" }, changes.Calls);
        }
    }
}
