/*
 * The library's default styles (Themes/Generic.xaml and the dictionaries it merges). The assembly
 * declares no ThemeInfo, so they are brought in here: into the application's resources, where the
 * windows and dialogs the designer opens find them too, or into the element's own resources when
 * there is no application.
 */
using System;
using System.Windows;

namespace DevExpress.Xpf.Reports.UserDesigner.Themes {
	public static class DefaultStyles {
		static readonly Uri source = new Uri("/DevExpress.Xpf.ReportDesigner.v17.1;component/Themes/Generic.xaml", UriKind.Relative);
		static ResourceDictionary dictionary;
		public static ResourceDictionary Dictionary {
			get {
				if(dictionary == null)
					dictionary = new ResourceDictionary { Source = source };
				return dictionary;
			}
		}
		public static void Register(FrameworkElement element) {
			var resources = Application.Current != null ? Application.Current.Resources : element.Resources;
			if(!resources.MergedDictionaries.Contains(Dictionary))
				resources.MergedDictionaries.Add(Dictionary);
		}
	}
}
