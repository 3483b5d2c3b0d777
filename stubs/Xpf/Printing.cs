// Plain stand-in for the framework's types (DevExpress.Xpf.Printing, DevExpress.Xpf.Printing.Native), written from the library's calls.
using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Windows;

namespace DevExpress.Xpf.Printing {
    public interface IPrintableControl { }
    public enum PrintingStringId { ChangeName, Cmd_DeleteReport, ConfirmationDeleteReport, CreateCatalogReportFillerMenuItemCaption, FileType_Print, MsgError, NewReportWizardCaption, OpenInDesigner, PreviewReportSource, RenameDialogEnterName }
    // English defaults of the strings the library shows; the delete confirmation takes the report's name.
    public static class PrintingLocalizer {
        static readonly System.Collections.Generic.Dictionary<PrintingStringId, string> strings = new System.Collections.Generic.Dictionary<PrintingStringId, string> {
            { PrintingStringId.ChangeName, "Rename" },
            { PrintingStringId.Cmd_DeleteReport, "Delete" },
            { PrintingStringId.ConfirmationDeleteReport, "Are you sure you want to delete the \"{0}\" report?" },
            { PrintingStringId.CreateCatalogReportFillerMenuItemCaption, "New Report..." },
            { PrintingStringId.FileType_Print, "Print" },
            { PrintingStringId.MsgError, "Error" },
            { PrintingStringId.NewReportWizardCaption, "New Report" },
            { PrintingStringId.OpenInDesigner, "Edit" },
            { PrintingStringId.PreviewReportSource, "Preview" },
            { PrintingStringId.RenameDialogEnterName, "Enter the report name" },
        };
        /// <summary>
        /// Fixed English text for any UI culture, unlike DevExpress, whose strings can be
        /// localized. An id missing from the table gives its enum name.
        /// </summary>
        public static string GetString(PrintingStringId id) { string value; return strings.TryGetValue(id, out value) ? value : id.ToString(); }
    }
    public class InplaceEditorInfo {
        public InplaceEditorInfo(string editorName, string category) { EditorName = editorName; Category = category; }
        public string EditorName { get; private set; }
        public string Category { get; private set; }
    }
    public class EditingFieldExtensions {
        public static EditingFieldExtensions Instance { get; } = new EditingFieldExtensions();
        public ObservableCollection<InplaceEditorInfo> EditorInfoCollection { get; } = new ObservableCollection<InplaceEditorInfo>();
    }
    // The preview of a document source (a report): its look comes from the application's styles.
    public class DocumentPreviewControl : System.Windows.Controls.Control {
        public static readonly DependencyProperty DocumentSourceProperty = DependencyProperty.Register("DocumentSource", typeof(object), typeof(DocumentPreviewControl), new PropertyMetadata(null));
        public object DocumentSource { get { return GetValue(DocumentSourceProperty); } set { SetValue(DocumentSourceProperty, value); } }
    }
    public class PrintableControlLink {
        public PrintableControlLink(object printableControl) { PrintableControl = printableControl; }
        public object PrintableControl { get; private set; }
        public DevExpress.XtraPrinting.PrintingSystemBase PrintingSystem { get; } = new DevExpress.XtraPrinting.PrintingSystem();
        /// <summary>
        /// The options are ignored: the control is drawn as on screen at its size and 96 dpi,
        /// always as PNG. DevExpress instead exports the printed document in the format the options
        /// name.
        /// </summary>
        public void ExportToImage(Stream stream, DevExpress.XtraPrinting.ImageExportOptions options) {
            var element = PrintableControl as FrameworkElement;
            var bitmap = new System.Windows.Media.Imaging.RenderTargetBitmap(System.Math.Max(1, (int)(element?.ActualWidth ?? 1)), System.Math.Max(1, (int)(element?.ActualHeight ?? 1)), 96, 96, System.Windows.Media.PixelFormats.Pbgra32);
            if(element != null) bitmap.Render(element);
            var encoder = new System.Windows.Media.Imaging.PngBitmapEncoder();
            encoder.Frames.Add(System.Windows.Media.Imaging.BitmapFrame.Create(bitmap));
            encoder.Save(stream);
            stream.Position = 0;
        }
    }
}
namespace DevExpress.Xpf.Printing.Native {
    public static class XamlReaderHelper {
        public static object Load(Stream stream) { return System.Windows.Markup.XamlReader.Load(stream); }
    }
}
