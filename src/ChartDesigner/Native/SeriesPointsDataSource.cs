/*
 * Exposes a SeriesPoint's values by index as plain objects, with one subclass for DateTime values
 * and one for numeric values.
 */
using System;
using DevExpress.XtraCharts;

namespace DevExpress.Xpf.Reports.UserDesigner.ChartDesigner.Native {
	internal abstract class PointValuesAccessor<TValue> : IPointValuesAccessor {
		readonly SeriesPoint point;
		public PointValuesAccessor(SeriesPoint point) {
			this.point = point;
		}
		protected abstract TValue[] Values { get; set; }
		protected SeriesPoint Point { get { return point; } }
		protected abstract TValue ConvertValue(object value);
		object IPointValuesAccessor.this[int index] {
			get { return Values[index]; }
			set { SetPointValue(value, index); }
		}
		/// <summary>
		/// Copies the current array, converts and stores the new element, then assigns the whole
		/// array back through the Values setter, so the point receives a new array rather than an
		/// in-place edit. For example, with values [1, 2], setting index 1 to 3.5 assigns [1, 3.5]
		/// to Point.Values. An index outside the array throws.
		/// </summary>
		void SetPointValue(object value, int index) {
			int length = Values.Length;
			TValue[] newValues = new TValue[length];
			Array.Copy(Values, newValues, length);
			newValues[index] = ConvertValue(value);
			Values = newValues;
		}
	}
	internal class DateTimePointValuesAccessor : PointValuesAccessor<DateTime> {
		public DateTimePointValuesAccessor(SeriesPoint point)
			: base(point) {
		}
		protected override DateTime[] Values {
			get { return Point.DateTimeValues; }
			set { Point.DateTimeValues = value; }
		}
		protected override DateTime ConvertValue(object value) {
			return Convert.ToDateTime(value);
		}
	}
	internal class NumericPointValuesAccessor : PointValuesAccessor<double> {
		public NumericPointValuesAccessor(SeriesPoint point)
			: base(point) {
		}
		protected override double[] Values {
			get { return Point.Values; }
			set { Point.Values = value; }
		}
		protected override double ConvertValue(object value) {
			return Convert.ToDouble(value);
		}
	}
}
