/*
 * Shows pivot grid printing options with a preview image that is rebuilt whenever they change. A
 * PrintOptions object wraps the diagram item's report object, and its change event, like the
 * view's PreviewLoaded call, queues a request for a new image from IPivotGridPreviewService. The
 * preview data source is a fixed sample table built once in the constructor and exposed for the
 * preview.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Windows.Media;
using System.Windows.Threading;
using DevExpress.Mvvm;
using DevExpress.Mvvm.DataAnnotations;
using DevExpress.Mvvm.POCO;
using DevExpress.Xpf.Reports.UserDesigner.PivotGridDesigner.Native;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;
using DevExpress.Xpf.Printing.Native;
using DevExpress.Mvvm.Native;

namespace DevExpress.Xpf.Reports.UserDesigner.PivotGridDesigner {
    [POCOViewModel]
    public class PrintingSettingsPageViewModel : PageViewModelBase {
        readonly PrintOptions options;
        readonly object previewDataSource;
        public static PrintingSettingsPageViewModel Create(GroupViewModel group, XRPivotGridDiagramItem pivotGridDiagramItem) {
            return ViewModelSource.Create(() => new PrintingSettingsPageViewModel(group, pivotGridDiagramItem));
        }
        protected PrintingSettingsPageViewModel(GroupViewModel group, XRPivotGridDiagramItem pivotGridDiagramItem) : base(pivotGridDiagramItem, group, "Printing Settings") {
            // Every change to the print options triggers a new preview image.
            options = new PrintOptions(pivotGridDiagramItem.XRObject);
            options.PrintOptionsChanged += (s, e) => UpdatePreview();
            // Built once per page, so every preview is drawn from the same sample rows.
            previewDataSource = CreatePreviewDataSource();
        }        
        public override string Description { get { return string.Empty; } }
        public PrintOptions Options { get { return options; } }
        public virtual ImageSource PreviewImage { get; set; }
        public object PreviewDataSource { get { return previewDataSource; } }
        /// <summary>
        /// Called when the preview is loaded so the first image appears before any option changes.
        /// </summary>
        public void PreviewLoaded() {
            UpdatePreview();
        }
        /// <summary>
        /// Builds eight sample rows for two categories, two products each and the years 1995 and
        /// 1996, with sale and quantity values for the preview.
        /// </summary>
        object CreatePreviewDataSource() {
            DataTable dataTable = new DataTable();
            dataTable.Columns.Add("Category Name", typeof(string));
            dataTable.Columns.Add("Product Name", typeof(string));
            dataTable.Columns.Add("Year", typeof(int));
            dataTable.Columns.Add("Sale", typeof(float));
            dataTable.Columns.Add("Quantity", typeof(int));
            dataTable.Columns.Add("Employee Name", typeof(string));
            dataTable.Rows.Add("Beverages", "Chai", 1995, 5070.6, 319);
            dataTable.Rows.Add("Beverages", "Chai", 1996, 6295.5, 399);
            dataTable.Rows.Add("Beverages", "Ipoh Coffee", 1995, 10034.9, 228);
            dataTable.Rows.Add("Beverages", "Ipoh Coffee", 1996, 8560.6, 216);
            dataTable.Rows.Add("Confections", "Chocolade", 1995, 1282.01, 130);
            dataTable.Rows.Add("Confections", "Chocolade", 1996, 86.7, 8);
            dataTable.Rows.Add("Confections", "Scottish Breads", 1995, 3909, 380);
            dataTable.Rows.Add("Confections", "Scottish Breads", 1996, 4175.0, 354);
            // Returns the table's DataView rather than the DataTable.
            return dataTable.DefaultView;
        }
        void UpdatePreview() {
            // The image request is queued on the current thread's Dispatcher instead of run at
            // once, so it happens after the code raising the change has finished; the result
            // replaces PreviewImage.
            Dispatcher.CurrentDispatcher.BeginInvoke(new Action(() => {
                PreviewImage = this.GetService<IPivotGridPreviewService>().CreatePreviewImage();
            }));
        }
    }
}
