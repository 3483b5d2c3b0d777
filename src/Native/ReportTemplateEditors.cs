/*
 * Value converters and markup extensions for the report designer's XAML. They combine booleans
 * with a logical OR and pick the margins caption that matches the report's measure unit. They also
 * wrap a diagram item in a multi-model for page setup editing. Each converter converts one way
 * only, and ConvertBack throws NotSupportedException.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Data;
using System.Windows.Markup;
using DevExpress.Xpf.Reports.UserDesigner.Native.ReportExtensions;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;
using DevExpress.XtraReports.UI;
using DevExpress.Diagram.Core;
using DevExpress.Diagram.Core.Native;
using DevExpress.Xpf.Reports.UserDesigner.Localization;
using DevExpress.Xpf.Reports.UserDesigner.Editors;
using DevExpress.Xpf.Reports.UserDesigner.Services;
using DevExpress.Mvvm.UI.Interactivity;
using DevExpress.Xpf.Editors;
using System.Windows.Controls;
using DevExpress.Xpf.Editors.Flyout.Native;
using DevExpress.Utils.Internal;
using DevExpress.Xpf.Reports.UserDesigner.Native.Editors;
using DevExpress.Xpf.Printing;

namespace DevExpress.Xpf.Reports.UserDesigner.Native {
	public class OrMultiConverter : IMultiValueConverter {
		public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
			// A value that is not a bool, including null or DependencyProperty.UnsetValue, counts
			// as false. For example, [false, UnsetValue, true] gives true and [UnsetValue] gives
			// false. Aggregate has no seed, so an empty array throws InvalidOperationException.
			return values
				.Select(x => x as bool?)
				.Select(x => x.GetValueOrDefault())
				.Aggregate((a, b) => a || b);
		}
		object[] IMultiValueConverter.ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture) {
			throw new NotSupportedException();
		}
	}
	public class OrMultiConverterExtension : MarkupExtension {
		public override object ProvideValue(IServiceProvider serviceProvider) {
			return new OrMultiConverter();
		}
	}
	public class PageSetupMarginsMeasureUnitTextConverter : IValueConverter {
		public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
			// A direct cast, so a value of another type throws InvalidCastException, while null
			// passes through and yields null.
			var xraMeasureUnitItem = (XtraReportDiagramItem)value;
			if(xraMeasureUnitItem == null) return null;
			switch(xraMeasureUnitItem.XRObject.ReportUnit) {
				case ReportUnit.HundredthsOfAnInch:
					return ReportDesignerLocalizer.GetString(ReportDesignerStringId.PageSetup_MarginsInHundredthsOfAnInch);
				case ReportUnit.TenthsOfAMillimeter:
					return ReportDesignerLocalizer.GetString(ReportDesignerStringId.PageSetup_MarginsInTenthsOfAMillimeter);
				case ReportUnit.Pixels:
					return ReportDesignerLocalizer.GetString(ReportDesignerStringId.PageSetup_MarginsInPixels);
				default:
					// Report units other than the three listed have no caption and throw.
					throw new NotSupportedException();
			}
		}
		public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
			throw new NotSupportedException();
		}
	}
	// The page setup's model of the report item: its editable properties (PaperKind, Landscape, Margins, ...), each
	// written through the item's properties provider as one undoable step, as the property grid writes them.
	public class DiagramItemToMultiModelConverter : MarkupExtension, IValueConverter {
		public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
			var item = value as IDiagramItem;
			// The single item is used both as the owner and as the one-element selection, and the
			// identity context maps each selected item to itself.
			return item == null ? null : MultiPropertyHelper.CreateMultimodel(item, new[] { item }, new ComponentContext<IDiagramItem, IDiagramItem>(x => x));
		}
		public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
			throw new NotSupportedException();
		}
		public override object ProvideValue(IServiceProvider serviceProvider) {
			// Returning itself lets the same instance be declared inline in XAML and used as the
			// converter.
			return this;
		}
	}
	public class PageSetupMarginsMeasureUnitTextConverterExtension : MarkupExtension {
			public override object ProvideValue(IServiceProvider serviceProvider) {
				return new PageSetupMarginsMeasureUnitTextConverter();
			}
		}
}
