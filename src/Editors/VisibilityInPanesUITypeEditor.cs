/*
 * A WPF control that edits which panes of a chart axis show that axis. Setting ReportModel reads
 * the diagram's primary selection and, when it wraps an Axis2D, turns each entry of the axis's
 * VisibilityInPanes into a PaneVisibleItem (a pane finder plus a Visible flag) published through
 * the read-only Items property. SaveCommand runs Save, which pushes an undoable transaction that
 * uses ChangePaneVisibility as both the apply and the revert step. Axis and panes are held as
 * finders, resolved again with FindItem each time a step runs.
 */
using System.Collections.Generic;
using System.Windows.Controls;
using DevExpress.Diagram.Core.Native;
using DevExpress.Mvvm.Native;
using DevExpress.Mvvm.UI.Native;
using DevExpress.Utils;
using DevExpress.XtraCharts;
using DevExpress.Xpf.Reports.UserDesigner.Editors.Native;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram.Native;

namespace DevExpress.Xpf.Reports.UserDesigner.Editors {
    public class VisibilityInPanesUITypeEditor : Control {
        public static readonly System.Windows.DependencyProperty ReportModelProperty;
        public static readonly System.Windows.DependencyProperty ItemsProperty;
        private static readonly System.Windows.DependencyPropertyKey ItemsPropertyKey;
        private readonly System.Windows.Input.ICommand saveCommand;
        /// <summary>
        /// Set from the primary selection in OnReportModelChanged; Save reads its finder, so Save
        /// depends on a report model having been set first.
        /// </summary>
        private XRChartElementDiagramItem axisDiagramItem;

        /// <summary>
        /// ReportModel gets a change callback; Items is registered read-only, so only the private
        /// setter can write it, through ItemsPropertyKey.
        /// </summary>
        static VisibilityInPanesUITypeEditor() {
            DependencyPropertyRegistrator<VisibilityInPanesUITypeEditor>.New()
                .Register(d => d.ReportModel, out ReportModelProperty, null, d => d.OnReportModelChanged())
                .RegisterReadOnly(d => d.Items, out ItemsPropertyKey, out ItemsProperty)
                .OverrideDefaultStyleKey();
        }
        public VisibilityInPanesUITypeEditor() {
            saveCommand = DelegateCommandFactory.Create(Save);
        }
        public System.Windows.Input.ICommand SaveCommand { get { return saveCommand; } }
        public XtraReportDiagramItem ReportModel {
            get { return (XtraReportDiagramItem)GetValue(ReportModelProperty); }
            set { SetValue(ReportModelProperty, value); }
        }
        void OnReportModelChanged() {
            if(ReportModel == null)
                return;

            axisDiagramItem = ReportModel.Diagram.PrimarySelection as XRChartElementDiagramItem;
            // A selection that is not a 2D axis returns here and leaves Items as it was.
            if(!(axisDiagramItem.XRObject is Axis2D))
                return;
            var axis = (Axis2D)axisDiagramItem.XRObject;
            var items = new List<PaneVisibleItem>();
            XRChartDiagramItem chartDiagramItem = axisDiagramItem.Chart;
            // Each entry maps a pane to its visibility flag; an axis shown in pane A and hidden in
            // pane B yields two items, Visible true and false.
            foreach (System.Collections.DictionaryEntry entry in axis.VisibilityInPanes) {
                var pane = (XYDiagramPaneBase)entry.Key;
                DiagramItemFinder finder = chartDiagramItem.ItemFactory(pane).GetFinder();
                items.Add(new PaneVisibleItem(finder) { Visible = (bool)entry.Value });
            }
            Items = items;
        }
        public IEnumerable<PaneVisibleItem> Items {
            get { return (IEnumerable<PaneVisibleItem>)GetValue(ItemsProperty); }
            private set { SetValue(ItemsPropertyKey, value); }
        }
        /// <summary>
        /// Items holds the values the user has edited, and the same method is passed for both
        /// directions.
        /// </summary>
        void Save() {
            ReportModel.Diagram.UndoManager.Execute(transaction =>
                transaction.Execute(
                    new PaneVisibilityState(axisDiagramItem.GetFinder(), Items),
                    ChangePaneVisibility,
                    ChangePaneVisibility, null),
                true
            );
        }
        /// <summary>
        /// Takes a snapshot of the axis's current per-pane visibility, then writes state.Items, and
        /// returns the snapshot as the state for the opposite step. Example: pane A is visible and
        /// the user hides it; apply returns {A: true} and hides A; undo applies {A: true} and
        /// returns {A: false} for redo.
        /// </summary>
        PaneVisibilityState ChangePaneVisibility(PaneVisibilityState state) {
            var items = new List<PaneVisibleItem>();
            var axisDiagramItem = (XRChartElementDiagramItem)state.Finder.FindItem();
            var axis = (Axis2D)axisDiagramItem.XRObject;
            foreach (System.Collections.DictionaryEntry entry in axis.VisibilityInPanes) {
                var pane = (XYDiagramPaneBase)entry.Key;
                DiagramItemFinder finder = axisDiagramItem.Chart.ItemFactory(pane).GetFinder();
                items.Add(new PaneVisibleItem(finder) { Visible = (bool)entry.Value });
            }
            // Must run after the snapshot loop, otherwise the snapshot would hold the new values
            // and the reverse step would change nothing.
            foreach (PaneVisibleItem item in state.Items)
                axis.SetVisibilityInPane(item.Visible, item.Pane);
            return new PaneVisibilityState(state.Finder, items);
        }
        /// <summary>
        /// Immutable pair of axis finder and pane items, passed between the apply and revert calls.
        /// </summary>
        class PaneVisibilityState {
            readonly DiagramItemFinder finder;
            readonly IEnumerable<PaneVisibleItem> items;
            public PaneVisibilityState(DiagramItemFinder finder, IEnumerable<PaneVisibleItem> items) {
                this.finder = finder;
                this.items = items;
            }
            public DiagramItemFinder Finder { get { return finder; } }
            public IEnumerable<PaneVisibleItem> Items { get { return items; } }
        }
    }
}
