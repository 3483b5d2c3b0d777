// Plain stand-in for the framework's types (DevExpress.Utils.Design), written from the library's calls.
// Added by h-xpf for the image helper of DevExpress.Xpf.Core; the owner of DevExpress.Utils may fold it in.
namespace DevExpress.Utils.Design {
    public enum ImageSize { Size16x16, Size32x32 }
    public enum ImageType { Colored, GrayScaled, Office2013 }
}
