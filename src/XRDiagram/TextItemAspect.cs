/*
 * Defines attached properties on diagram items that keep a Text string and a Lines array in step.
 * A change to Text on a multiline item is split into Lines through XRConvert. A change to Lines on
 * a text item is joined back into Text. Each direction depends on its own flag, so an item with
 * neither flag set keeps the two properties independent.
 */
using System.Windows;
using DevExpress.Mvvm.UI.Native;
using DevExpress.Xpf.Diagram;
using DevExpress.XtraReports.UI;
namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram {
	public abstract class TextItemAspect {
		public static readonly DependencyProperty IsTextItemProperty;
		public static readonly DependencyProperty TextProperty;
		public static readonly DependencyProperty IsMultilineProperty;
		public static readonly DependencyProperty LinesProperty;
		/// <summary>
		/// Registers the four attached properties. The flags default to false and Text and Lines
		/// default to null, and only Text and Lines get change handlers.
		/// </summary>
		static TextItemAspect() {
			var registrator = DependencyPropertyRegistrator<TextItemAspect>.New()
				.RegisterAttached(x => GetIsTextItem(x), out IsTextItemProperty, false)
				.RegisterAttached(x => GetText(x), out TextProperty, null, (d, e) => OnTextChanged(d, e))
				.RegisterAttached(x => GetIsMultiline(x), out IsMultilineProperty, false)
				.RegisterAttached(x => GetLines(x), out LinesProperty, null, (d, e) => OnLinesChanged(d, e));
		}
		/// <summary>
		/// Setting Lines here re-enters OnLinesChanged, which rewrites Text from the joined lines
		/// if IsTextItem is also set.
		/// </summary>
		static void OnTextChanged(DiagramItem d, DependencyPropertyChangedEventArgs e) {
			if(GetIsMultiline(d))
				SetLines(d, XRConvert.StringToStringArray((string)e.NewValue));
		}
		/// <summary>
		/// IsTextItem guards the join, so Lines can change without touching Text on items that are
		/// not marked as text items.
		/// </summary>
		static void OnLinesChanged(DiagramItem d, DependencyPropertyChangedEventArgs e) {
			if(GetIsTextItem(d))
				SetText(d, XRConvert.StringArrayToString((string[])e.NewValue));
		}
		public static bool GetIsTextItem(DiagramItem d) { return (bool)d.GetValue(IsTextItemProperty); }
		public static void SetIsTextItem(DiagramItem d, bool value) { d.SetValue(IsTextItemProperty, value); }
		public static string GetText(DiagramItem d) { return (string)d.GetValue(TextProperty); }
		public static void SetText(DiagramItem d, string value) { d.SetValue(TextProperty, value); }
		public static bool GetIsMultiline(DiagramItem d) { return (bool)d.GetValue(IsMultilineProperty); }
		public static void SetIsMultiline(DiagramItem d, bool value) { d.SetValue(IsMultilineProperty, value); }
		public static string[] GetLines(DiagramItem d) { return (string[])d.GetValue(LinesProperty); }
		public static void SetLines(DiagramItem d, string[] value) { d.SetValue(LinesProperty, value); }
	}
}
