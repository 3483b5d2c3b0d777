namespace DevExpress.Xpf.Reports.UserDesigner.FieldList {
	using System.Collections;
	using System.Linq;
	using DevExpress.Utils;
	using DevExpress.Xpf.Grid;
	using DevExpress.Xpf.Reports.UserDesigner.Native.ReportExtensions;

	public class FieldListChildNodesSelector : IChildNodesSelector {

		/// <summary>
		/// Gets or sets the Binding Data, Which will be excluded when selecting the children data.
		/// </summary>
		public BindingData ExcludeValue { get; set; }

		public IEnumerable SelectChildren(object item) {
			FieldListNodeBase fieldListNodeBase = (FieldListNodeBase) item;
			return fieldListNodeBase.Children.Where(x => ExcludeValue == null || x.BindingData != ExcludeValue);
		}
	}
}
