/*
 * Exposes an XRChart's series collection as an IList<Series>. Reads such as the indexer, IndexOf,
 * Contains and enumeration go straight to the chart. While IsBlocked is true, inserts and removes
 * leave the chart untouched and only adjust a counter that feeds Count. When unblocked, they
 * change the chart's series, call the supplied freeze callback when the first visible series
 * arrives and the unfreeze callback when the last visible one leaves, then refresh the chart.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DevExpress.XtraCharts;
using QuickChart = DevExpress.Charts.Native.ISeries;
using DevExpress.XtraReports.UI;
using DevExpress.XtraCharts.Design;

namespace DevExpress.Xpf.Reports.UserDesigner.Native {
	public class XRSeriesCollection : IList<Series> {
		readonly XRChart chart;
		/// <summary>
		/// Caller-supplied callbacks run on the transitions between zero and some visible series.
		/// </summary>
		readonly Action freezeDiagram;
		readonly Action unfreezeDiagram;
		bool isBlocked;
		int addedBlockedElementCount;
		public XRSeriesCollection(XRChart chart, Action freezeDiagram, Action unfreezeDiagram) {
			this.chart = chart;
			this.freezeDiagram = freezeDiagram;
			this.unfreezeDiagram = unfreezeDiagram;
		}
		public bool IsBlocked {
			get { return isBlocked; }
			// Blocking seeds the counter with the number of auto-created series, and unblocking
			// resets it to -1.
			set {
				isBlocked = value;
				addedBlockedElementCount = value ?
 chart.Series.Cast<Series>().Where(x => x.IsAutoCreated).Count() :
 -1;
			}
		}
		#region IList<Series> Members
		Series IList<Series>.this[int index] {
			get { return this.chart.Series[index]; }
			set { throw new NotSupportedException(); }
		}
		#endregion
		#region ICollection<Series> Members
		int ICollection<Series>.Count {
			// Example: blocked with 2 auto-created and 3 other series, the counter starts at 2.
			// One Add makes it 3, so Count reports 6 while the chart still holds 5.
			get { return IsBlocked ? (chart.Series.Cast<Series>().Where(x => !x.IsAutoCreated).Count() + addedBlockedElementCount) : this.chart.Series.Count; }
		}
		bool ICollection<Series>.IsReadOnly { get { return ((IList)this.chart.Series).IsReadOnly; } }
		void ICollection<Series>.Add(Series item) {
			// Appends at the chart's current end through InsertCore, so blocking applies to Add as
			// well.
			InsertCore(this.chart.Series.Count, item);
		}
		void ICollection<Series>.Clear() {
			((IList)this.chart.Series).Clear();
		}
		bool ICollection<Series>.Contains(Series item) {
			return this.chart.Series.Contains(item);
		}
		void ICollection<Series>.CopyTo(Series[] array, int arrayIndex) {
			int count = this.chart.Series.Count;
			for (int i = 0, t = arrayIndex; i < count; i++, t++)
				array[t] = ((IList<Series>)this)[i];
		}
		#endregion
		#region IEnumerable Members
		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() {
			return this.chart.Series.GetEnumerator();
		}
		#endregion
		#region IEnumerable<Series> Members
		IEnumerator<Series> IEnumerable<Series>.GetEnumerator() {
			return this.chart.Series.Cast<Series>().GetEnumerator();
		}
		#endregion
		#region IList<Series> Members
		int IList<Series>.IndexOf(Series item) {
			return this.chart.Series.IndexOf(item);
		}
		void IList<Series>.Insert(int index, Series item) {
			InsertCore(index, item);
			if (IsBlocked)
				this.chart.Series.Contains(item);
		}
		bool ICollection<Series>.Remove(Series item) {
			// Series absent from the chart return false. While blocked, a present series only
			// decrements the counter.
			if(!this.chart.Series.Contains(item))
				return false;
			RemoveCore(item);
			return true;
		}
		void IList<Series>.RemoveAt(int index) {
			// The series is read from the chart before RemoveCore, so the index is checked against
			// the chart even while blocked.
			RemoveCore(this.chart.Series[index]);
		}
		#endregion
		void InsertCore(int index, Series item) {
			if (IsBlocked) {
				addedBlockedElementCount++;
				return;
			}
			// The visible count is taken before inserting, which detects the change from no
			// visible series to one.
			if (this.chart.Series.Count<QuickChart>(x => x.Visible) == 0 && item.Visible)
				this.freezeDiagram();
			ChartDesignHelper.InitializeDefaultGanttScaleType(item);
			this.chart.Series.Insert(index, item);
			UpdateChart();
		}
		void RemoveCore(Series item) {
			if (IsBlocked) {
				addedBlockedElementCount--;
				return;
			}
			this.chart.Series.Remove(item);
			// The visible count is taken after removing, so unfreezing happens only when the
			// removed visible series was the last visible one.
			if (this.chart.Series.Count<QuickChart>(x => x.Visible) == 0 && item.Visible)
				this.unfreezeDiagram();
			UpdateChart();
		}
		/// <summary>
		/// Both unblocked insert and remove end with this empty BeginInit/EndInit pair on the
		/// chart.
		/// </summary>
		void UpdateChart() {
			this.chart.BeginInit();
			this.chart.EndInit();
		}
	}
}
