/*
 * Resolves a theme resource at runtime for the element it is applied to. On a dependency property
 * or a Setter it returns a multi-binding on the element itself and its ThemeManager tree walker,
 * whose converter puts the current theme name into the key and searches the element's resources.
 * Anywhere else, or with no service provider, the bare theme key is returned. Because the walker
 * is a binding source, the lookup runs again when it changes.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using System.Windows.Markup;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Utils.Themes;
using System.Globalization;
using DevExpress.Mvvm.Native;
namespace DevExpress.Xpf.Reports.UserDesigner.Native {
	public class DynamicResourceFinder : MarkupExtension {
		public ThemeKeyExtensionGeneric ThemeKey { get; set; }
		public override object ProvideValue(IServiceProvider serviceProvider) {
			if(serviceProvider == null)
				return ThemeKey;
			var target = (IProvideValueTarget)serviceProvider.GetService(typeof(IProvideValueTarget));
			if(target != null && (target.TargetObject is Setter || target.TargetProperty is DependencyProperty)) {
				var binding = new MultiBinding();
				binding.Bindings.Add(new Binding() { RelativeSource = RelativeSource.Self });
				binding.Bindings.Add(new Binding() { Path = new PropertyPath(ThemeManager.TreeWalkerProperty), RelativeSource = RelativeSource.Self });
				binding.Converter = new ThemeResourceConverter(ThemeKey);
				// A Setter keeps the binding object itself, while a direct property gets the
				// binding's evaluated value.
				if(target.TargetObject is Setter)
					return binding;
				return binding.ProvideValue(serviceProvider);
			}
			return ThemeKey;
		}
		class ThemeResourceConverter : IMultiValueConverter {
			readonly ThemeKeyExtensionGeneric themeKey;
			public ThemeResourceConverter(ThemeKeyExtensionGeneric themeKey) {
				this.themeKey = themeKey;
			}
			public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture) {
				// Any null or unset input, such as a missing tree walker, yields null.
				if(values.Any(x => x == null || x == DependencyProperty.UnsetValue))
					return null;
				var element = values[0];
				var walker = values[1] as ThemeTreeWalker;
				var themeName = walker.With(x => x.ThemeName);
				// The key object is changed in place, so each call overwrites its ThemeName before
				// the lookup.
				themeKey.ThemeName = themeName;
				return TryFindResource(element, themeKey);
			}
			public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture) {
				throw new NotSupportedException();
			}
			/// <summary>
			/// Only FrameworkElement and FrameworkContentElement can search resources; any other
			/// element throws ArgumentException.
			/// </summary>
			object TryFindResource(object element, object resourceKey) {
				if(element is FrameworkElement)
					return ((FrameworkElement)element).TryFindResource(resourceKey);
				else if(element is FrameworkContentElement)
					return ((FrameworkContentElement)element).TryFindResource(resourceKey);
				else
					throw new ArgumentException("element");
			}
		}
	}
}
