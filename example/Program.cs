/*
 * Builds a WPF window that opens a one-label sample report in a report designer, next to a small
 * product grid with a Reports toolbar button. The grid's view carries a report manager service,
 * and the split button's behavior is given that same service. The grid's template is replaced by a
 * read-only DataGrid bound to the grid's items. The report is opened only after the window has
 * loaded.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using DevExpress.Mvvm.UI.Interactivity;
using DevExpress.Xpf.Bars;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Reports.UserDesigner;
using DevExpress.Xpf.Reports.UserDesigner.Extensions;
using DevExpress.XtraReports.UI;

namespace ReportDesignerExample {
    static class Program {
        /// <summary>
        /// WPF windows and controls can only be created on a single-threaded apartment thread, so
        /// without this attribute creating them throws.
        /// </summary>
        [STAThread]
        static void Main() {
            var application = new Application();
            var report = new XtraReport { Name = "SampleReport", DisplayName = "Sample report" };
            var detail = new DetailBand { HeightF = 50 };
            detail.Controls.Add(new XRLabel { Name = "label1", Text = "Hello, report designer", WidthF = 300, HeightF = 25 });
            report.Bands.Add(detail);

            var designer = new ReportDesigner();

            // A grid whose reports the report manager keeps: the bar's button lists them and makes new ones.
            var grid = new GridControl { ItemsSource = new[] {
                new { Product = "Chai", Category = "Beverages", Price = 18m },
                new { Product = "Aniseed Syrup", Category = "Condiments", Price = 10m },
                new { Product = "Tofu", Category = "Produce", Price = 23.25m } } };
            foreach(var field in new[] { "Product", "Category", "Price" })
                grid.Columns.Add(new GridColumn { FieldName = field, Header = field });
            var rows = new FrameworkElementFactory(typeof(DataGrid));
            rows.SetValue(DataGrid.IsReadOnlyProperty, true);
            // The rows come from the grid's own ItemsSource through the templated parent, so the
            // DataGrid shows the three products with columns generated from their properties.
            rows.SetBinding(ItemsControl.ItemsSourceProperty, new Binding("ItemsSource") { RelativeSource = RelativeSource.TemplatedParent });
            grid.Template = new ControlTemplate(typeof(GridControl)) { VisualTree = rows };
            var view = new TableView();
            grid.View = view;
            var service = new GridReportManagerService { Name = "ProductReports" };
            Interaction.GetBehaviors(view).Add(service);
            var reportsButton = new BarSplitButtonItem { Content = "Reports" };
            // The behavior gets the same service object that sits on the view, which ties the
            // button to this grid.
            Interaction.GetBehaviors(reportsButton).Add(new ReportManagerBehavior { Service = service });
            var reports = new ToolBarControl();
            reports.Items.Add(reportsButton);
            var manager = new DockPanel { Width = 320 };
            DockPanel.SetDock(reports, Dock.Top);
            manager.Children.Add(reports);
            // As the last child, the grid fills the space below the toolbar.
            manager.Children.Add(grid);

            var content = new DockPanel();
            content.Children.Add(manager);
            // The manager panel docks left by default, and the designer, added last, fills the
            // rest of the window.
            content.Children.Add(designer);
            var window = new Window { Title = "Report designer example", Width = 1200, Height = 800, Content = content };
            window.Loaded += (s, e) => designer.OpenDocument(report);
            application.Run(window);
        }
    }
}
