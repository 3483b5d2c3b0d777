// Plain stand-in for the framework's types (DevExpress.Data.TreeList), written from the library's calls.
// Added by h-xpf for the tree list of DevExpress.Xpf.Grid; the owner of DevExpress.Data may fold it in.
namespace DevExpress.Data.TreeList {
    public enum NodeChangeType { Add, Remove, Content, Expand, Collapse, CheckBox, IsCheckBoxEnabled, ExpandButtonVisibility, Image }
    public abstract class TreeListNodeBase { public object Content { get; set; } }
}
