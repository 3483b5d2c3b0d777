/*
 * A markup extension that lets XAML create a SelectionModelToSeriesBaseConverter inline. Each
 * ProvideValue call returns a new converter instead of a shared one.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Markup;
using DevExpress.XtraCharts;
using DevExpress.Diagram.Core;
using DevExpress.Mvvm.UI.Native;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;

namespace DevExpress.Xpf.Reports.UserDesigner.Editors.Native {
    public class SelectionModelToSeriesBaseConverterExtension : MarkupExtension {
        public override object ProvideValue(IServiceProvider serviceProvider) {
            return new SelectionModelToSeriesBaseConverter();
        }
    }
}
