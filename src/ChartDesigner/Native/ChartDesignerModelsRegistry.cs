/*
 * Maps report control types and chart element types to delegates that build the chart designer's
 * diagram items, one for each object shown on the design surface. The class implements two
 * explicitly typed registries. One fills the control factory: it first raises the shared
 * default-control registration, then adds bands, the chart, four data source kinds, pivot grid
 * parts and a component fallback. The other fills the chart element factory with diagrams, axes,
 * series, labels, panes, lines, strips, legends, titles, views, indicators, annotations and
 * points. Each delegate builds a new item on every call. Base and derived types are both
 * registered, for example SeriesBase and Series.
 */
using DevExpress.XtraCharts;
using DevExpress.XtraReports.UI;
using DevExpress.DataAccess.Sql;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;
using DevExpress.Xpf.Reports.UserDesigner.Native;
using System.ComponentModel;
using DevExpress.XtraReports.UI.PivotGrid;
using DevExpress.DataAccess.ObjectBinding;
using DevExpress.DataAccess.Excel;
using DevExpress.Xpf.Reports.UserDesigner;
using DevExpress.DataAccess.EntityFramework;
namespace DevExpress.Xpf.Reports.UserDesigner.ChartDesigner.Native
{
    public class ChartDesignerModelsRegistry : IModelRegistry<XRControlModelFactory>, IModelRegistry<XRChartElementModelFactory>, IModelRegistry
    {
        void IModelRegistry<XRControlModelFactory>.Register(XRControlModelFactory factory)
        {
            // Lets the shared default-control registration run on this factory before any of the
            // chart designer's own entries below are added.
            DefaultControlsRegistry.RaiseRegisterControls(factory);
            
            // Bands get the chart designer's band item. Their control containers get the general
            // container item.
            factory.Register<Band>(() => { return new ChartDesignerBandDiagramItem(); });
            factory.Register<BandControlsContainer>(() => { return new BandControlsContainerDiagramItem(); });

            factory.Register<XRChart>(() => { return new DesignerXRChartDiagramItem(); });

            // Each data source kind registered here has its own diagram item type.
            factory.Register<SqlDataSource>(() => { return new SqlDataSourceDiagramItem(); });
            factory.Register<EFDataSource>(() => { return new EFDataSourceDiagramItem(); });
            factory.Register<ObjectDataSource>(() => { return new ObjectDataSourceDiagramItem(); });
            factory.Register<ExcelDataSource>(() => { return new ExcelDataSourceDiagramItem(); });

            factory.Register<XRPivotGrid>(() => { return new XRPivotGridDiagramItem(); });
            factory.Register<XRPivotGridField>(() => { return new XRPivotGridFieldDiagramItem(); });
            
            // IComponent is the widest type registered here. It is paired with the default
            // component item.
            factory.Register<IComponent>(() => { return new DefaultXRComponentDiagramItem(); });
        }
        void IModelRegistry<XRChartElementModelFactory>.Register(XRChartElementModelFactory factory)
        {
            // XYDiagram derives from XYDiagram2D, so both the concrete diagram and its 2D base
            // have their own entries.
            factory.Register<XYDiagram>(() => new ChartXYDiagramDiagramItem());
            factory.Register<XYDiagram2D>(() => new ChartXYDiagram2DDiagramItem());
            factory.Register<SwiftPlotDiagram>(() => new ChartSwiftPlotDiagramDiagramItem());
            factory.Register<RadarDiagram>(() => new RadarDiagramDiagramItem());
            factory.Register<XYDiagram3D>(() => new ChartXYDiagram3DDiagramItem());

            // Ordinary primary and secondary axes share one generic item, which is closed over the
            // exact axis class. The swift plot axes below use the 2D variant, and Axis3D uses a
            // non-generic item.
            factory.Register<AxisX>(() => new ChartAxisDiagramItem<AxisX>());
            factory.Register<AxisY>(() => new ChartAxisDiagramItem<AxisY>());
            factory.Register<SecondaryAxisX>(() => new ChartAxisDiagramItem<SecondaryAxisX>());
            factory.Register<SecondaryAxisY>(() => new ChartAxisDiagramItem<SecondaryAxisY>());
            factory.Register<SwiftPlotDiagramAxisX>(() => new ChartAxis2DDiagramItem<SwiftPlotDiagramAxisX>());
            factory.Register<SwiftPlotDiagramAxisY>(() => new ChartAxis2DDiagramItem<SwiftPlotDiagramAxisY>());
            factory.Register<SwiftPlotDiagramSecondaryAxisX>(() => new ChartAxis2DDiagramItem<SwiftPlotDiagramSecondaryAxisX>());
            factory.Register<SwiftPlotDiagramSecondaryAxisY>(() => new ChartAxis2DDiagramItem<SwiftPlotDiagramSecondaryAxisY>());
            factory.Register<Axis3D>(() =>new ChartAxis3DDiagramItem());

            factory.Register<SeriesLabelBase>(() => new ChartSeriesLabelBaseDiagramItem());
            factory.Register<SeriesBase>(() => new ChartDesignerSeriesBaseDiagramItem());
            factory.Register<Series>(() => new ChartDesignerSeriesDiagramItem());
            // Fully qualified so that the chart library's Diagram base class is meant, not another
            // symbol named Diagram in scope here.
            factory.Register<DevExpress.XtraCharts.Diagram>(() => new ChartDiagramDiagramItem());

            factory.Register<XYDiagramPaneBase>(() => new ChartXYDiagramPaneDiagramItem());
            
            factory.Register<ConstantLine>(() => new ChartConstantLineDiagramItem());
            factory.Register<ScaleBreak>(() => new ChartScaleBreakDiagramItem());
            factory.Register<Strip>(() => new ChartStripDiagramItem());

            factory.Register<CustomAxisLabel>(() => new ChartCustomAxisLabelDiagramItem());
            factory.Register<Legend>(() => new ChartLegendDiagramItem());
            factory.Register<ChartTitle>(() => new ChartChartTitleDiagramItem());

            factory.Register<RadarAxisX>(() => new RadarAxisXDiagramItem());
            factory.Register<RadarAxisY>(() => new RadarAxisYDiagramItem());

            // View base classes are registered at several levels: the general view, the XY 2D view
            // and the simple-diagram view.
            factory.Register<SeriesViewBase>(() => new SeriesViewBaseDiagramItem());
            factory.Register<XYDiagram2DSeriesViewBase>(() => new XYDiagram2DSeriesViewBaseDiagramItem());
            factory.Register<Indicator>(() => new IndicatorDiagramItem());
            factory.Register<Annotation>(() => new AnnotationDiagramItem());
            factory.Register<SeriesTitle>(() => new ChartSeriesTitleDiagramItem());
            factory.Register<SimpleDiagramSeriesViewBase>(() => new ChartSimpleDiagramSeriesViewBaseDiagramItem());
            factory.Register<SeriesPoint>(() => new ChartSeriesPointDiagramItem());
        }
    }
}
