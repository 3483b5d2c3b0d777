/*
 * Base for report-designer collection editors that holds the edited report as a dependency
 * property and copies it onto the editor through XtraReportDiagramItem.SetReportModel. When a
 * collection edit begins, it pushes its controller onto the owning XRDiagramControl's
 * OpenedCollectionEditors stack. When the edit ends, it pops it again, so nested editors unwind in
 * order.
 */
using System.Collections.Generic;
using System.Windows;
using DevExpress.Mvvm.Native;
using DevExpress.Mvvm.UI.Native;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;
namespace DevExpress.Xpf.Reports.UserDesigner.Editors {
    public abstract class ReportDesignerSingleSelectionCollectionEditor : SingleSelectionCollectionEditor {
        public static readonly DependencyProperty ReportModelProperty;
        static ReportDesignerSingleSelectionCollectionEditor() {
            DependencyPropertyRegistrator<ReportDesignerSingleSelectionCollectionEditor>.New()
                .Register(owner => owner.ReportModel, out ReportModelProperty, (XtraReportDiagramItem)null, (d, e) => d.OnReportModelChanged(e));
        }
        public XtraReportDiagramItem ReportModel {
            get { return (XtraReportDiagramItem)GetValue(ReportModelProperty); }
            set { SetValue(ReportModelProperty, value); }
        }
        protected virtual void OnReportModelChanged(DependencyPropertyChangedEventArgs e) {
            // Every new value, null included, is written through, so the attached report model
            // always follows ReportModel.
            XtraReportDiagramItem.SetReportModel(this, (XtraReportDiagramItem)e.NewValue);
        }
        /// <summary>
        /// If the owner is not on an XRDiagramControl, the stack is skipped both here and in
        /// OnEndEditCollection.
        /// </summary>
        internal override void OnBeginEditCollection() {
            base.OnBeginEditCollection();
            XRDiagramControl diagram = controller.GetCollectionOwner().GetDiagram() as XRDiagramControl;
            if(diagram == null)
                return;
            Stack<DevExpress.Xpf.Diagram.Native.ICollectionEditorController> openedCollectionEditors = diagram.OpenedCollectionEditors;
            controller.Do(x => openedCollectionEditors.Push(x));
        }
        internal override void OnEndEditCollection() {
            base.OnEndEditCollection();
            XRDiagramControl diagram = controller.GetCollectionOwner().GetDiagram() as XRDiagramControl;
            if(diagram == null)
                return;
            Stack<DevExpress.Xpf.Diagram.Native.ICollectionEditorController> openedCollectionEditors = diagram.OpenedCollectionEditors;
            // Pops without checking which controller is on top, so begin and end calls must be
            // strictly paired and nested, matching the pushes.
            controller.Do(x => openedCollectionEditors.Pop());
        }
    }
}
