/*
 * Adapts the report chart diagram item for the chart designer's property grid. It drops the name
 * descriptor and appends proxy descriptors for the chart's Border and OptionsPrint and for the
 * border's Visibility, Color and Thickness. GetChartElementProperty builds each proxy: it binds
 * the proxy to the owning object returned by a callback and hides it according to the diagram's
 * PropertyGridKey flags. The static constructor overrides
 * ChartDesignerDialogServiceTemplateProperty metadata with a null callback. An assignable callback
 * receives logic-item updates.
 */
namespace DevExpress.Xpf.Reports.UserDesigner.ChartDesigner.Native {
    using DevExpress.Diagram.Core.Native;
    using DevExpress.Mvvm.Native;
    using DevExpress.Mvvm.UI.Native;
    using DevExpress.Xpf.Reports.UserDesigner.Native;
    using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;
    using DevExpress.XtraCharts.Native;
    using DevExpress.XtraReports;
    using DevExpress.XtraReports.Localization;
    using System;
    using System.ComponentModel;
    using System.Linq;
    using System.Linq.Expressions;

    public class DesignerXRChartDiagramItem : DevExpress.Xpf.Reports.UserDesigner.XRDiagram.XRChartDiagramItem {
        protected override System.Collections.Generic.IEnumerable<PropertyDescriptor> GetEditableProperties() {
            // Border and OptionsPrint use the options-tab key, while the three border members use
            // the properties-tab key, so one grid mode can hide one group and leave the other
            // visible.
            return base.GetEditableProperties().Where(
                    x => !(x is NamePropertyDescriptor))
                .Concat(GetChartProperty(x => x.Border, PropertyGridKey.HideInChartDesignerOptionsTab, new SRCategoryAttribute(ReportStringId.CatAppearance)).Yield())
                .Concat(GetChartProperty(x => x.OptionsPrint, PropertyGridKey.HideInChartDesignerOptionsTab).Yield())
                .Concat(GetChartElementProperty<DevExpress.XtraCharts.RectangularBorder>(x => x.Visibility, x => x.XRObject.Chart.Border, PropertyGridKey.HideInChartDesignerPropertiesTab, new CategoryAttribute("Border")).Yield())
                .Concat(GetChartElementProperty<DevExpress.XtraCharts.RectangularBorder>(x => x.Color, x => x.XRObject.Chart.Border, PropertyGridKey.HideInChartDesignerPropertiesTab, new CategoryAttribute("Border")).Yield())
                .Concat(GetChartElementProperty<DevExpress.XtraCharts.RectangularBorder>(x => x.Thickness, x => x.XRObject.Chart.Border, PropertyGridKey.HideInChartDesignerPropertiesTab, new CategoryAttribute("Border")).Yield());
        }
        static DesignerXRChartDiagramItem() {
            DependencyPropertyRegistrator<DesignerXRChartDiagramItem>.New()
                .OverrideMetadata(ChartDesignerDialogServiceTemplateProperty, (Action<DesignerXRChartDiagramItem>)null);
        }
        PropertyDescriptor GetChartProperty(Expression<Func<DevExpress.XtraCharts.Native.Chart, object>> property, PropertyGridKey key, CategoryAttribute categoryAttribute = null) {
            return GetChartElementProperty(property, x => x.XRObject.Chart, key, categoryAttribute);
        }
        /// <summary>
        /// getRealComponent chooses the object behind the descriptor, such as the chart itself
        /// (GetChartProperty) or the chart's border.
        /// </summary>
        PropertyDescriptor GetChartElementProperty<TOwner>(Expression<Func<TOwner, object>> property, Func<DesignerXRChartDiagramItem, object> getRealComponent, PropertyGridKey key, CategoryAttribute categoryAttribute = null) {
            var propertyGridMode = XRDiagramItemBase.GetDiagram(this).PropertyGridKey;
            var descr = (PropertyDescriptor)XRProxyPropertyDescriptor.Create<DesignerXRChartDiagramItem>(ExpressionHelper.GetProperty(property), getRealComponent);
            // Flag test: the descriptor is hidden only when every bit of key is set in the
            // diagram's mode; a mode lacking those bits leaves it visible.
            if ((propertyGridMode & key) == key)
                descr = descr.HideInPropertyGrid();
            // Only Border and the border members pass a category, so OptionsPrint keeps whatever
            // attributes its descriptor already carries.
            if (categoryAttribute != null) descr = descr.ConcatAttributes(categoryAttribute);
            return descr;
        }
        internal Action<XRObjectDiagramItem> UpdateLogicItemsCallback;
        /// <summary>
        /// Forwards the item to UpdateLogicItemsCallback through Do, which skips the call when no
        /// callback has been assigned.
        /// </summary>
        internal void UpdateLogicItems(XRObjectDiagramItem item) {
            UpdateLogicItemsCallback.Do(x => x(item));
        }
    }
}
