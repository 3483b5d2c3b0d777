/*
 * Supplies the report designer with a constructor for the diagram item of each kind of report
 * object. The class implements four registry interfaces, one per factory kind: the report root,
 * controls and components, chart elements, and table-of-contents parts. Each Register method fills
 * the factory it receives with pairs of a type and a lambda, and every lambda builds a new item
 * each time it is invoked. The controls factory also hands itself to DefaultControlsRegistry once
 * the standard entries are in place.
 */
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;
using DevExpress.XtraCharts;
using DevExpress.XtraReports.UI;
using DevExpress.XtraReports.Parameters;
using System.ComponentModel;
using DevExpress.DataAccess.Excel;
using DevExpress.DataAccess.EntityFramework;
using DevExpress.DataAccess.ObjectBinding;
using DevExpress.DataAccess.Sql;
using DevExpress.XtraReports.UI.PivotGrid;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram.Native;
using DevExpress.XtraReports.Native.Chart;

namespace DevExpress.Xpf.Reports.UserDesigner.Native {
	/// <summary>
	/// Holds no state, so one instance can fill any number of factories, and each interface method
	/// only touches the factory it is given.
	/// </summary>
	public class StandardModelsRegistry :
		IModelRegistry<XtraReportModelFactory>,
		IModelRegistry<XRControlModelFactory>,
		IModelRegistry<XRChartElementModelFactory>,
		IModelRegistry<XRTableOfContentsDiagramItemFactory> {
		void IModelRegistry<XtraReportModelFactory>.Register(XtraReportModelFactory factory) {
			// Each call constructs a whole XRDiagramControl and returns its RootItem, so the
			// report item comes from a fresh control rather than being built on its own.
			factory.Register<XtraReport>(() => new XRDiagramControl().RootItem);
		}
		void IModelRegistry<XRControlModelFactory>.Register(XRControlModelFactory factory) {
			// Both base types such as XRControl, Band and IComponent and their derived types are
			// registered; which entry an instance receives is decided by the factory's lookup, not
			// by this method.
			factory.Register<XRControl>(() => new DefaultXRControlDiagramItem());
			// DetailReportBand and SubBand get their own items next to the general Band entry.
			factory.Register<DetailReportBand>(() => new DetailReportBandDiagramItem());
			factory.Register<Band>(() => new BandDiagramItem());
			factory.Register<SubBand>(() => new SubBandDiagramItem());
			factory.Register<BandControlsContainer>(() => new BandControlsContainerDiagramItem());
			factory.Register<XRChart>(() => new XRChartDiagramItem());
			factory.Register<XRTable>(() => new XRTableDiagramItem());
			factory.Register<XRTableRow>(() => new XRTableRowDiagramItem());
			// Table, row and cell each map to a separate item.
			factory.Register<XRTableCell>(() => new XRTableCellDiagramItem());
			factory.Register<XRTableOfContents>(() => new XRTableOfContentsDiagramItem());
			factory.Register<XRPictureBox>(() => new XRPictureBoxDiagramItem());
			factory.Register<XRBarCode>(() => new XRBarCodeDiagramItem());
			factory.Register<XRSparkline>(() => new XRSparklineDiagramItem());
			factory.Register<XRShape>(() => new XRShapeDiagramItem());
			factory.Register<XRRichText>(() => new XRRichTextDiagramItem());
			factory.Register<XRSubreport>(() => new XRSubreportDiagramItem());
			factory.Register<XRPageBreak>(() => new XRPageBreakDiagramItem());
			factory.Register<XRPanel>(() => new XRPanelDiagramItem());
			factory.Register<XRLabel>(() => new XRLabelDiagramItem());
			factory.Register<XRCharacterComb>(() => new XRCharacterCombDiagramItem());
			factory.Register<XRCheckBox>(() => new XRCheckBoxDiagramItem());
			factory.Register<XRLine>(() => new XRLineDiagramItem());
			factory.Register<XRZipCode>(() => new XRZipCodeDiagramItem());
			factory.Register<XRGauge>(() => new XRGaugeDiagramItem());
			factory.Register<XRPageInfo>(() => new XRPageInfoDiagramItem());
			factory.Register<XRCrossBandLine>(() => new XRCrossBandLineDiagramItem());
			factory.Register<XRCrossBandBox>(() => new XRCrossBandBoxDiagramItem());
			// IComponent catches report components that are not controls, alongside the more
			// specific component types that follow.
			factory.Register<IComponent>(() => new DefaultXRComponentDiagramItem());
			factory.Register<FormattingRule>(() => new FormattingRuleDiagramItem());
			factory.Register<XRControlStyle>(() => new XRControlStyleDiagramItem());
			factory.Register<CalculatedField>(() => new CalculatedFieldDiagramItem());
			factory.Register<Parameter>(() => new ParameterDiagramItem());
			// Each data source library gets its own item: SQL, Entity Framework, object binding
			// and Excel.
			factory.Register<SqlDataSource>(() => new SqlDataSourceDiagramItem());
			factory.Register<EFDataSource>(() => new EFDataSourceDiagramItem());
			factory.Register<ObjectDataSource>(() => new ObjectDataSourceDiagramItem());
			factory.Register<ExcelDataSource>(() => new ExcelDataSourceDiagramItem());
			// The pivot grid and its fields are registered here, while its inner parts are not.
			factory.Register<XRPivotGrid>(() => new XRPivotGridDiagramItem());
			factory.Register<XRPivotGridField>(() => new XRPivotGridFieldDiagramItem());
			// Last, so that a control registered here replaces the standard item of its type.
			DefaultControlsRegistry.RaiseRegisterControls(factory);
		}
		/// <summary>
		/// Fills the separate factory for table-of-contents parts, which the controls factory above
		/// does not cover.
		/// </summary>
		void IModelRegistry<XRTableOfContentsDiagramItemFactory>.Register(XRTableOfContentsDiagramItemFactory factory) {
			// Title and level are the only table-of-contents parts given items.
			factory.Register<XRTableOfContentsTitle>(() => new XRTableOfContentsTitleDiagramItem());
			factory.Register<XRTableOfContentsLevel>(() => new XRTableOfContentsLevelDiagramItem());
		}
		/// <summary>
		/// Maps chart library types to chart element items, from diagrams and panes to axes,
		/// series, labels, legends and points.
		/// </summary>
		void IModelRegistry<XRChartElementModelFactory>.Register(XRChartElementModelFactory factory) {
			// Several diagram kinds are listed as well as the general Diagram base further down,
			// each with its own item.
			factory.Register<XYDiagram>(() => new ChartXYDiagramDiagramItem());
			factory.Register<XYDiagram2D>(() => new ChartXYDiagram2DDiagramItem());
			factory.Register<SwiftPlotDiagram>(() => new ChartSwiftPlotDiagramDiagramItem());
			factory.Register<RadarDiagram>(() => new RadarDiagramDiagramItem());
			factory.Register<XYDiagram3D>(() => new ChartXYDiagram3DDiagramItem());
			// One generic axis item class, closed over the axis type, serves the primary and
			// secondary X and Y axes.
			factory.Register<AxisX>(() => new ChartAxisDiagramItem<AxisX>());
			factory.Register<AxisY>(() => new ChartAxisDiagramItem<AxisY>());
			factory.Register<SecondaryAxisX>(() => new ChartAxisDiagramItem<SecondaryAxisX>());
			factory.Register<SecondaryAxisY>(() => new ChartAxisDiagramItem<SecondaryAxisY>());
			// Swift plot axes use the 2D variant of the generic axis item instead.
			factory.Register<SwiftPlotDiagramAxisX>(() => new ChartAxis2DDiagramItem<SwiftPlotDiagramAxisX>());
			factory.Register<SwiftPlotDiagramAxisY>(() => new ChartAxis2DDiagramItem<SwiftPlotDiagramAxisY>());
			factory.Register<SwiftPlotDiagramSecondaryAxisX>(() => new ChartAxis2DDiagramItem<SwiftPlotDiagramSecondaryAxisX>());
			factory.Register<SwiftPlotDiagramSecondaryAxisY>(() => new ChartAxis2DDiagramItem<SwiftPlotDiagramSecondaryAxisY>());
			// 3D axes use a single non-generic item.
			factory.Register<Axis3D>(() => new ChartAxis3DDiagramItem());
			// Series labels, series bases and series are each mapped to a distinct item.
			factory.Register<SeriesLabelBase>(() => new ChartSeriesLabelBaseDiagramItem());
			factory.Register<SeriesBase>(() => new ChartSeriesBaseDiagramItem());
			factory.Register<Series>(() => new ChartSeriesDiagramItem());
			// The chart library's Diagram is written with its full namespace so the type meant is
			// the chart one.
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
			// Series views are covered at the general level, for 2D XY views and for simple
			// diagram views further down.
			factory.Register<SeriesViewBase>(() => new SeriesViewBaseDiagramItem());
			factory.Register<XYDiagram2DSeriesViewBase>(() => new XYDiagram2DSeriesViewBaseDiagramItem());
			factory.Register<Indicator>(() => new IndicatorDiagramItem());
			factory.Register<Annotation>(() => new AnnotationDiagramItem());
			factory.Register<SeriesTitle>(() => new ChartSeriesTitleDiagramItem());
			factory.Register<SimpleDiagramSeriesViewBase>(() => new ChartSimpleDiagramSeriesViewBaseDiagramItem());
			// Series points are the last chart element registered.
			factory.Register<SeriesPoint>(() => new ChartSeriesPointDiagramItem());
		}
	}
}
