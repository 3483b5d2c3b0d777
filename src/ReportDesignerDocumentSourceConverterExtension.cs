/*
 * Builds a ReportDesignerDocumentSourceConverter from XAML markup, copying over only the storage
 * and serializer that were actually set, so unset ones leave the converter's own defaults
 * untouched.
 */
using System;
using System.Windows.Markup;
using DevExpress.Utils;
namespace DevExpress.Xpf.Reports.UserDesigner {
    public class ReportDesignerDocumentSourceConverterExtension : MarkupExtension {
        public IReportSerializer ReportSerializer { get; set; }
        public IReportStorage ReportStorage { get; set; }
        /// <summary>
        /// Returns a new converter on every call, so each markup use gets its own instance.
        /// </summary>
        public override object ProvideValue(IServiceProvider serviceProvider) {
            ReportDesignerDocumentSourceConverter converter = new ReportDesignerDocumentSourceConverter();
            if (ReportStorage != null)
                converter.ReportStorage = ReportStorage;
            if(ReportSerializer!=null)
                converter.ReportSerializer = ReportSerializer;
            return converter;
        }
    }
}
