/*
 * Registers a type-wide converter for Money and a property-specific converter for Price.Gross,
 * then reads and writes through proxy descriptors of SalePrice reached via PriceItem.Price. These
 * are the values and types a property grid would show. The registrations are static, so they
 * remain in place after this test.
 */
using System;
using System.ComponentModel;
using DevExpress.Xpf.Reports.UserDesigner.Native;
using Xunit;

namespace DevExpress.Xpf.Reports.UserDesigner.Tests.Toolbox {
    public class ConverterRegistrationTests {
        public class Money { public decimal Amount; }
        public class Price { public Money Net { get; set; } public virtual Money Gross { get; set; } }
        public class SalePrice : Price { public override Money Gross { get; set; } }
        public class PriceItem { public SalePrice Price = new SalePrice { Net = new Money { Amount = 3 }, Gross = new Money { Amount = 5 } }; }
        /// <summary>
        /// Turns Money into its prefix followed by the amount, and back by stripping the prefix and
        /// parsing the rest as a decimal.
        /// </summary>
        class MoneyText : IXRPropertyConverter {
            readonly string prefix;
            public MoneyText(string prefix) { this.prefix = prefix; }
            public object Convert(object value, object owner) { return prefix + ((Money)value).Amount; }
            public object ConvertBack(object value, object owner) { return new Money { Amount = decimal.Parse(((string)value).Substring(prefix.Length)) }; }
            public Type VirtualPropertyType { get { return typeof(string); } }
            public Type PropertyType { get { return typeof(Money); } }
        }
        static PropertyDescriptor Proxy(string name) {
            // Wraps the named SalePrice property so that it is read from and written to the item's
            // Price.
            return XRProxyPropertyDescriptor.Create<PriceItem>(TypeDescriptor.GetProperties(typeof(SalePrice))[name], x => x.Price);
        }
        [Fact]
        public void RegisteredConvertersShapeThePropertiesTheGridShows() {
            XRConverterRegistrator.RegisterConverter(new MoneyText("$"));
            XRConverterRegistrator.RegisterPropertyConverter<Price>(x => x.Gross, new MoneyText("gross "));
            var item = new PriceItem();
            PropertyDescriptor net = Proxy("Net"), gross = Proxy("Gross");
            // The converter's string type replaces Money as the property type.
            Assert.Equal(typeof(string), net.PropertyType);
            Assert.Equal("$3", net.GetValue(item));
            // The converter registered for Price.Gross applies to the override on SalePrice and
            // takes precedence over the type-wide "$" converter.
            Assert.Equal("gross 5", gross.GetValue(item));
            gross.SetValue(item, "gross 8");
            // "gross 8" is converted back to a Money of 8 and stored on the item.
            Assert.Equal(8m, item.Price.Gross.Amount);
            // An expression that is not a property access is rejected with an ArgumentException.
            Assert.Throws<ArgumentException>(() => XRConverterRegistrator.RegisterPropertyConverter<Price>(x => x.ToString(), new MoneyText("")));
        }
    }
}
