// Plain stand-in for the framework's types (DevExpress.Xpf.CodeView and its sub-namespaces), written from the library's calls.
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

namespace DevExpress.Xpf.CodeView {
    public struct Span {
        public static readonly Span Empty = new Span();
        public Span(int start, int length) { Start = start; Length = length; }
        public int Start { get; private set; }
        public int Length { get; private set; }
    }
    public interface ILineDescriptor { }
    public interface ISpanDescriptor { }
    public interface IHasSpan { Span Span { get; } }
    public interface IDocument { void GetValidDescriptors(int position, out ILineDescriptor lineDescriptor, out ISpanDescriptor spanDescriptor); }
    // A command of a view under its name.
    public class InputMultiBindingCommandInfo {
        public InputMultiBindingCommandInfo(string commandName, System.Windows.Input.ICommand command) { CommandName = commandName; Command = command; }
        public string CommandName { get; private set; }
        public System.Windows.Input.ICommand Command { get; private set; }
    }
    public interface ICommandBindingProvider { InputMultiBindingCommandInfo this[string commandName] { get; } }
}
namespace DevExpress.Xpf.CodeView.ViewModel {
    public interface IDocumentViewModel { object Content { get; } DevExpress.Xpf.CodeView.IDocument Document { get; } }
}
namespace DevExpress.Xpf.CodeView.Highlighting {
    using DevExpress.Xpf.CodeView;
    public enum HighlightingKind { Foreground, Background, IndexedGradient }
    public class SpanGroup {
        public SpanGroup(object key, IEnumerable<Span> spans, HighlightingKind kind) { Key = key; Spans = spans; Kind = kind; UseForeground = true; }
        public object Key { get; private set; }
        public IEnumerable<Span> Spans { get; private set; }
        public HighlightingKind Kind { get; private set; }
        public bool UseForeground { get; set; }
    }
}
namespace DevExpress.Xpf.CodeView.Categorized {
    public static class CategorizedColorMap { public const string ErrorValidationKey = "ErrorValidation"; }
}
namespace DevExpress.Xpf.CodeView.Selection {
    using DevExpress.Xpf.CodeView.View;
    public interface ISelectionViewModel { int CursorPosition { get; set; } }
    // The selection of a view: its cursor is the view's.
    public class SelectionViewModel : ISelectionViewModel {
        public const string nameofCopySelectedText = "CopySelectedText";
        readonly ScrollableView view;
        public SelectionViewModel(ScrollableView view) { this.view = view; }
        public int CursorPosition { get { return view.CursorPosition; } set { view.CursorPosition = value; } }
    }
}
namespace DevExpress.Xpf.CodeView.Editing {
    using DevExpress.Xpf.CodeView.Selection;
    using DevExpress.Xpf.CodeView.View;
    /// <summary>
    /// In this stub the class holds only the command names and no editing logic, unlike the
    /// library's editing view model.
    /// </summary>
    public class EditingViewModel { public const string nameofCutToClipboard = "CutToClipboard"; public const string nameofInsertFromClipboard = "InsertFromClipboard"; }
    // The editing of a view: without a selection model set, it takes the view's own.
    public class EditingBehavior : DevExpress.Mvvm.UI.Interactivity.Behavior<ScrollableView> {
        public ISelectionViewModel SelectionModel { get; set; }
        protected override void OnAttached() {
            base.OnAttached();
            if(SelectionModel == null) SelectionModel = new SelectionViewModel(AssociatedObject);
        }
    }
}
namespace DevExpress.Xpf.CodeView.View {
    using System.Windows.Input;
    // A view of text: the text box PART_Editor of its template holds the cursor, and the focus given to the view.
    public class ScrollableView : Control {
        TextBox editor;
        int cursorPosition;
        public override void OnApplyTemplate() {
            base.OnApplyTemplate();
            editor = GetTemplateChild("PART_Editor") as TextBox;
            if(editor != null) editor.CaretIndex = cursorPosition;
        }
        internal int CursorPosition {
            get { return editor != null ? editor.CaretIndex : cursorPosition; }
            set { cursorPosition = value; if(editor != null) editor.CaretIndex = value; }
        }
        protected override void OnGotKeyboardFocus(KeyboardFocusChangedEventArgs e) {
            base.OnGotKeyboardFocus(e);
            if(e.NewFocus == this && editor != null) editor.Focus();
        }
    }
    // A view of a text (Content): its language, the span groups it highlights, the editing commands by their names
    // (the standard cut, copy and paste of its editor), and the line and token at an offset of its text.
    public class DocumentView : ScrollableView, DevExpress.Xpf.CodeView.ViewModel.IDocumentViewModel, IDocument, ICommandBindingProvider {
        public static readonly DependencyProperty ContentProperty = DependencyProperty.Register("Content", typeof(object), typeof(DocumentView), new PropertyMetadata(null));
        /// <summary>
        /// The language and the span groups are only stored in this stub; no text is colored by
        /// them, unlike the library's view, which renders the highlighting.
        /// </summary>
        public static readonly DependencyProperty HighlightingLanguageProperty = DependencyProperty.Register("HighlightingLanguage", typeof(string), typeof(DocumentView), new PropertyMetadata(null));
        public static readonly DependencyProperty HighlightingSpansProperty = DependencyProperty.Register("HighlightingSpans", typeof(IEnumerable<DevExpress.Xpf.CodeView.Highlighting.SpanGroup>), typeof(DocumentView), new PropertyMetadata(null));
        public object Content { get { return GetValue(ContentProperty); } set { SetValue(ContentProperty, value); } }
        public string HighlightingLanguage { get { return (string)GetValue(HighlightingLanguageProperty); } set { SetValue(HighlightingLanguageProperty, value); } }
        public IEnumerable<DevExpress.Xpf.CodeView.Highlighting.SpanGroup> HighlightingSpans { get { return (IEnumerable<DevExpress.Xpf.CodeView.Highlighting.SpanGroup>)GetValue(HighlightingSpansProperty); } set { SetValue(HighlightingSpansProperty, value); } }
        IDocument DevExpress.Xpf.CodeView.ViewModel.IDocumentViewModel.Document { get { return this; } }
        InputMultiBindingCommandInfo ICommandBindingProvider.this[string commandName] {
            get {
                ICommand command = commandName == DevExpress.Xpf.CodeView.Editing.EditingViewModel.nameofCutToClipboard ? ApplicationCommands.Cut
                    : commandName == DevExpress.Xpf.CodeView.Selection.SelectionViewModel.nameofCopySelectedText ? ApplicationCommands.Copy
                    : commandName == DevExpress.Xpf.CodeView.Editing.EditingViewModel.nameofInsertFromClipboard ? ApplicationCommands.Paste : null;
                return command == null ? null : new InputMultiBindingCommandInfo(commandName, command);
            }
        }
        // The line holding the offset, and the word (or the one other character) there; none past the text or on a space.
        void IDocument.GetValidDescriptors(int position, out ILineDescriptor lineDescriptor, out ISpanDescriptor spanDescriptor) {
            string text = Content as string ?? string.Empty;
            lineDescriptor = null;
            spanDescriptor = null;
            if(position < 0 || position > text.Length) return;
            int lineStart = position == 0 ? 0 : text.LastIndexOf('\n', position - 1) + 1;
            int lineEnd = text.IndexOf('\n', position);
            lineDescriptor = new TextDescriptor(lineStart, (lineEnd < 0 ? text.Length : lineEnd) - lineStart);
            if(position == text.Length || char.IsWhiteSpace(text[position])) return;
            int start = position, end = position + 1;
            if(IsWordChar(text[position])) {
                while(start > 0 && IsWordChar(text[start - 1])) start--;
                while(end < text.Length && IsWordChar(text[end])) end++;
            }
            spanDescriptor = new TextDescriptor(start, end - start);
        }
        static bool IsWordChar(char c) { return char.IsLetterOrDigit(c) || c == '_'; }
        class TextDescriptor : ILineDescriptor, ISpanDescriptor, IHasSpan {
            public TextDescriptor(int start, int length) { Span = new Span(start, length); }
            public Span Span { get; private set; }
        }
    }
}
