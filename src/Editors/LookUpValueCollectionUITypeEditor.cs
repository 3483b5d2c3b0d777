using DevExpress.Mvvm.UI.Native;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;
using DevExpress.XtraReports.Parameters;

namespace DevExpress.Xpf.Reports.UserDesigner.Editors {
	public class LookUpValueCollectionUITypeEditor : ReportDesignerExtendedSelectionCollectionEditor {
		static LookUpValueCollectionUITypeEditor() {
			DependencyPropertyRegistrator<LookUpValueCollectionUITypeEditor>.New()
				.OverrideDefaultStyleKey();
		}

		// A new value is the default of the type of the parameter that owns the list.
		public override object CreateItem() {
			return new LookUpValue { Value = ParameterHelper.GetDefaultValue(((ParameterDiagramItem)controller.GetCollectionOwner()).XRObject.Type) };
		}
	}
}
