/*
 * Serves as the base for pivot-grid designer pages, holding the pivot grid diagram item, the
 * owning group and a fixed header. It provides an IsSelected property whose change hook raises
 * IsSelectedChanged, plus helpers that reach the report pivot grid, its diagram, its selection
 * model and page icons.
 */
using System;
using DevExpress.Mvvm.Native;
using DevExpress.Xpf.Reports.UserDesigner.CodeCompletion.UI;
using DevExpress.Xpf.Reports.UserDesigner.Diagram;
using DevExpress.Xpf.Reports.UserDesigner.Native;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;
using DevExpress.Xpf.Diagram;
using DevExpress.Diagram.Core;
using System.Windows.Media;
namespace DevExpress.Xpf.Reports.UserDesigner.PivotGridDesigner {
    public abstract class PageViewModelBase {
        protected readonly XRPivotGridDiagramItem pivotGridDiagramItem;
        readonly GroupViewModel group;
        readonly string header;
        public PageViewModelBase(XRPivotGridDiagramItem pivotGridDiagramItem, GroupViewModel group, string header) {
            this.pivotGridDiagramItem = pivotGridDiagramItem;
            this.group = group;
            this.header = header;
        }
        public GroupViewModel Group {
            get { return group; }
        }
        public string Header {
            get { return header; }
        }
        public virtual string Description {
            get { return string.Empty; }
        }
        /// <summary>
        /// Virtual so a generated POCO subclass can add notification and call OnIsSelectedChanging
        /// and OnIsSelectedChanged by naming convention. The changing hook does nothing here.
        /// </summary>
        public virtual bool IsSelected { get; set; }
        protected virtual void OnIsSelectedChanging() {
        }
        protected virtual void OnIsSelectedChanged() {
            IsSelectedChanged.Do(x => x(this, EventArgs.Empty));
        }
        public event EventHandler IsSelectedChanged;
        /// <summary>
        /// Selects the pivot grid item before reading the diagram's SelectionModel, so the returned
        /// model refers to the pivot grid. Reading it without that step would reflect whatever was
        /// selected before. This call changes the visible diagram selection.
        /// </summary>
        protected SelectionModel<IDiagramItem> GetPivotGridSelectionModel() {
            var diagram = pivotGridDiagramItem.GetDiagram();
            diagram.SelectItem(pivotGridDiagramItem);
            return diagram.SelectionModel;
        }
        protected XtraReports.UI.XRPivotGrid GetXRPivotGrid() {
            return pivotGridDiagramItem.XRObject;
        }
        protected XRDiagramControl GetDiagram() {
            return pivotGridDiagramItem.GetDiagram();
        }
        /// <summary>
        /// Prefixes the 16x16 pivot-designer folder, so GetIcon("x.png") loads
        /// "PivotGridDesigner16x16/x.png".
        /// </summary>
        internal static ImageSource GetIcon(string iconName) {
            return ReportDesignerImageLoader.GetImageSource(string.Format("PivotGridDesigner16x16/{0}", iconName));
        }
    }
}
