/*
 * Immutable pair holding a tag object and a source object for a subreport document; both are set
 * once in the constructor, and either may be null.
 */
using DevExpress.Xpf.Reports.UserDesigner;
namespace DevExpress.Xpf.Reports.UserDesigner.Native {
    public class SubreportDocumentTag {
        readonly object tag;
        readonly object source;
        public SubreportDocumentTag(object tag, object source) {
            this.tag = tag;
            this.source = source;
        }
        public object Tag { get { return tag; } }
        public object Source { get { return source; } }
    }
}
