/*
 * Maps a field name stored as a plain string to a BindingData pair for the grid, and maps it back.
 * Each subclass supplies the IDataContainer (a report, a chart or a series) whose data member
 * scopes the name. Convert prefixes the container's DataMember and pairs the result with its
 * effective data source. ConvertBack strips that prefix again, so the stored name stays relative
 * to the container. Series-based owners are wrapped in SeriesDataContainerProxy so they can act as
 * containers.
 */
using System;
using System.ComponentModel;
using System.Text;
using DevExpress.Mvvm.Native;
using DevExpress.XtraReports.Native;
using DevExpress.XtraReports.UI;
using DevExpress.Utils.About;
using DevExpress.XtraReports.Localization;
using DevExpress.Data.Filtering;
using DevExpress.XtraReports.Expressions;
using DevExpress.Utils.Text;
using DevExpress.ExpressionEditor.Variables;
using DevExpress.Data.Linq.Helpers;
using DevExpress.Xpf.Reports.UserDesigner.Native.ReportExtensions;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;
using DevExpress.XtraCharts;

namespace DevExpress.Xpf.Reports.UserDesigner.Native.PropertyConverters {
	public abstract class FieldNamePropertyConverterBase : TypeConverter, IXRPropertyConverter {
		protected abstract IDataContainer GetDataContainer(object owner);
		public Type PropertyType { get { return typeof(string); } }
		public virtual Type VirtualPropertyType { get { return typeof(BindingData); } }
		/// <summary>
		/// Example: DataMember "Orders" with member "Total" gives "Orders.Total", and an empty
		/// DataMember leaves "Total". A missing container or empty member yields null.
		/// </summary>
		public virtual object Convert(object value, object owner) {
			var member = value as string;
			var dataContainer = GetDataContainer(owner);
			if(dataContainer == null || string.IsNullOrEmpty(member)) return null;
			var dataSource = dataContainer.GetEffectiveDataSource();
			var dataMember = string.IsNullOrEmpty(dataContainer.DataMember) ? member : dataContainer.DataMember + "." + member;
			return new BindingData(dataSource, dataMember);
		}
		public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType) {
			return sourceType == typeof(string) || base.CanConvertFrom(context, sourceType);
		}
		// A field typed as text, by its path in the data source (as shown) or in the owner's data member; ConvertBack takes it.
		public override object ConvertFrom(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value) {
			return value as string ?? base.ConvertFrom(context, culture, value);
		}
		/// <summary>
		/// Example: DataMember "Orders" with picked member "Orders.Total" gives prefix "Orders."
		/// and result "Total". A string that does not start with the prefix is returned whole.
		/// </summary>
		public virtual object ConvertBack(object value, object owner) {
			string result = value as string ?? (value as BindingData).With(x => x.Member);
			// When the container or its DataMember is null, the prefix is just ".", so only names
			// starting with a dot are trimmed.
			string prefix = GetDataContainer(owner).With(x => x.DataMember) + ".";
			if(result != null && result.StartsWith(prefix)) result = result.Substring(prefix.Length);
			return result;
		}
	}
	public class XRSortingSummaryFieldPropertyConverter : FieldNamePropertyConverterBase {
		/// <summary>
		/// The container is the report that owns the summary's band; a non-summary owner gives
		/// null.
		/// </summary>
		protected override IDataContainer GetDataContainer(object owner) {
			var xrSortingSummary = owner as XRGroupSortingSummary;
			return xrSortingSummary.With(x => x.Band.Report);
		}
	}
	public class DynamicListLookUpSettingsFieldPropertyConverter : FieldNamePropertyConverterBase {
		protected override IDataContainer GetDataContainer(object owner) {
			return owner as IDataContainer;
		}
	}
	public class ChartFieldNamePropertyConverter : FieldNamePropertyConverterBase {
		protected override IDataContainer GetDataContainer(object owner) {
			return (owner as XRChartDiagramItem).With(x => x.XRObject);
		}
	}
	/// <summary>
	/// Presents a series as a read-only IDataContainer. Only GetEffectiveDataSource and the
	/// DataMember getter work, which are the members the base converter reads; every other member
	/// throws NotSupportedException.
	/// </summary>
	class SeriesDataContainerProxy : IDataContainer {
		readonly SeriesBase seriesBase;
		public SeriesDataContainerProxy(SeriesBase seriesBase) {
			// Rejects a null series up front, so the proxy always has a series to query.
			GuardHelper.ArgumentNotNull(seriesBase, "seriesBase");
			this.seriesBase = seriesBase;
		}
		public object GetEffectiveDataSource() { return DevExpress.XtraCharts.Native.SeriesDataBindingUtils.GetDataSource(seriesBase); }
		public string DataMember {
			get { return DevExpress.XtraCharts.Native.SeriesDataBindingUtils.GetDataMember(seriesBase); }
			set { throw new NotSupportedException(); }
		}
		public object DataAdapter { get { throw new NotSupportedException(); } set { throw new NotSupportedException(); } }
		public object DataSource { get { throw new NotSupportedException(); } set { throw new NotSupportedException(); } }
		public object GetSerializableDataSource() { throw new NotSupportedException(); }
	}
	public class SeriesFieldNamePropertyConverter : FieldNamePropertyConverterBase {
		/// <summary>
		/// Accepts either a series itself or a series diagram item wrapping one; anything else
		/// yields no container.
		/// </summary>
		protected override IDataContainer GetDataContainer(object owner) {
			var seriesBase = owner as SeriesBase;
			if(seriesBase == null)
				seriesBase = (owner as ChartSeriesBaseDiagramItem).With(x => x.XRObject);
			return seriesBase == null ? null : new SeriesDataContainerProxy(seriesBase);
		}
	}
	public class IndicatorFieldNamePropertyConverter : FieldNamePropertyConverterBase {
		protected override IDataContainer GetDataContainer(object owner) {
			// Walks from the indicator to its owning series view and then to that view's owning
			// Series. If any step does not match, no container is returned and Convert gives null.
			Series series = null;
			var item = owner as IndicatorDiagramItem;
			if(item != null) {
				var seriesView = ((DevExpress.XtraCharts.Native.IOwnedElement)item.XRObject).Owner as SeriesViewBase;
				if(seriesView != null)
					series = ((DevExpress.XtraCharts.Native.IOwnedElement)seriesView).Owner as Series;
			}
			return series == null ? null : new SeriesDataContainerProxy(series);
		}
	}
	public class SeriesElementDataMemberFieldNamePropertyConverter : FieldNamePropertyConverterBase {
		protected override IDataContainer GetDataContainer(object owner) {
			// Uses the element's owner when that owner is a series, so members of series
			// sub-elements resolve against the series' data member.
			var innerSeriesBase = (owner as DevExpress.XtraCharts.Native.IOwnedElement).With(x => x.Owner as SeriesBase);
			return innerSeriesBase == null ? null : new SeriesDataContainerProxy(innerSeriesBase);
		}
	}
	public class GroupFieldPropertyConverter : FieldNamePropertyConverterBase {
		/// <summary>
		/// Object rather than BindingData, because Convert can hand back either a BindingData or a
		/// plain string.
		/// </summary>
		public override Type VirtualPropertyType { get { return typeof(object); } }
		protected override IDataContainer GetDataContainer(object owner) {
			var xrGroupField = owner as GroupField;
			return xrGroupField.With(x => x.Band.Report);
		}
		/// <summary>
		/// Assumes the owner is a GroupField in a band of a report. With no effective data source
		/// there is nothing to bind, so the raw field name string is shown.
		/// </summary>
		public override object Convert(object value, object owner) {
			var dataContainer = GetDataContainer(owner);
			var dataSource = dataContainer.GetEffectiveDataSource();
			if(dataSource != null) return base.Convert(value, owner);
			return value as string;
		}
		public override object ConvertBack(object value, object owner) {
			// Typed text is stored as it is, with no prefix stripping; only BindingData picks go
			// through the base conversion.
			if(value is string) return value;
			return base.ConvertBack(value, owner);
		}
	}
}
