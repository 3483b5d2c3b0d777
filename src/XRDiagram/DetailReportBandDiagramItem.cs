/*
 * Diagram item for a DetailReportBand. It mirrors the band's DataSource and DataMember in
 * dependency properties, writes edits of them back to the band, and offers them in the property
 * grid, with DataMember shown through a converter. Sync records both values in a transaction and
 * then asks every nested synchronizable model to do the same, so one call covers the whole detail
 * report.
 */
namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram {
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Windows;
	using System.Windows.Data;
	using DevExpress.Diagram.Core.Native.Types;
	using DevExpress.Diagram.Core;
	using DevExpress.Diagram.Core.GeometryAdorners;
	using DevExpress.Diagram.Core.Layout.Native;
	using System.Collections;
	using System.Windows.Data.Native;
	using DevExpress.Diagram.Core.Native;
	using DevExpress.Data;
	using DevExpress.Mvvm.Native;
	using AppClipboard;
	using ClipboardFormatBinding;
	using DevExpress.Diagram.Core.Native.Geometry;
	using DevExpress.Mvvm;
	using DevExpress.Xpf.Reports.UserDesigner.Native;
	using DevExpress.Xpf.Diagram;
	using DevExpress.Xpf.Reports.UserDesigner.Native.Clipboard;
	using DevExpress.Mvvm.NativeInterfaces;
	using DevExpress.Xpf.Reports.UserDesigner.XRDiagram.Native;
	using DevExpress.XtraReports.UI;
	using System.Linq.Expressions;
	using DevExpress.Mvvm.UI.Native;
	using DevExpress.Xpf.Reports.UserDesigner.Native.PropertyConverters;

	public class DetailReportBandDiagramItem : BandDiagramItem, ISupportSyncProperties {
		/// <summary>
		/// Property names are taken from IDataContainerBase once, so that Sync can name them to the
		/// change service without string literals.
		/// </summary>
		static readonly string nameofDataSource = ExpressionHelper.GetPropertyName((IDataContainerBase x) => x.DataSource);
		static readonly string nameofDataMember = ExpressionHelper.GetPropertyName((IDataContainerBase x) => x.DataMember);
		#region static
		public static readonly DependencyProperty DataSourceProperty;
		public static readonly DependencyProperty DataMemberProperty;
		/// <summary>
		/// Both properties raise property-changed notifications. DataSource starts as null and
		/// DataMember as an empty string until InitializeCore copies in the band's values.
		/// </summary>
		static DetailReportBandDiagramItem() {
			DependencyPropertyRegistrator<DetailReportBandDiagramItem>.New()
				.Register(d => d.DataSource, out DataSourceProperty, null, d => d.RaisePropertyChanged(() => d.DataSource))
				.Register(d => d.DataMember, out DataMemberProperty, "", d => d.RaisePropertyChanged(() => d.DataMember));
		}
		#endregion
		public DetailReportBandDiagramItem() {
			// The band kind is set at construction, before any report object is attached.
			SetBandKind(BandKind.DetailReport);
		}
		public new DetailReportBand XRObject {
			// A direct cast, so it throws InvalidCastException if the attached object is not a
			// DetailReportBand.
			get { return (DetailReportBand)base.XRObject; }
		}
		protected override void InitializeCore() {
			base.InitializeCore();
			// Values are saved first because the OneWayToSource bindings below write the
			// properties' current defaults, null and an empty string, into the band as soon as
			// they are set.
			var dataSource = XRObject.DataSource;
			var dataMemmer = XRObject.DataMember;
			this.SetBinding(DataSourceProperty, new Binding(BindableBase.GetPropertyName(() => XRObject.DataSource)) { Source = XRObject, Mode = BindingMode.OneWayToSource });
			this.SetBinding(DataMemberProperty, new Binding(BindableBase.GetPropertyName(() => XRObject.DataMember)) { Source = XRObject, Mode = BindingMode.OneWayToSource });
			// Assigning the saved values restores the band and fills in the item. From now on
			// edits flow only from the item to the band, so changes made directly on the band are
			// not seen here.
			DataSource = dataSource;
			DataMember = dataMemmer;
		}
		protected override IEnumerable<PropertyDescriptor> GetEditableProperties() {
			// DataSource is shown through a plain wrapper around its dependency property
			// descriptor, while DataMember goes through DataMemberPropertyConverter.
			return base.GetEditableProperties().InjectProperty(new PropertyDescriptorWrapper(DependencyPropertyDescriptor.FromProperty(DataSourceProperty, typeof(DetailReportBandDiagramItem))))
				.InjectProperty(ConvertablePropertyDescriptor.Create(DataMemberProperty, new DataMemberPropertyConverter()));
		}
		void ISupportSyncProperties.Sync(DevExpress.Utils.ITransaction transaction) {
			// Both values are recorded as property changes inside the given transaction. They are
			// read from the band, which the bindings keep current with the item.
			Report.MakeChanges(transaction, (IXRChangeService changes) => {
				changes.SetProperty(XRObject, nameofDataSource, XRObject.DataSource);
				changes.SetProperty(XRObject, nameofDataMember, XRObject.DataMember);
			});
			// Next, every nested model that supports syncing runs its own Sync under the same
			// transaction, so a nested item of this class repeats the process for its own band.
			XRObject.EnumerateSupportSyncProperties(Report.Factory).ForEach(x => x.Sync(transaction));
		}
		public object DataSource { get { return GetValue(DataSourceProperty); } set { SetValue(DataSourceProperty, value); } }
		public string DataMember { get { return (string)GetValue(DataMemberProperty); } set { SetValue(DataMemberProperty, value); } }
	}
}
