/*
 * Lists the character sets that HTML export accepts, as pairs of raw value and display text for a
 * picker. They come from the standard values of the TypeConverter on the CharacterSet property.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;
using System.Windows.Markup;
using DevExpress.Mvvm.Native;
using DevExpress.XtraPrinting;

namespace DevExpress.Xpf.Reports.UserDesigner.Native {
	public class CharacterSetItemsSource : MarkupExtension {
		private class CharacterSetItem {
			readonly string value;
			readonly string displayName;

			public CharacterSetItem(string value, string displayName) {
				this.value = value;
				this.displayName = displayName;
			}

			public string Value { get { return value; } }
			public string DisplayName { get { return displayName; } }
		}

		/// <summary>
		/// Lazy delays the type-descriptor query until the first ProvideValue. Its default mode
		/// runs the query once even when threads race.
		/// </summary>
		static readonly Lazy<IEnumerable<CharacterSetItem>> CharacterSets =
			new Lazy<IEnumerable<CharacterSetItem>>(CreateCharacterSets);
        static   IEnumerable<CharacterSetItem> CreateCharacterSets() {
			var properties = TypeDescriptor.GetProperties(typeof(HtmlExportOptionsBase));
			var characterSet = properties[ExpressionHelper.GetPropertyName<HtmlExportOptionsBase, string>(x => x.CharacterSet)];
			var converter = characterSet.Converter;
			// Value keeps the raw string; DisplayName is that same string passed through the
			// converter. ToList runs the query once, so every picker shares one list.
			return converter.GetStandardValues().Cast<string>()
				.Select(x => new CharacterSetItem(x, (string)converter.ConvertTo(x, typeof(string))))
				.ToList();
		}

		public override object ProvideValue(IServiceProvider serviceProvider) {
			return CharacterSets.Value;
		}
	}
}
