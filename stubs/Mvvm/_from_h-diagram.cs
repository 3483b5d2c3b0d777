// Plain stand-in for the framework's types (DevExpress.Mvvm.UI.Native), written from the library's calls.
// Added by h-diagram: the diagram's collection editors that the library's editors derive from; the owner may fold it in.
using DevExpress.Xpf.Diagram.Native;

namespace DevExpress.Mvvm.UI.Native {
    public abstract class SingleSelectionCollectionEditor : CollectionEditorBase { }
    public abstract class ExtendedSelectionCollectionEditor : CollectionEditorBase { }
}
namespace DevExpress.Mvvm.DataAnnotations {
    using DevExpress.Diagram.Core.Native;
    using DevExpress.Mvvm.Native;
    public static class DiagramMetadataBuilderExtensions {
        public static TBuilder UseCollectionEditor<TBuilder>(this IAttributeBuilderInternal<TBuilder> builder) { return builder.AddOrReplaceAttribute(new UseCollectionEditorAttribute()); }
        public static TBuilder StoreAsCloneable<TBuilder>(this IAttributeBuilderInternal<TBuilder> builder) { return builder.AddOrReplaceAttribute(new StoreAsCloneableAttribute()); }
    }
}
