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
        public static void ExecuteWithUpdateBandLevelsAndSelectionRestore(this XRDiagramControl diagramControl, Action<ITransaction> action, Func<BandDiagramItem, bool> bandsEvaluator = null) {
            diagramControl.ExecuteWithSelectionRestore(transaction => {
                action(transaction);
                GetBandsToUpdate(diagramControl.RootItem, bandsEvaluator ?? (x => true)).Do(bands => {
                    transaction.Execute(t => bands.ForEach(x => x.Level = x.XRObject is GroupBand ? ((GroupBand)x.XRObject).Level : ((DetailReportBand)x.XRObject).Level));
                });
            });
        }
        public static void DrawItemWithUpdateBandLevels(this XRDiagramControl diagramControl, IDiagramItem item, IDiagramItem owner, Rect rect, int? index = null, Func<BandDiagramItem, bool> bandsEvaluator = null) {
            var moveInfo = new[] { ItemMoveInfo.Move(item, owner, new Rect_Angle(rect, 0), index, false) };
            diagramControl.ExecuteWithDisabledLiveLayoutAndSelectionRestore(transaction => {
                MoveHelper.DoMoveItems(diagramControl, transaction, moveInfo);
                GetBandsToUpdate(diagramControl.RootItem, bandsEvaluator ?? (x => true)).Do(bands => {
                    transaction.Execute(t => bands.ForEach(x => x.Level = x.XRObject is GroupBand ? ((GroupBand)x.XRObject).Level : ((DetailReportBand)x.XRObject).Level));
                });
            }, RestoreSelectionInfo.RestoreSpecificItems(moveInfo.Select(x => x.Item).ToArray()));
        }
        static IEnumerable<BandDiagramItem> GetBandsToUpdate(XtraReportDiagramItem rootReportItem, Func<BandDiagramItem, bool> bandsEvaluator) {
            return rootReportItem.GetSelfAndChildren().Except(rootReportItem.Yield()).OfType<BandDiagramItem>().Where(b => BandLayoutProperties.LeveledBandKinds.Contains(b.BandKind) && bandsEvaluator(b));
        }
    }
}
