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
    public class InputMultiBindingCommandInfo { }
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
    public class DocumentView : ScrollableView {
        public static readonly DependencyProperty ContentProperty = DependencyProperty.Register("Content", typeof(object), typeof(DocumentView), new PropertyMetadata(null));
        public object Content { get { return GetValue(ContentProperty); } set { SetValue(ContentProperty, value); } }
    }
}
