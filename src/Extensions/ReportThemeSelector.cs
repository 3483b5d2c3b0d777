/*
 * The first page of the report manager's new-report wizard: the office themes to choose from
 * (each with the shades of its colors for the preview) and the chosen one. ReportStyles names the
 * report styles that a theme is applied to.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using DevExpress.XtraReports.UI;
using DevExpress.XtraRichEdit.Model;

namespace DevExpress.Xpf.Reports.UserDesigner.Extensions {
	public class ThemeInfo {
		public OfficeTheme Theme { get; set; }
		public IEnumerable<System.Windows.Media.Color> Shades { get; set; }
	}
	public class ReportThemeSelector : Control {
		public static readonly DependencyProperty SelectedThemeProperty = DependencyProperty.Register("SelectedTheme", typeof(ThemeInfo), typeof(ReportThemeSelector),
			new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));
		static ReportThemeSelector() {
			DefaultStyleKeyProperty.OverrideMetadata(typeof(ReportThemeSelector), new FrameworkPropertyMetadata(typeof(ReportThemeSelector)));
		}
		public ThemeInfo SelectedTheme {
			get { return (ThemeInfo)GetValue(SelectedThemeProperty); }
			set { SetValue(SelectedThemeProperty, value); }
		}
	}
	public class ReportStyles {
		public XRControlStyle Header { get; set; }
		public XRControlStyle GroupHeader { get; set; }
		public XRControlStyle Footer { get; set; }
		public XRControlStyle GroupFooter { get; set; }
		public XRControlStyle DetailEven { get; set; }
		public XRControlStyle DetailOdd { get; set; }
	}
}
