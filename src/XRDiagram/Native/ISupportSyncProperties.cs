/*
 * Read-only data-member name contracts for a series and for a chart, where the chart adds a series
 * member, plus a contract for syncing properties within a transaction.
 */
using DevExpress.Utils;

namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram.Native {
    public interface ISeriesDataMembers {
        string ArgumentDataMember { get; }
        string ValueDataMember { get; }
        string ColorDataMember { get; }
        string ToolTipHindDataMember { get; }
    }
    interface IChartDataMembers : ISeriesDataMembers {
        string SeriesDataMember { get; }
    }
    interface ISupportSyncProperties {
        void Sync(ITransaction transaction);
    }

}
