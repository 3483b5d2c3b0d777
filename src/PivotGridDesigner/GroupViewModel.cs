/*
 * Holds a header and an icon for a group of designer pages, both fixed at construction and exposed
 * read-only.
 */
namespace DevExpress.Xpf.Reports.UserDesigner.PivotGridDesigner {
    using System.Windows.Media;
    public class GroupViewModel {
        readonly string header;
        readonly ImageSource icon;
        public GroupViewModel(string header, ImageSource icon) {
            this.header = header;
            this.icon = icon;
        }
        public string Header { get { return header; } }
        public ImageSource Icon { get { return icon; } }
    }
}
