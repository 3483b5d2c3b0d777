/*
 * Turns a DesignBinding into a BindingData source/member pair for the grid and rebuilds a
 * DesignBinding from the edited pair.
 */
using System;
using System.ComponentModel;
using DevExpress.Mvvm.Native;
using DevExpress.XtraReports.UI;
using DevExpress.Data.Browsing.Design;
using DevExpress.Xpf.Reports.UserDesigner.Native.ReportExtensions;

namespace DevExpress.Xpf.Reports.UserDesigner.Native.PropertyConverters {
	public class DesignBindingPropertyConverter : TypeConverter, IXRPropertyConverter {
		public Type PropertyType { get { return typeof(DesignBinding); } }
		public Type VirtualPropertyType { get { return typeof(BindingData); } }
		public object Convert(object value, object owner) {
			var binding = value as DesignBinding;
			// A binding that has a source but an empty DataMember is shown as unset (null), as is
			// a missing binding.
			if(binding == null || string.IsNullOrEmpty(binding.DataMember)) return null;
			return new BindingData(binding.DataSource, binding.DataMember);
		}
		public object ConvertBack(object value, object owner) {
			// Anything that is not a BindingData, null included, becomes a new empty DesignBinding
			// rather than null.
			return (value as BindingData).Return(x=> new DesignBinding(x.Source, x.Member), () => new DesignBinding());
		}
	}
}
