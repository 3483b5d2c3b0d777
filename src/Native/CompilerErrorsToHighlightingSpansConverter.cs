/*
 * Highlights compiler errors in the script editor. It converts the error text positions into
 * offsets within the editor content, and each offset into the span of the token there. All spans
 * go into one error-colored group for the editor to draw.
 */
using System;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Windows.Data;
using System.Windows.Markup;
using DevExpress.Xpf.CodeView;
using DevExpress.Xpf.CodeView.Categorized;
using DevExpress.Xpf.CodeView.Highlighting;
using DevExpress.Xpf.CodeView.ViewModel;
using DevExpress.XtraPrinting.Native;

namespace DevExpress.Xpf.Reports.UserDesigner.Native {
	public class CompilerErrorsToHighlightingSpansConverter : MarkupExtension, IMultiValueConverter {
		public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture) {
			// values[0] is the error array and values[1] is the document view model; if either is
			// missing or of another type, there is no highlighting.
			var errors = values[0] as TextPosition[];
			var documentViewModel = values[1] as IDocumentViewModel;
			if(errors == null || documentViewModel == null)
				return null;
			// Content must be a string; any other type throws on this cast.
			string property = (string)documentViewModel.Content;
			var document = documentViewModel.Document;
			var spans = CodeViewPositionCalculator.CalculatePositions(property, errors)
				.Select(x => GetSpanByPosition(document, x))
				.ToArray();
			// A single group with the foreground off, so errors are marked by background only.
			return new ObservableCollection<SpanGroup> {
				new SpanGroup(CategorizedColorMap.ErrorValidationKey, spans, HighlightingKind.IndexedGradient) { UseForeground = false }
			};
		}
		private static Span GetSpanByPosition(IDocument document, int position) {
			ILineDescriptor _;
			ISpanDescriptor spanDescriptor;
			document.GetValidDescriptors(position, out _, out spanDescriptor);
			// An offset with no span descriptor yields Span.Empty, so every error still adds an
			// entry to the array.
			if(spanDescriptor == null)
				return Span.Empty;
			return ((IHasSpan)spanDescriptor).Span;
		}
		public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture) {
			throw new NotSupportedException();
		}
		public override object ProvideValue(IServiceProvider serviceProvider) {
			return this;
		}
	}
}
