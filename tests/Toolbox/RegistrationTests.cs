/*
 * Checks the static parameter type registry: a type registered without a display name is shown
 * under its type name, and registering the same type again replaces its entry instead of adding a
 * second one.
 */
using System;
using System.Linq;
using Xunit;

namespace DevExpress.Xpf.Reports.UserDesigner.Tests.Toolbox {
    public class RegistrationTests {
        class Currency { }
        class Rate { }
        [Fact]
        public void ParameterTypeRegistrationAddsOrReplaces() {
            ParameterTypeRegistrator.Register<Currency>();
            // With no display name given, the type's short name is used.
            Assert.Contains(ParameterTypeRegistrator.Types, x => x.Key == typeof(Currency) && x.Value == "Currency");
            ParameterTypeRegistrator.Register<Rate>("Exchange rate");
            ParameterTypeRegistrator.Register(typeof(Rate), "Rate of exchange");
            Assert.Equal("Rate of exchange", ParameterTypeRegistrator.GetDisplayName(typeof(Rate)));
            // After two registrations, Rate has exactly one entry, and it holds the later name.
            Assert.Single(ParameterTypeRegistrator.Types.Where(x => x.Key == typeof(Rate)));
        }
    }
}
