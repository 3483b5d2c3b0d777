/*
 * Lets the data member picker of a component pick only lists (data members) of the component's
 * own data source; parameters are never a data member. With no data source known, any list of
 * any data source may be picked.
 */
using System.ComponentModel;
using DevExpress.Data.Browsing.Design;
using DevExpress.Diagram.Core;
using DevExpress.Diagram.Core.Native;
using DevExpress.Xpf.Reports.UserDesigner.Editors;
using DevExpress.Xpf.Reports.UserDesigner.FieldList;
using DevExpress.Xpf.Reports.UserDesigner.FieldList.Native;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;

namespace DevExpress.Xpf.Reports.UserDesigner.Native {
	public class DataMemberPopupSelectionValidator : IPopupSelectionValidator {
		readonly IMultiModel selectedItem;
		public DataMemberPopupSelectionValidator(IMultiModel selectedItem) {
			this.selectedItem = selectedItem;
		}
		public bool CanSelectItem(object item) {
			var node = item as FieldListNodeBase;
			if(node == null || !node.IsListNode() || node.TypeSpecifics == TypeSpecifics.ListOfParameters)
				return false;
			object dataSource = GetDataSource();
			return dataSource == null || Equals(node.DataSource, dataSource);
		}
		object GetDataSource() {
			if(selectedItem == null || !(selectedItem.PropertiesProvider is PropertiesProvider<IDiagramItem, IDiagramItem>))
				return null;
			var diagramItem = SelectionModelHelper<IDiagramItem, IDiagramItem>.GetUnderlyingItem(selectedItem) as IXRDiagramItem;
			var component = diagramItem != null ? diagramItem.XRObject : null;
			var property = component != null ? TypeDescriptor.GetProperties(component)["DataSource"] : null;
			return property != null ? property.GetValue(component) : null;
		}
	}
}
