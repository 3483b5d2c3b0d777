/*
 * Lets the field picker of a row that binds to the report's data (the BindingDataWithoutParameters
 * editor) pick any node but the parameters and their members.
 */
using DevExpress.Data.Browsing.Design;
using DevExpress.Xpf.Reports.UserDesigner.Editors;
using DevExpress.Xpf.Reports.UserDesigner.FieldList;

namespace DevExpress.Xpf.Reports.UserDesigner.Native {
	public class BindingDataWithoutParametersPopupSelectionValidator : IPopupSelectionValidator {
		public bool CanSelectItem(object item) {
			var node = item as FieldListNodeBase;
			return node != null && node.TypeSpecifics != TypeSpecifics.ListOfParameters && !(node.DataSource is DevExpress.XtraReports.Native.Parameters.ParametersDataSource);
		}
	}
}
