/*
 * Builds one shared, read-only table of PropertyDescriptor objects that describe the editable
 * properties of report diagram items in the WPF report designer. Most entries come in one of three
 * forms. The first wraps a WPF dependency property with ProxyPropertyDescriptor.Create, together
 * with a selector that leads from the diagram item to the object on which that property is
 * declared. The second wraps the report's own XRControl members with
 * EffectiveValuePropertyDescriptor, pairing a stored value with a getter for the effective value.
 * The rest are single instances of specialised descriptor classes for charts, shapes, barcodes,
 * sorting and lookups.
 */
using System;
using System.ComponentModel;
using System.Windows.Controls;
using DevExpress.Diagram.Core.Native;
using DevExpress.Mvvm.Native;
using DevExpress.Xpf.Reports.UserDesigner.Native;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram.Layout;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram.Native;
using DevExpress.XtraReports.UI;
using DevExpress.Xpf.Diagram;
using DevExpress.XtraCharts;

namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram {
    /// <summary>
    /// All fields are static readonly and set once by the type initializer, so every diagram item
    /// and every caller shares the same descriptor objects. A change to any entry affects every
    /// place that uses that field.
    /// </summary>
    public static class XRDiagramItemProperties {
        /// <summary>
        /// Each of the four font-flag name constants holds its own name without the "PropertyName"
        /// suffix. They are internal, so they can be used only within this assembly.
        /// </summary>
        internal const string IsFontBoldPropertyName = "IsFontBold";
        internal const string IsFontItalicPropertyName = "IsFontItalic";
        internal const string IsFontUnderlinePropertyName = "IsFontUnderline";
        internal const string IsFontStrikethroughPropertyName = "IsFontStrikethrough";
        /// <summary>
        /// This name is passed as the name argument of TextHorizontalAlignmentProperty further
        /// down. Because it is a const, it is available there regardless of field initialization
        /// order.
        /// </summary>
        public const string TextHorizontalAlignmentPropertyName = "TextHorizontalAlignment";
        
        /// <summary>
        /// Each root-level entry gets its descriptor from RootLayoutProperties.
        /// ProxyPropertyDescriptor.Create also receives a selector from the XRDiagramRoot item to
        /// its LayoutProperties, which is the type the descriptor was built against.
        /// </summary>
        public static readonly PropertyDescriptor PaperKindProperty = ProxyPropertyDescriptor.Create<XRDiagramRoot>(DependencyPropertyDescriptor.FromProperty(RootLayoutProperties.PaperKindProperty, typeof(RootLayoutProperties)), x => x.LayoutProperties);
        public static readonly PropertyDescriptor LandscapeProperty = ProxyPropertyDescriptor.Create<XRDiagramRoot>(DependencyPropertyDescriptor.FromProperty(RootLayoutProperties.LandscapeProperty, typeof(RootLayoutProperties)), x => x.LayoutProperties);
        public static readonly PropertyDescriptor PageMarginsFProperty = ProxyPropertyDescriptor.Create<XRDiagramRoot>(DependencyPropertyDescriptor.FromProperty(RootLayoutProperties.PageMarginFProperty, typeof(RootLayoutProperties)), x => x.LayoutProperties);
        public static readonly PropertyDescriptor PageProperty = ProxyPropertyDescriptor.Create<XRDiagramRoot>(DependencyPropertyDescriptor.FromProperty(RootLayoutProperties.PageProperty, typeof(RootLayoutProperties)), x => x.LayoutProperties);
        /// <summary>
        /// Page width and height each wrap their own F-suffixed dependency property from
        /// RootLayoutProperties, reached through the same LayoutProperties selector.
        /// </summary>
        public static readonly PropertyDescriptor PageWidthProperty = ProxyPropertyDescriptor.Create<XRDiagramRoot>(DependencyPropertyDescriptor.FromProperty(RootLayoutProperties.PageWidthFProperty, typeof(RootLayoutProperties)), x => x.LayoutProperties);
        public static readonly PropertyDescriptor PageHeightProperty = ProxyPropertyDescriptor.Create<XRDiagramRoot>(DependencyPropertyDescriptor.FromProperty(RootLayoutProperties.PageHeightFProperty, typeof(RootLayoutProperties)), x => x.LayoutProperties);
        public static readonly PropertyDescriptor SnappingModeProperty = ProxyPropertyDescriptor.Create<XRDiagramRoot>(DependencyPropertyDescriptor.FromProperty(RootLayoutProperties.SnappingModeProperty, typeof(RootLayoutProperties)), x => x.LayoutProperties);
        public static readonly PropertyDescriptor SnapGridSizeProperty = ProxyPropertyDescriptor.Create<XRDiagramRoot>(DependencyPropertyDescriptor.FromProperty(RootLayoutProperties.SnapGridSizeProperty, typeof(RootLayoutProperties)), x => x.LayoutProperties);
        /// <summary>
        /// ReportUnit and DisplayName are declared on the item types themselves, so the selector is
        /// the identity x =&gt; x rather than a hop to a layout object.
        /// </summary>
        public static readonly PropertyDescriptor ReportUnitProperty = ProxyPropertyDescriptor.Create<XRDiagramRoot>(DependencyPropertyDescriptor.FromProperty(XRDiagramRoot.ReportUnitProperty, typeof(XRDiagramRoot)), x => x);
        public static readonly PropertyDescriptor DisplayNameProperty = ProxyPropertyDescriptor.Create<XtraReportDiagramItem>(DependencyPropertyDescriptor.FromProperty(XtraReportDiagramItem.DisplayNameProperty, typeof(XtraReportDiagramItem)), x => x);
        
        /// <summary>
        /// The band entries come in pairs with and without the F suffix, and each pair wraps two
        /// separate dependency properties. Both members of a pair reach BandLayoutProperties
        /// through the band item's LayoutProperties.
        /// </summary>
        public static readonly PropertyDescriptor BandHeightProperty = ProxyPropertyDescriptor.Create<BandDiagramItemBase>(DependencyPropertyDescriptor.FromProperty(BandLayoutProperties.BandHeightProperty, typeof(BandLayoutProperties)), x => x.LayoutProperties);
        public static readonly PropertyDescriptor BandHeightFProperty = ProxyPropertyDescriptor.Create<BandDiagramItemBase>(DependencyPropertyDescriptor.FromProperty(BandLayoutProperties.BandHeightFProperty, typeof(BandLayoutProperties)), x => x.LayoutProperties);
        public static readonly PropertyDescriptor LevelProperty = ProxyPropertyDescriptor.Create<BandDiagramItem>(DependencyPropertyDescriptor.FromProperty(BandDiagramItem.LevelProperty, typeof(BandLayoutProperties)), x => x);

        /// <summary>
        /// Location and size are typed against the IReportElementDiagramItem interface. Any item
        /// implementing it is routed to its ReportElementLayoutProperties through the
        /// LayoutProperties member.
        /// </summary>
        public static readonly PropertyDescriptor ControlLocationFProperty = ProxyPropertyDescriptor.Create<IReportElementDiagramItem>(DependencyPropertyDescriptor.FromProperty(ReportElementLayoutProperties.ControlLocationFProperty, typeof(ReportElementLayoutProperties)), x => x.LayoutProperties);
        public static readonly PropertyDescriptor ControlLocationProperty = ProxyPropertyDescriptor.Create<IReportElementDiagramItem>(DependencyPropertyDescriptor.FromProperty(ReportElementLayoutProperties.ControlLocationProperty, typeof(ReportElementLayoutProperties)), x => x.LayoutProperties);
        public static readonly PropertyDescriptor ControlSizeProperty = ProxyPropertyDescriptor.Create<IReportElementDiagramItem>(DependencyPropertyDescriptor.FromProperty(ReportElementLayoutProperties.ControlSizeProperty, typeof(ReportElementLayoutProperties)), x => x.LayoutProperties);
        public static readonly PropertyDescriptor ControlSizeFProperty = ProxyPropertyDescriptor.Create<IReportElementDiagramItem>(DependencyPropertyDescriptor.FromProperty(ReportElementLayoutProperties.ControlSizeFProperty, typeof(ReportElementLayoutProperties)), x => x.LayoutProperties);
        
        /// <summary>
        /// The cross-band entries all read CrossBandControlLayoutProperties through the
        /// XRCrossBandControlDiagramItem's LayoutProperties. They cover the start and end points,
        /// the start and end bands, and the width, each with and without the F suffix.
        /// </summary>
        public static readonly PropertyDescriptor StartPointProperty = ProxyPropertyDescriptor.Create<XRCrossBandControlDiagramItem>(DependencyPropertyDescriptor.FromProperty(CrossBandControlLayoutProperties.StartPointProperty, typeof(CrossBandControlLayoutProperties)), x => x.LayoutProperties);
        public static readonly PropertyDescriptor EndPointProperty = ProxyPropertyDescriptor.Create<XRCrossBandControlDiagramItem>(DependencyPropertyDescriptor.FromProperty(CrossBandControlLayoutProperties.EndPointProperty, typeof(CrossBandControlLayoutProperties)), x => x.LayoutProperties);
        public static readonly PropertyDescriptor StartPointFProperty = ProxyPropertyDescriptor.Create<XRCrossBandControlDiagramItem>(DependencyPropertyDescriptor.FromProperty(CrossBandControlLayoutProperties.StartPointFProperty, typeof(CrossBandControlLayoutProperties)), x => x.LayoutProperties);
        public static readonly PropertyDescriptor EndPointFProperty = ProxyPropertyDescriptor.Create<XRCrossBandControlDiagramItem>(DependencyPropertyDescriptor.FromProperty(CrossBandControlLayoutProperties.EndPointFProperty, typeof(CrossBandControlLayoutProperties)), x => x.LayoutProperties);
        public static readonly PropertyDescriptor StartBandProperty = ProxyPropertyDescriptor.Create<XRCrossBandControlDiagramItem>(DependencyPropertyDescriptor.FromProperty(CrossBandControlLayoutProperties.StartBandProperty, typeof(CrossBandControlLayoutProperties)), x => x.LayoutProperties);
        public static readonly PropertyDescriptor EndBandProperty = ProxyPropertyDescriptor.Create<XRCrossBandControlDiagramItem>(DependencyPropertyDescriptor.FromProperty(CrossBandControlLayoutProperties.EndBandProperty, typeof(CrossBandControlLayoutProperties)), x => x.LayoutProperties);
        public static readonly PropertyDescriptor WidthProperty = ProxyPropertyDescriptor.Create<XRCrossBandControlDiagramItem>(DependencyPropertyDescriptor.FromProperty(CrossBandControlLayoutProperties.WidthProperty, typeof(CrossBandControlLayoutProperties)), x => x.LayoutProperties);
        public static readonly PropertyDescriptor WidthFProperty = ProxyPropertyDescriptor.Create<XRCrossBandControlDiagramItem>(DependencyPropertyDescriptor.FromProperty(CrossBandControlLayoutProperties.WidthFProperty, typeof(CrossBandControlLayoutProperties)), x => x.LayoutProperties);
        
        /// <summary>
        /// These subreport and picture-box entries are plain DependencyPropertyDescriptor objects
        /// with no proxy and no selector. They apply directly to the item type named in
        /// FromProperty.
        /// </summary>
        public static readonly PropertyDescriptor ReportSourceProperty = DependencyPropertyDescriptor.FromProperty(XRSubreportDiagramItem.ReportSourceProperty, typeof(XRSubreportDiagramItem));
        public static readonly PropertyDescriptor ReportSourceUrlProperty = DependencyPropertyDescriptor.FromProperty(XRSubreportDiagramItem.ReportSourceUrlProperty, typeof(XRSubreportDiagramItem));
        public static readonly PropertyDescriptor ImageProperty = DependencyPropertyDescriptor.FromProperty(XRPictureBoxDiagramItem.ImageProperty, typeof(XRPictureBoxDiagramItem));
        public static readonly PropertyDescriptor ImageUrlProperty = DependencyPropertyDescriptor.FromProperty(XRPictureBoxDiagramItem.ImageUrlProperty, typeof(XRPictureBoxDiagramItem));
        public static readonly PropertyDescriptor SizingProperty = DependencyPropertyDescriptor.FromProperty(XRPictureBoxDiagramItem.SizingProperty, typeof(XRPictureBoxDiagramItem));
        /// <summary>
        /// Rtf is not a dependency property. Its descriptor comes from the XRRichText.Rtf CLR
        /// property via ExpressionHelper.GetProperty, and the selector hands over the diagram
        /// item's XRObject, which is the object of that type.
        /// </summary>
        public static readonly PropertyDescriptor RtfProperty = ProxyPropertyDescriptor.Create<XRRichTextDiagramItem>(ExpressionHelper.GetProperty((XRRichText x) => x.Rtf), x => x.XRObject);

        /// <summary>
        /// Weight is declared on DiagramItem itself, so the identity selector lets any DiagramItem
        /// be read through it. The table row and cell sizes that follow are plain
        /// dependency-property descriptors on their own item types.
        /// </summary>
        public static readonly PropertyDescriptor WeightProperty = ProxyPropertyDescriptor.Create<DiagramItem>(DependencyPropertyDescriptor.FromProperty(DiagramItem.WeightProperty, typeof(DiagramItem)), x => x);
        public static readonly PropertyDescriptor RowHeightFProperty = DependencyPropertyDescriptor.FromProperty(XRTableRowDiagramItem.RowHeightFProperty, typeof(XRTableRowDiagramItem));
        public static readonly PropertyDescriptor CellWidthFProperty = DependencyPropertyDescriptor.FromProperty(XRTableCellDiagramItem.CellWidthFProperty, typeof(XRTableCellDiagramItem));

        /// <summary>
        /// The anchor settings use the same interface and LayoutProperties route as the location
        /// and size entries.
        /// </summary>
        public static readonly PropertyDescriptor AnchorVerticalProperty = ProxyPropertyDescriptor.Create<IReportElementDiagramItem>(DependencyPropertyDescriptor.FromProperty(ReportElementLayoutProperties.AnchorVerticalProperty, typeof(ReportElementLayoutProperties)), x => x.LayoutProperties);
        public static readonly PropertyDescriptor AnchorHorizontalProperty = ProxyPropertyDescriptor.Create<IReportElementDiagramItem>(DependencyPropertyDescriptor.FromProperty(ReportElementLayoutProperties.AnchorHorizontalProperty, typeof(ReportElementLayoutProperties)), x => x.LayoutProperties);

        /// <summary>
        /// ShapeProperty is a single instance of a dedicated descriptor class instead of a wrapped
        /// dependency property.
        /// </summary>
        public static readonly PropertyDescriptor ShapeProperty = new EditableShapePropertyDescriptor();

        public static readonly PropertyDescriptor AngleProperty = ProxyPropertyDescriptor.Create<XRShapeDiagramItem>(ExpressionHelper.GetProperty((XRShape x) => x.Angle), x => x.XRObject);
        /// <summary>
        /// Each of these style entries passes two lambdas to EffectiveValuePropertyDescriptor. The
        /// first selects the XRControl's own property, and the second selects the matching
        /// GetEffective method, so the descriptor has access to both the set value and the
        /// effective one.
        /// </summary>
        public static readonly PropertyDescriptor BackColorProperty = EffectiveValuePropertyDescriptor<XRControl>.Create((XRControl x) => x.BackColor, (XRControl x) => x.GetEffectiveBackColor());
        public static readonly PropertyDescriptor BorderColorProperty = EffectiveValuePropertyDescriptor<XRControl>.Create((XRControl x) => x.BorderColor, (XRControl x) => x.GetEffectiveBorderColor());
        public static readonly PropertyDescriptor BordersProperty = EffectiveValuePropertyDescriptor<XRControl>.Create((XRControl x) => x.Borders, (XRControl x) => x.GetEffectiveBorders());
        public static readonly PropertyDescriptor BorderDashStyleProperty = EffectiveValuePropertyDescriptor<XRControl>.Create((XRControl x) => x.BorderDashStyle, (XRControl x) => x.GetEffectiveBorderDashStyle());
        public static readonly PropertyDescriptor BorderWidthProperty = EffectiveValuePropertyDescriptor<XRControl>.Create((XRControl x) => x.BorderWidth, (XRControl x) => x.GetEffectiveBorderWidth());
        public static readonly PropertyDescriptor PaddingProperty = EffectiveValuePropertyDescriptor<XRControl>.Create((XRControl x) => x.Padding, (XRControl x) => x.GetEffectivePadding());
        
        /// <summary>
        /// Each chart entry is one instance of its own descriptor class. Series view, visibility,
        /// data member, data source and colorizer are separate classes, not wrappers around a
        /// shared helper.
        /// </summary>
        public static readonly PropertyDescriptor SeriesViewProperty = new SeriesViewPropertyDescriptor();
        public static readonly PropertyDescriptor SeriesVisibleProperty = new SeriesBaseVisiblePropertyDescriptor();

        /// <summary>
        /// Both annotation entries use the same descriptor class. It receives a name
        /// ("EditableAnchorPoint" or "EditableShapePosition") and the Annotation property obtained
        /// through PropertyDescriptorHelper.GetProperty.
        /// </summary>
        public static readonly PropertyDescriptor AnchorPointProperty = new AnnotationItemPropertyDescriptor("EditableAnchorPoint", PropertyDescriptorHelper.GetProperty((Annotation x) => x.AnchorPoint));
        public static readonly PropertyDescriptor ShapePositionProperty = new AnnotationItemPropertyDescriptor("EditableShapePosition", PropertyDescriptorHelper.GetProperty((Annotation x) => x.ShapePosition));
        public static readonly PropertyDescriptor SeriesDataMember = new SeriesDataMemberPropertyDescriptor();
        public static readonly PropertyDescriptor ChartDataSourceProperty = new ChartDataSourcePropertyDescriptor();
        public static readonly PropertyDescriptor SeriesBaseColorizerProperty = new SeriesBaseColorizerPropertyDescriptor();

        /// <summary>
        /// Table-of-contents level heights reach XRTableOfContentsLevelLayoutProperties through the
        /// LayoutProperties of any XRTableOfContentsLevelDiagramItemBase item, one entry with and
        /// one without the F suffix.
        /// </summary>
        public static readonly PropertyDescriptor TableOfContentsLevelHeightProperty = ProxyPropertyDescriptor.Create<XRTableOfContentsLevelDiagramItemBase>(DependencyPropertyDescriptor.FromProperty(XRTableOfContentsLevelLayoutProperties.LevelHeightProperty, typeof(XRTableOfContentsLevelLayoutProperties)), x => x.LayoutProperties);
        public static readonly PropertyDescriptor TableOfContentsLevelHeightFProperty = ProxyPropertyDescriptor.Create<XRTableOfContentsLevelDiagramItemBase>(DependencyPropertyDescriptor.FromProperty(XRTableOfContentsLevelLayoutProperties.LevelHeightFProperty, typeof(XRTableOfContentsLevelLayoutProperties)), x => x.LayoutProperties);
        /// <summary>
        /// The title text is a plain dependency-property descriptor on the title item, with no
        /// proxy.
        /// </summary>
        public static readonly PropertyDescriptor TOCTitleTextProperty = DependencyPropertyDescriptor.FromProperty(XRTableOfContentsTitleDiagramItem.TitleTextProperty, typeof(XRTableOfContentsTitleDiagramItem));
       
        /// <summary>
        /// The report-level Font, TextAlignment and ForeColor entries wrap dependency properties
        /// declared on XtraReportDiagramItem. The control-level entries below wrap those on
        /// XRControlDiagramItem, while each pair shares the same effective-value getter.
        /// </summary>
        public static readonly PropertyDescriptor ReportFontProperty = EffectiveValuePropertyDescriptor<XRControl>.Create(DependencyPropertyDescriptor.FromProperty(XtraReportDiagramItem.FontProperty, typeof(XtraReportDiagramItem)), (XRControl x) => x.GetEffectiveFont(), null, null);
        /// <summary>
        /// The third argument names the property. ExpressionHelper.GetPropertyName extracts the
        /// XRControl member name TextAlignment from the lambda, whereas the font and color entries
        /// pass null.
        /// </summary>
        public static readonly PropertyDescriptor ReportTextAlignmentProperty = EffectiveValuePropertyDescriptor<XRControl>.Create(DependencyPropertyDescriptor.FromProperty(XtraReportDiagramItem.XRTextAlignmentProperty, typeof(XtraReportDiagramItem)), (XRControl x) => x.GetEffectiveTextAlignment(), ExpressionHelper.GetPropertyName((XRControl x) => x.TextAlignment), null);
        /// <summary>
        /// The effective fore color goes through WinFontHelper.ColorToColor before it is exposed,
        /// so the value matches the dependency property's type rather than the raw XRControl color.
        /// </summary>
        public static readonly PropertyDescriptor ReportForeColorProperty = EffectiveValuePropertyDescriptor<XRControl>.Create(DependencyPropertyDescriptor.FromProperty(XtraReportDiagramItem.ForeColorProperty, typeof(XtraReportDiagramItem)), (XRControl x) => WinFontHelper.ColorToColor(x.GetEffectiveForeColor()), null, null);
        
        /// <summary>
        /// Every font-related entry from here to TextDecorations derives its effective value from
        /// the same GetEffectiveFont result. Changing how that font is resolved therefore changes
        /// family, size, weight, style and decorations together.
        /// </summary>
        public static readonly PropertyDescriptor FontProperty = EffectiveValuePropertyDescriptor<XRControl>.Create(DependencyPropertyDescriptor.FromProperty(XRControlDiagramItem.FontProperty, typeof(XRControlDiagramItem)), (XRControl x) => x.GetEffectiveFont(), null, null);
        /// <summary>
        /// FontFamily and FontSize are the only entries in this table that carry a
        /// CustomActionAttribute with AffectsFontAction. Weight, style and decorations pass null
        /// for attributes.
        /// </summary>
        public static readonly PropertyDescriptor FontFamilyProperty = EffectiveValuePropertyDescriptor<XRControl>.Create(DependencyPropertyDescriptor.FromProperty(Control.FontFamilyProperty, typeof(Control)), (XRControl x) => WinFontHelper.FontToFontFamily(x.GetEffectiveFont()), null, new Attribute[] { new CustomActionAttribute(typeof(AffectsFontAction)) });
        /// <summary>
        /// The effective value is built from the font's SizeInPoints and converted by
        /// WinFontHelper.FontSizeInPointsToPixels, because Control.FontSizeProperty is a WPF size,
        /// not a point size.
        /// </summary>
        public static readonly PropertyDescriptor FontSizeProperty = EffectiveValuePropertyDescriptor<XRControl>.Create(DependencyPropertyDescriptor.FromProperty(Control.FontSizeProperty, typeof(Control)), (XRControl x) => WinFontHelper.FontSizeInPointsToPixels(x.GetEffectiveFont().SizeInPoints), null, new Attribute[] { new CustomActionAttribute(typeof(AffectsFontAction)) });
        /// <summary>
        /// Weight, style and text decorations each come from a different WinFontHelper conversion
        /// of the one effective font. The decorations entry is bound to
        /// DiagramItem.TextDecorationsProperty rather than to a Control property.
        /// </summary>
        public static readonly PropertyDescriptor FontWeightProperty = EffectiveValuePropertyDescriptor<XRControl>.Create(DependencyPropertyDescriptor.FromProperty(Control.FontWeightProperty, typeof(Control)), (XRControl x) => WinFontHelper.FontToFontWeight(x.GetEffectiveFont()), null, null);
        public static readonly PropertyDescriptor FontStyleProperty = EffectiveValuePropertyDescriptor<XRControl>.Create(DependencyPropertyDescriptor.FromProperty(Control.FontStyleProperty, typeof(Control)), (XRControl x) => WinFontHelper.FontToFontStyle(x.GetEffectiveFont()), null, null);
        public static readonly PropertyDescriptor TextDecorationsProperty = EffectiveValuePropertyDescriptor<XRControl>.Create(DependencyPropertyDescriptor.FromProperty(DiagramItem.TextDecorationsProperty, typeof(DiagramItem)), (XRControl x) => WinFontHelper.FontToTextDecorations(x.GetEffectiveFont()), null, null);
        /// <summary>
        /// Foreground reads the same effective fore color as ForeColorProperty but turns it into a
        /// brush with ColorToBrush, because Control.ForegroundProperty holds a brush.
        /// </summary>
        public static readonly PropertyDescriptor ForegroundProperty = EffectiveValuePropertyDescriptor<XRControl>.Create(DependencyPropertyDescriptor.FromProperty(Control.ForegroundProperty, typeof(Control)), (XRControl x) => WinFontHelper.ColorToBrush(x.GetEffectiveForeColor()), null, null);
        
        /// <summary>
        /// The control-level counterpart of ReportForeColorProperty uses the same ColorToColor
        /// conversion, bound to XRControlDiagramItem.ForeColorProperty.
        /// </summary>
        public static readonly PropertyDescriptor ForeColorProperty = EffectiveValuePropertyDescriptor<XRControl>.Create(
            DependencyPropertyDescriptor.FromProperty(XRControlDiagramItem.ForeColorProperty, typeof(XRControlDiagramItem)),
            (XRControl x) => WinFontHelper.ColorToColor(x.GetEffectiveForeColor()), null, null);
        /// <summary>
        /// The next three entries all start from GetEffectiveTextAlignment. This one keeps the
        /// XRControl value unchanged under the name TextAlignment, and the following two split it
        /// into WPF horizontal and vertical parts.
        /// </summary>
        public static readonly PropertyDescriptor TextAlignmentProperty = EffectiveValuePropertyDescriptor<XRControl>.Create(DependencyPropertyDescriptor.FromProperty(XRControlDiagramItem.XRTextAlignmentProperty, typeof(XRControlDiagramItem)), (XRControl x) => x.GetEffectiveTextAlignment(), ExpressionHelper.GetPropertyName((XRControl x) => x.TextAlignment), null);
        /// <summary>
        /// The horizontal part is converted with ConvertToTextAlignment and bound to
        /// DiagramItem.TextAlignmentProperty. It is named with TextHorizontalAlignmentPropertyName
        /// so that it gets a name different from the TextAlignment entry above.
        /// </summary>
        public static readonly PropertyDescriptor TextHorizontalAlignmentProperty = EffectiveValuePropertyDescriptor<XRControl>.Create(DependencyPropertyDescriptor.FromProperty(DiagramItem.TextAlignmentProperty, typeof(DiagramItem)), (XRControl x) => WinFontHelper.ConvertToTextAlignment(x.GetEffectiveTextAlignment()), TextHorizontalAlignmentPropertyName, null);
        /// <summary>
        /// The vertical part comes from the same effective alignment through
        /// ConvertToVerticalAlignment and is bound to Control.VerticalContentAlignmentProperty,
        /// with no explicit name.
        /// </summary>
        public static readonly PropertyDescriptor VerticalContentAlignmentProperty = EffectiveValuePropertyDescriptor<XRControl>.Create(DependencyPropertyDescriptor.FromProperty(Control.VerticalContentAlignmentProperty, typeof(Control)), (XRControl x) => WinFontHelper.ConvertToVerticalAlignment(x.GetEffectiveTextAlignment()), null, null);

        /// <summary>
        /// The sparkline view uses its own descriptor class and shares no helper with the chart
        /// series view entry.
        /// </summary>
        public static readonly PropertyDescriptor SparklineViewProperty = new SparklineViewPropertyDescriptor();

        /// <summary>
        /// Sort-condition field and barcode symbology are each exposed through a dedicated
        /// descriptor class instance.
        /// </summary>
        public static readonly PropertyDescriptor EditableSortConditionFieldProperty = new EditableSortConditionFieldPropertyDescriptor();

        public static readonly PropertyDescriptor SymbologyProperty = new EditableSymbologyPropertyDescriptor();
        
        /// <summary>
        /// Lookup settings and interactive sorting are each exposed through a dedicated descriptor
        /// class instance. These two entries close the table.
        /// </summary>
        public static readonly PropertyDescriptor LookUpSettingsProperty = new EditableLookUpSettingsPropertyDescriptor();

        /// <summary>
        /// Like the other class-based entries, this instance is created once when the type
        /// initializes and is shared by every caller.
        /// </summary>
        public static readonly PropertyDescriptor InteractiveSortingProperty = new InteractiveSortingPropertyDescriptor();
    }
}
