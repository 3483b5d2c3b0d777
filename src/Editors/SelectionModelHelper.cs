/*
 * Resolves a multi-model's main component to its underlying item through the provider's Context.
 */
using DevExpress.Diagram.Core.Native;
using DevExpress.Xpf.Diagram;
namespace DevExpress.Xpf.Reports.UserDesigner.Editors {
    public static class SelectionModelHelper<TRoot, T> where T : class {
        public static T GetUnderlyingItem(IMultiModel model) {
            // Throws InvalidCastException when the provider has other type arguments.
            PropertiesProvider<TRoot, T> provider = (PropertiesProvider<TRoot, T>)model.PropertiesProvider;
            return provider.Context.GetComponent(provider.MainComponent);
        }
    }
}
