/*
 * Supplies one-way WPF value converters for the report designer's field list and watermark
 * editors. TypeSpecificsToImageSourceConverter maps a field list node to a display kind, then to
 * an embedded PNG icon, and falls back to the Default icon when no resource exists for that kind.
 * WatermarkDisplayNameConverter turns a watermark value into readable text through the printing
 * library's WatermarkConverter. Both converters throw on ConvertBack, so they serve only bindings
 * from source to target.
 */
using System;
using System.Collections.Generic;
using System.Windows.Data;
using System.Windows.Markup;
using System.Windows.Media;
using DevExpress.Data.Browsing.Design;
using DevExpress.Utils;
using DevExpress.Xpf.Core.Native;
using DevExpress.Xpf.Editors.ExpressionEditor;
using DevExpress.Xpf.Reports.UserDesigner.FieldList;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram.Native;

namespace DevExpress.Xpf.Reports.UserDesigner.Native {
    public class TypeSpecificsToImageSourceConverter : IValueConverter {
        /// <summary>
        /// The enum member name fills the placeholder, so TypeSpecifics.CalcInt resolves to
        /// Images/DataPicker/CalcInt.png in the assembly that defines FieldListDataSource.
        /// </summary>
        const string iconPathTemplate = "Images/DataPicker/{0}.png";
        /// <summary>
        /// Maps six plain value kinds to their Calc-prefixed counterparts; kinds not listed keep
        /// their own icon.
        /// </summary>
        static readonly Dictionary<TypeSpecifics, TypeSpecifics> calcFieldTypeSpecificsMap;
        
        static TypeSpecificsToImageSourceConverter() {
            calcFieldTypeSpecificsMap = new Dictionary<TypeSpecifics, TypeSpecifics>();
            calcFieldTypeSpecificsMap.Add(TypeSpecifics.String, TypeSpecifics.CalcString);
            calcFieldTypeSpecificsMap.Add(TypeSpecifics.Int, TypeSpecifics.CalcInt);
            calcFieldTypeSpecificsMap.Add(TypeSpecifics.Long, TypeSpecifics.CalcLong);
            calcFieldTypeSpecificsMap.Add(TypeSpecifics.DateTime, TypeSpecifics.CalcDateTime);
            calcFieldTypeSpecificsMap.Add(TypeSpecifics.Double, TypeSpecifics.CalcDouble);
            calcFieldTypeSpecificsMap.Add(TypeSpecifics.Decimal, TypeSpecifics.CalcDecimal);
        }

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
            FieldListNodeBase node = value as FieldListNodeBase;
            // Any value that is not a field list node, including null, yields no image.
            if(node == null) return null;
            return GetImageSource(GetDisplayTypeSpecifics(node));
        }

        TypeSpecifics GetDisplayTypeSpecifics(FieldListNodeBase node) {
            // A data member node that is not itself a data source node is drawn with the Field
            // icon.
            if(node.TypeSpecifics == TypeSpecifics.DataMember && !node.IsDataSourceNode)
                return TypeSpecifics.Field;
            // Any node whose kind is one of the six map keys shows the Calc icon, for example Int
            // becomes CalcInt.
            if(calcFieldTypeSpecificsMap.ContainsKey(node.TypeSpecifics))
                return calcFieldTypeSpecificsMap[node.TypeSpecifics];
            return node.TypeSpecifics;
        }

        ImageSource GetImageSource(TypeSpecifics typeSpecifics) {
            // Probes for the kind's PNG first; when the lookup returns null, the URI is built for
            // Default instead, so every kind gets some icon.
            bool imageExists = AssemblyHelper.GetResourceStream(typeof(FieldListDataSource).Assembly, string.Format(iconPathTemplate, typeSpecifics), true) != null;
            return ImageSourceHelper.GetImageSource(AssemblyHelper.GetResourceUri(typeof(FieldListDataSource).Assembly, string.Format(iconPathTemplate, imageExists ? typeSpecifics : TypeSpecifics.Default)));
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
            throw new NotSupportedException();
        }
    }

    public class TypeSpecificsToImageSourceConverterExtension : MarkupExtension<TypeSpecificsToImageSourceConverter> {
    }
    
    public class WatermarkDisplayNameConverter : IValueConverter {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
            return new DevExpress.XtraPrinting.Design.WatermarkConverter().ConvertToString(value);
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
            throw new NotSupportedException();
        }
    }
}
