/*
 * Wraps edits to the report diagram in transactions that also refresh the Level of each leveled
 * band item from the report band it wraps. Both public entry points run their work inside a
 * selection-restoring transaction and place the caller's work between two band-level steps built
 * by UpdateBandLevels. GetBandsToUpdate supplies the band items for each step, filtered by the
 * optional evaluator.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using DevExpress.Diagram.Core;
using DevExpress.Diagram.Core.InteractiveLayout;
using DevExpress.Diagram.Core.Native;
using DevExpress.Mvvm.Native;
using DevExpress.Utils;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram.Layout;
using DevExpress.XtraReports.UI;

namespace DevExpress.Xpf.Reports.UserDesigner.Native {
    public static class XRDiagramControlExtensions {
        /// <summary>
        /// Runs the caller's action between the two band-level steps. A null bandsEvaluator updates
        /// every leveled band below the root.
        /// </summary>
        public static void ExecuteWithUpdateBandLevelsAndSelectionRestore(this XRDiagramControl diagramControl, Action<ITransaction> action, Func<BandDiagramItem, bool> bandsEvaluator = null) {
            diagramControl.ExecuteWithSelectionRestore(transaction => {
                UpdateBandLevels(transaction, diagramControl.RootItem, bandsEvaluator, false);
                action(transaction);
                UpdateBandLevels(transaction, diagramControl.RootItem, bandsEvaluator, true);
            });
        }
        /// <summary>
        /// Draws one item by moving it into owner at rect with a zero angle. Live layout is
        /// disabled for the move, and the moved item is the selection restored afterwards.
        /// </summary>
        public static void DrawItemWithUpdateBandLevels(this XRDiagramControl diagramControl, IDiagramItem item, IDiagramItem owner, Rect rect, int? index = null, Func<BandDiagramItem, bool> bandsEvaluator = null) {
            var moveInfo = new[] { ItemMoveInfo.Move(item, owner, new Rect_Angle(rect, 0), index, false) };
            diagramControl.ExecuteWithDisabledLiveLayoutAndSelectionRestore(transaction => {
                UpdateBandLevels(transaction, diagramControl.RootItem, bandsEvaluator, false);
                MoveHelper.DoMoveItems(diagramControl, transaction, moveInfo);
                UpdateBandLevels(transaction, diagramControl.RootItem, bandsEvaluator, true);
            }, RestoreSelectionInfo.RestoreSpecificItems(moveInfo.Select(x => x.Item).ToArray()));
        }
        // The band items take their bands' levels as a step of the transaction: at its end when it is done or
        // redone, and, when it is undone (the steps run back), once the bands are back (the step put first).
        static void UpdateBandLevels(ITransaction transaction, XtraReportDiagramItem rootReportItem, Func<BandDiagramItem, bool> bandsEvaluator, bool onRedo) {
            Func<Func<BandDiagramItem, bool>, Func<BandDiagramItem, bool>> update = evaluator => {
                // Leveled bands are expected to wrap either a GroupBand or a DetailReportBand,
                // because anything that is not a GroupBand goes through the DetailReportBand cast.
                // The evaluator is returned unchanged, so the value kept by the transaction stays
                // the same.
                GetBandsToUpdate(rootReportItem, evaluator ?? (x => true)).ToList().ForEach(x => x.Level = x.XRObject is GroupBand ? ((GroupBand)x.XRObject).Level : ((DetailReportBand)x.XRObject).Level);
                return evaluator;
            };
            // The identity function leaves the levels untouched in the direction that this step
            // does not serve.
            transaction.Execute(bandsEvaluator, onRedo ? update : (x => x), onRedo ? (x => x) : update);
        }
        static IEnumerable<BandDiagramItem> GetBandsToUpdate(XtraReportDiagramItem rootReportItem, Func<BandDiagramItem, bool> bandsEvaluator) {
            // Yield and Except drop the root report item itself, leaving only descendants whose
            // band kind is leveled and that pass the evaluator.
            return rootReportItem.GetSelfAndChildren().Except(rootReportItem.Yield()).OfType<BandDiagramItem>().Where(b => BandLayoutProperties.LeveledBandKinds.Contains(b.BandKind) && bandsEvaluator(b));
        }
    }
}
