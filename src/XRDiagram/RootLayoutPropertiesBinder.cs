/*
 * An extension method connects a report's root layout properties to the XtraReport, so that page
 * and snapping settings changed on the layout side are written into the report. Eight
 * one-way-to-source bindings cover roll paper, paper kind, orientation, page width and height,
 * margins, snapping mode and snap grid size. The layout side is then filled from values captured
 * beforehand.
 */
using DevExpress.Mvvm;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram.Layout;
using DevExpress.XtraReports.UI;
using System.Windows;
using System.Windows.Data;
using System.Drawing.Printing;
using DevExpress.XtraReports;

namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram {
    public static class RootLayoutPropertiesBinder {
        public static void Bind(this RootLayoutProperties layoutProperties, XtraReport xrObject) {
            // The snapshot is taken before binding because setting a OneWayToSource binding
            // immediately pushes the layout object's current value into the report, so reading
            // afterwards would return overwritten settings.
            bool rollPaper = xrObject.RollPaper;
            int pageWidth = xrObject.PageWidth;
            int pageHeight = xrObject.PageHeight;
            PaperKind paperKind = xrObject.PaperKind;
            bool landscape = xrObject.Landscape;
            Margins margins = xrObject.Margins;
            SnappingMode snappingMode = xrObject.SnappingMode;
            float snapGridSize = xrObject.SnapGridSize;
            BindingOperations.SetBinding(layoutProperties, RootLayoutProperties.RollPaperProperty, new Binding(BindableBase.GetPropertyName(() => xrObject.RollPaper)) { Source = xrObject, Mode = BindingMode.OneWayToSource });
            BindingOperations.SetBinding(layoutProperties, RootLayoutProperties.PaperKindProperty, new Binding(BindableBase.GetPropertyName(() => xrObject.PaperKind)) { Source = xrObject, Mode = BindingMode.OneWayToSource });
            BindingOperations.SetBinding(layoutProperties, RootLayoutProperties.LandscapeProperty, new Binding(BindableBase.GetPropertyName(() => xrObject.Landscape)) { Source = xrObject, Mode = BindingMode.OneWayToSource });
            // PageWidthF and PageHeightF bind to the report's int PageWidth and PageHeight, so the
            // captured int values are widened when they are assigned below.
            BindingOperations.SetBinding(layoutProperties, RootLayoutProperties.PageWidthFProperty, new Binding(BindableBase.GetPropertyName(() => xrObject.PageWidth)) { Source = xrObject, Mode = BindingMode.OneWayToSource });
            BindingOperations.SetBinding(layoutProperties, RootLayoutProperties.PageHeightFProperty, new Binding(BindableBase.GetPropertyName(() => xrObject.PageHeight)) { Source = xrObject, Mode = BindingMode.OneWayToSource });
            BindingOperations.SetBinding(layoutProperties, RootLayoutProperties.PageMarginFProperty, new Binding(BindableBase.GetPropertyName(() => xrObject.Margins)) { Source = xrObject, Mode = BindingMode.OneWayToSource });
            BindingOperations.SetBinding(layoutProperties, RootLayoutProperties.SnappingModeProperty, new Binding(BindableBase.GetPropertyName(() => xrObject.SnappingMode)) { Source = xrObject, Mode = BindingMode.OneWayToSource });
            BindingOperations.SetBinding(layoutProperties, RootLayoutProperties.SnapGridSizeProperty, new Binding(BindableBase.GetPropertyName(() => xrObject.SnapGridSize)) { Source = xrObject, Mode = BindingMode.OneWayToSource });
            // The writes happen in this order, so the report receives roll paper, paper kind and
            // orientation before page size, margins and snapping settings.
            layoutProperties.RollPaper = rollPaper;
            layoutProperties.PaperKind = paperKind;
            layoutProperties.Landscape = landscape;
            layoutProperties.PageWidthF = pageWidth;
            layoutProperties.PageHeightF = pageHeight;
            layoutProperties.PageMarginF = margins;
            layoutProperties.SnappingMode = snappingMode;
            layoutProperties.SnapGridSize = snapGridSize;
        }
    }
}
