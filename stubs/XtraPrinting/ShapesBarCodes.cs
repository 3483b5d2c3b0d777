// Plain stand-in for the framework's shape and barcode types (DevExpress.XtraPrinting.Shape, .BarCode), written from the library's calls.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace DevExpress.XtraPrinting.Shape {
    public enum ShapeId { Rectangle, Ellipse, Line, Arrow, Triangle, Star, Cross, Polygon, Bracket, Brace }
    public abstract class ShapeBase : ICloneable {
        public abstract ShapeId ShapeId { get; }
        public virtual object Clone() { return MemberwiseClone(); }
    }
    public class ShapeRectangle : ShapeBase { public override ShapeId ShapeId { get { return ShapeId.Rectangle; } } }
    public class ShapeEllipse : ShapeBase { public override ShapeId ShapeId { get { return ShapeId.Ellipse; } } }
    public class ShapeLine : ShapeBase { public override ShapeId ShapeId { get { return ShapeId.Line; } } }
    public class ShapeArrow : ShapeBase { public override ShapeId ShapeId { get { return ShapeId.Arrow; } } }
    public class ShapeTriangle : ShapeBase { public override ShapeId ShapeId { get { return ShapeId.Triangle; } } }
    public class ShapeStar : ShapeBase { public override ShapeId ShapeId { get { return ShapeId.Star; } } }
    public class ShapeCross : ShapeBase { public override ShapeId ShapeId { get { return ShapeId.Cross; } } }
    public class ShapePolygon : ShapeBase { public override ShapeId ShapeId { get { return ShapeId.Polygon; } } }
    public class ShapeBracket : ShapeBase { public override ShapeId ShapeId { get { return ShapeId.Bracket; } } }
    public class ShapeBrace : ShapeBase { public override ShapeId ShapeId { get { return ShapeId.Brace; } } }
}

namespace DevExpress.XtraPrinting.Shape.Native {
    using System.ComponentModel;
    using DevExpress.XtraPrinting.Shape;
    public class RotatedShape {
        public RotatedShape(ShapeBase shape) { Shape = shape; }
        public RotatedShape(ShapeBase shape, int angle) { Shape = shape; Angle = angle; HasAngle = true; }
        public ShapeBase Shape { get; private set; }
        public int Angle { get; private set; }
        public bool HasAngle { get; private set; }
        public override bool Equals(object obj) {
            var other = obj as RotatedShape;
            return other != null && other.Shape != null && Shape != null && other.Shape.ShapeId == Shape.ShapeId && other.Angle == Angle;
        }
        public override int GetHashCode() { return (Shape == null ? 0 : (int)Shape.ShapeId) ^ Angle; }
    }
    public class RotatedShapeTypeConverter : TypeConverter {
        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType) { return destinationType == typeof(string) || base.CanConvertTo(context, destinationType); }
        public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType) {
            var shape = value as RotatedShape;
            if(destinationType == typeof(string) && shape != null && shape.Shape != null) return shape.Shape.ShapeId.ToString();
            return base.ConvertTo(context, culture, value, destinationType);
        }
    }
    public static class ShapeFactory {
        static readonly System.Windows.Forms.ImageList sampleImages = CreateSampleImages();
        public static readonly ShapeId[] ShapeNamesIds = (ShapeId[])Enum.GetValues(typeof(ShapeId));
        public static System.Windows.Forms.ImageList SampleImages { get { return sampleImages; } }
        /// <summary>
        /// Each shape id gets a blank 16x16 bitmap here, whereas the library's sample list shows a
        /// picture of each shape.
        /// </summary>
        static System.Windows.Forms.ImageList CreateSampleImages() {
            var list = new System.Windows.Forms.ImageList();
            foreach(ShapeId id in Enum.GetValues(typeof(ShapeId))) list.Images.Add(new Bitmap(16, 16));
            return list;
        }
        public static RotatedShape Create(ShapeId id) { return new RotatedShape(CreateShape(id)); }
        public static ShapeBase CreateShape(ShapeId id) {
            switch(id) {
                case ShapeId.Ellipse: return new ShapeEllipse();
                case ShapeId.Line: return new ShapeLine();
                case ShapeId.Arrow: return new ShapeArrow();
                case ShapeId.Triangle: return new ShapeTriangle();
                case ShapeId.Star: return new ShapeStar();
                case ShapeId.Cross: return new ShapeCross();
                case ShapeId.Polygon: return new ShapePolygon();
                case ShapeId.Bracket: return new ShapeBracket();
                case ShapeId.Brace: return new ShapeBrace();
                default: return new ShapeRectangle();
            }
        }
    }
}

namespace DevExpress.XtraPrinting.BarCode {
    /// <summary>
    /// Only a subset of the library's symbologies is listed here; the library's enum has more
    /// members, such as Code11 and Interleaved2of5.
    /// </summary>
    public enum BarCodeSymbology { Codabar, Code39, Code93, Code128, EAN13, EAN8, UPCA, PostNet, PDF417, DataMatrix, QRCode }
    /// <summary>
    /// These generators carry only their symbology and neither encode data nor draw bars, whereas
    /// the library's generators compute and paint the barcode.
    /// </summary>
    public abstract class BarCodeGeneratorBase : ICloneable {
        public abstract BarCodeSymbology SymbologyCode { get; }
        public virtual object Clone() { return MemberwiseClone(); }
    }
    public class CodabarGenerator : BarCodeGeneratorBase { public override BarCodeSymbology SymbologyCode { get { return BarCodeSymbology.Codabar; } } }
    public class Code39Generator : BarCodeGeneratorBase { public override BarCodeSymbology SymbologyCode { get { return BarCodeSymbology.Code39; } } }
    public class Code93Generator : BarCodeGeneratorBase { public override BarCodeSymbology SymbologyCode { get { return BarCodeSymbology.Code93; } } }
    public class Code128Generator : BarCodeGeneratorBase { public override BarCodeSymbology SymbologyCode { get { return BarCodeSymbology.Code128; } } }
    public class EAN13Generator : BarCodeGeneratorBase { public override BarCodeSymbology SymbologyCode { get { return BarCodeSymbology.EAN13; } } }
    public class EAN8Generator : BarCodeGeneratorBase { public override BarCodeSymbology SymbologyCode { get { return BarCodeSymbology.EAN8; } } }
    public class UPCAGenerator : BarCodeGeneratorBase { public override BarCodeSymbology SymbologyCode { get { return BarCodeSymbology.UPCA; } } }
    public class PostNetGenerator : BarCodeGeneratorBase { public override BarCodeSymbology SymbologyCode { get { return BarCodeSymbology.PostNet; } } }
    public class PDF417Generator : BarCodeGeneratorBase { public override BarCodeSymbology SymbologyCode { get { return BarCodeSymbology.PDF417; } } }
    public class DataMatrixGenerator : BarCodeGeneratorBase { public override BarCodeSymbology SymbologyCode { get { return BarCodeSymbology.DataMatrix; } } }
    public class QRCodeGenerator : BarCodeGeneratorBase { public override BarCodeSymbology SymbologyCode { get { return BarCodeSymbology.QRCode; } } }
}

namespace DevExpress.XtraPrinting.BarCode.Native {
    using DevExpress.XtraPrinting.BarCode;
    public static class BarCodeGeneratorFactory {
        public static BarCodeGeneratorBase Create(BarCodeSymbology symbology) {
            switch(symbology) {
                case BarCodeSymbology.Code39: return new Code39Generator();
                case BarCodeSymbology.Code93: return new Code93Generator();
                case BarCodeSymbology.Code128: return new Code128Generator();
                case BarCodeSymbology.EAN13: return new EAN13Generator();
                case BarCodeSymbology.EAN8: return new EAN8Generator();
                case BarCodeSymbology.UPCA: return new UPCAGenerator();
                case BarCodeSymbology.PostNet: return new PostNetGenerator();
                case BarCodeSymbology.PDF417: return new PDF417Generator();
                case BarCodeSymbology.DataMatrix: return new DataMatrixGenerator();
                case BarCodeSymbology.QRCode: return new QRCodeGenerator();
                default: return new CodabarGenerator();
            }
        }
    }
}
