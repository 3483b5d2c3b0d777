// Plain stand-in for the framework's types (DevExpress.Mvvm.DataAnnotations), written from the library's calls.
namespace DevExpress.Mvvm.DataAnnotations {
    using DevExpress.Diagram.Core.Native;
    using DevExpress.Mvvm.Native;
    public static class DiagramMetadataBuilderExtensions {
        public static TBuilder UseCollectionEditor<TBuilder>(this IAttributeBuilderInternal<TBuilder> builder) { return builder.AddOrReplaceAttribute(new UseCollectionEditorAttribute()); }
        public static TBuilder StoreAsCloneable<TBuilder>(this IAttributeBuilderInternal<TBuilder> builder) { return builder.AddOrReplaceAttribute(new StoreAsCloneableAttribute()); }
    }
}
