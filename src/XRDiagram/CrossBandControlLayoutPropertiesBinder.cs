/*
 * An extension method links a cross-band control's layout properties to the report control, so
 * that edits made on the layout side flow back to the control. It uses one-way-to-source WPF
 * bindings for the width, both points and both bands. It then seeds the layout side from the
 * control's values, which were read before any binding existed.
 */
using DevExpress.Mvvm;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram.Layout;
using DevExpress.XtraReports.UI;
using System.Windows;
using System.Windows.Data;
using System.Drawing.Printing;
using DevExpress.XtraReports;

namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram {
    public static class CrossBandControlLayoutPropertiesBinder {
        public static void Bind(this CrossBandControlLayoutProperties layoutProperties, XRCrossBandControl xrObject) {
            // Current values are captured first because a OneWayToSource binding pushes the
            // target's value to the source as soon as it is set, which would overwrite these
            // control properties with the layout object's defaults.
            Band startBand = xrObject.StartBand;
            Band endBand = xrObject.EndBand;
            DevExpress.Utils.PointFloat startPointFlaot = xrObject.StartPointFloat;
            DevExpress.Utils.PointFloat endPointFlaot = xrObject.EndPointFloat;
            float widthF = xrObject.WidthF;
            BindingOperations.SetBinding(layoutProperties, CrossBandControlLayoutProperties.WidthFProperty, new Binding(BindableBase.GetPropertyName(() => xrObject.WidthF)) { Source = xrObject, Mode = BindingMode.OneWayToSource });
            BindingOperations.SetBinding(layoutProperties, CrossBandControlLayoutProperties.StartPointFProperty, new Binding(BindableBase.GetPropertyName(() => xrObject.StartPointFloat)) { Source = xrObject, Mode = BindingMode.OneWayToSource });
            BindingOperations.SetBinding(layoutProperties, CrossBandControlLayoutProperties.EndPointFProperty, new Binding(BindableBase.GetPropertyName(() => xrObject.EndPointFloat)) { Source = xrObject, Mode = BindingMode.OneWayToSource });
            BindingOperations.SetBinding(layoutProperties, CrossBandControlLayoutProperties.StartBandProperty, new Binding(BindableBase.GetPropertyName(() => xrObject.StartBand)) { Source = xrObject, Mode = BindingMode.OneWayToSource });
            BindingOperations.SetBinding(layoutProperties, CrossBandControlLayoutProperties.EndBandProperty, new Binding(BindableBase.GetPropertyName(() => xrObject.EndBand)) { Source = xrObject, Mode = BindingMode.OneWayToSource });
            // Assigning the saved values restores them on the layout object and, through the new
            // bindings, writes the same values back to xrObject.
            layoutProperties.StartBand = startBand;
            layoutProperties.EndBand = endBand;
            layoutProperties.StartPointF = startPointFlaot;
            layoutProperties.EndPointF = endPointFlaot;
            layoutProperties.WidthF = widthF;
        }
    }
}
