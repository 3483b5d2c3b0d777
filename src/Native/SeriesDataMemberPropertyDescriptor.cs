/*
 * Exposes the chart's SeriesDataMember through a ChartFieldNamePropertyConverter; the reported
 * type is the converter's virtual type, and values pass through Convert and ConvertBack with the
 * component as owner.
 */
using System;
namespace DevExpress.Xpf.Reports.UserDesigner.Native {
	class SeriesDataMemberPropertyDescriptor : ChartDataPropertyDescriptor {
		public SeriesDataMemberPropertyDescriptor() : base(DevExpress.Mvvm.Native.ExpressionHelper.GetProperty((DevExpress.XtraReports.UI.XRChart x) => x.SeriesDataMember)) { converter = new PropertyConverters.ChartFieldNamePropertyConverter(); }
		readonly IXRPropertyConverter converter;
		public override Type PropertyType { get { return converter.VirtualPropertyType; } }
		protected override object Convert(object component, object value) {
			return converter.Convert(value, component);
		}
		protected override object ConvertBack(object component, object value) {
			return converter.ConvertBack(value, component);
		}
	}
}
