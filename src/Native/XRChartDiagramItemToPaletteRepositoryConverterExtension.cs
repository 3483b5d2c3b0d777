/*
 * Creates, from XAML, a XRChartDiagramItemToPaletteRepositoryConverter preset with the repository
 * choice given on the extension, so markup can pick which palette repository to bind.
 */
using System;
using System.Windows.Markup;

namespace DevExpress.Xpf.Reports.UserDesigner.Native {
    public class XRChartDiagramItemToPaletteRepositoryConverterExtension : MarkupExtension {
        public ChartRepository ChartRepository { get; set; }

        public override object ProvideValue(IServiceProvider serviceProvider) {
            return new XRChartDiagramItemToPaletteRepositoryConverter() { ChartRepository = this.ChartRepository };
        }
    }
}
