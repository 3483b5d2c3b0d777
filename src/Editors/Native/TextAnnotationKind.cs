/*
 * Describes the text-annotation choice for an annotation collection editor. It loads its localized
 * header and its image once in the constructor and returns them through the AnnotationKind
 * overrides. CreateAnnotation returns a new TextAnnotation on each call.
 */
using System.Diagnostics.CodeAnalysis;
using System.Windows.Media;
using DevExpress.XtraCharts;
using DevExpress.XtraCharts.Designer.Native;
using DevExpress.XtraCharts.Localization;
using DevExpress.Xpf.Reports.UserDesigner.Native;

namespace DevExpress.Xpf.Reports.UserDesigner.Editors.Native {
    public class TextAnnotationKind : AnnotationKind {
        readonly string header;
        readonly ImageSource image;
        public TextAnnotationKind() {
            header = ChartLocalizer.GetString(ChartStringId.TextAnnotationCaption);
            image = ReportDesignerImageLoader.GetImageSource("AnnotationCollectionEditor100x93/TextAnnotation");
        }
        public override string Header { get { return header; } }
        public override ImageSource Image { get { return image; } }
        public override Annotation CreateAnnotation() {
            return new TextAnnotation();
        }
    }
}
