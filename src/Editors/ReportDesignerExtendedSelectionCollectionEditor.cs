/*
 * Collection editor for report designer diagrams that keeps the diagram's record of open
 * collection editors in step with editing. Beginning an edit pushes the controller onto the owning
 * XRDiagramControl's OpenedCollectionEditors, and ending an edit pops one entry off. Begin and end
 * calls must therefore come in pairs. Owners in other diagram types are skipped.
 */
namespace DevExpress.Xpf.Reports.UserDesigner.Editors {
	using System.Windows;
	using DevExpress.Mvvm.Native;
	using DevExpress.Mvvm.UI.Native;
	using DevExpress.Xpf.Diagram;
	using DevExpress.Xpf.Diagram.Native;
	using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;

	public abstract class ReportDesignerExtendedSelectionCollectionEditor : ExtendedSelectionCollectionEditor {
		public static readonly DependencyProperty ReportModelProperty;
		static ReportDesignerExtendedSelectionCollectionEditor() {
			DependencyPropertyRegistrator<ReportDesignerExtendedSelectionCollectionEditor>.New()
				.Register(d => d.ReportModel, out ReportModelProperty, null, (d, e) => d.OnReportModelChanged(e));
		}
		protected virtual void OnReportModelChanged(DependencyPropertyChangedEventArgs e) {
			// Copies the new model into the attached ReportModel property on this editor.
			XtraReportDiagramItem.SetReportModel(this, (XtraReportDiagramItem)e.NewValue);
		}
		internal override void OnBeginEditCollection() {
			base.OnBeginEditCollection();
			var diagram = controller.GetCollectionOwner().GetDiagram() as XRDiagramControl;
			if(diagram == null)
				return;
			var editors = diagram.OpenedCollectionEditors;
			// Do runs the push only when controller is not null.
			controller.Do((x) => editors.Push(x));
		}
		internal override void OnEndEditCollection() {
			base.OnEndEditCollection();
			var diagram = controller.GetCollectionOwner().GetDiagram() as XRDiagramControl;
			if(diagram == null)
				return;
			var editors = diagram.OpenedCollectionEditors;
			controller.Do((x) => editors.Pop());
		}
		public XtraReportDiagramItem ReportModel { get { return (XtraReportDiagramItem)GetValue(ReportModelProperty); } set { SetValue(ReportModelProperty, value); } }
	}
}
