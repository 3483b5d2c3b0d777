// Plain stand-in for the framework's types (DevExpress.Xpf.Editors and its sub-namespaces), written from the library's calls.
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using DevExpress.Xpf.Editors.Native;
using DevExpress.Xpf.Editors.Settings;

namespace DevExpress.Xpf.Editors {
    public delegate void EditValueChangedEventHandler(object sender, EditValueChangedEventArgs e);
    public class EditValueChangedEventArgs : RoutedEventArgs {
        public EditValueChangedEventArgs(object oldValue, object newValue) { OldValue = oldValue; NewValue = newValue; }
        public object OldValue { get; private set; }
        public object NewValue { get; private set; }
    }
    public class ValidationEventArgs : RoutedEventArgs {
        public ValidationEventArgs(object value) { Value = value; IsValid = true; }
        public object Value { get; private set; }
        public bool IsValid { get; set; }
        public object ErrorContent { get; set; }
    }
    public delegate void ValidationEventHandler(object sender, ValidationEventArgs e);
    public class BaseEditStyleSettings : DependencyObject { }
    public class BaseEdit : Control {
        public static readonly DependencyProperty EditValueProperty = DependencyProperty.Register("EditValue", typeof(object), typeof(BaseEdit), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, (d, e) => ((BaseEdit)d).OnEditValueChanged(e.OldValue, e.NewValue)));
        public static readonly DependencyProperty OwnerEditProperty = DependencyProperty.RegisterAttached("OwnerEdit", typeof(BaseEdit), typeof(BaseEdit), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.Inherits));
        public static readonly DependencyProperty ValidationErrorProperty = DependencyProperty.RegisterAttached("ValidationError", typeof(object), typeof(BaseEdit), new PropertyMetadata(null));
        public static BaseEdit GetOwnerEdit(DependencyObject d) { return (BaseEdit)d.GetValue(OwnerEditProperty); }
        public static void SetOwnerEdit(DependencyObject d, BaseEdit value) { d.SetValue(OwnerEditProperty, value); }
        public BaseEdit() { SetOwnerEdit(this, this); EditStrategyCore = CreateEditStrategy(); }
        internal EditStrategyBase EditStrategyCore { get; private set; }
        public object EditValue { get { return GetValue(EditValueProperty); } set { SetValue(EditValueProperty, value); } }
        public object ValidationError { get { return GetValue(ValidationErrorProperty); } set { SetValue(ValidationErrorProperty, value); } }
        public Type EditValueType { get; set; }
        public event EditValueChangedEventHandler EditValueChanged;
        public event ValidationEventHandler Validate;
        protected virtual EditStrategyBase CreateEditStrategy() { return new EditStrategyBase(this); }
        void OnEditValueChanged(object oldValue, object newValue) {
            OnEditValueChanged(newValue);
            if(EditStrategyCore == null) return;
            EditStrategyCore.EditValueChanged(oldValue, newValue);
            EditStrategyCore.RaiseValueChangedEvents(oldValue, newValue);
        }
        internal void RaiseEditValueChanged(object oldValue, object newValue) { EditValueChanged?.Invoke(this, new EditValueChangedEventArgs(oldValue, newValue)); }
        protected virtual void OnEditValueChanged(object value) { }
        public bool DoValidate() { return DoValidate(EditValue); }
        // The value (the edit value, or text typed in) is checked by the editor's Validate handlers.
        protected bool DoValidate(object value) {
            var args = new ValidationEventArgs(value);
            Validate?.Invoke(this, args);
            ValidationError = args.IsValid ? null : args.ErrorContent;
            return args.IsValid;
        }
    }
    public class TextEditBase : BaseEdit { }
    // Shows its edit value as text; text typed in becomes the edit value once it validates.
    public class TextEdit : TextEditBase {
        public static readonly DependencyProperty TextProperty = DependencyProperty.Register("Text", typeof(string), typeof(TextEdit), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, (d, e) => ((TextEdit)d).OnTextChanged((string)e.NewValue)));
        public string Text { get { return (string)GetValue(TextProperty); } set { SetValue(TextProperty, value); } }
        bool syncing;
        protected override void OnEditValueChanged(object value) { if(!syncing) Sync(() => Text = value as string ?? value?.ToString()); }
        /// <summary>
        /// Typed text becomes the edit value as a plain string here, and EditValueType is never
        /// read. The library's editor converts the text to that type.
        /// </summary>
        void OnTextChanged(string text) { if(!syncing && DoValidate(text)) Sync(() => EditValue = text); }
        void Sync(Action action) { syncing = true; try { action(); } finally { syncing = false; } }
    }
    public class ButtonEdit : TextEdit { }
    public class PopupBaseEdit : ButtonEdit {
        public static readonly DependencyProperty IsPopupOpenProperty = DependencyProperty.Register("IsPopupOpen", typeof(bool), typeof(PopupBaseEdit), new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));
        public bool IsPopupOpen { get { return (bool)GetValue(IsPopupOpenProperty); } set { SetValue(IsPopupOpenProperty, value); } }
        public void ShowPopup() { IsPopupOpen = true; }
        public void ClosePopup() { IsPopupOpen = false; }
        /// <summary>
        /// Like ClosePopup, this only clears IsPopupOpen, so nothing made in the popup is
        /// discarded. The library's CancelPopup drops the popup's changes, while its ClosePopup
        /// keeps them.
        /// </summary>
        public void CancelPopup() { IsPopupOpen = false; }
    }
    public enum PopupFooterButtons { None, OkCancel, Close }
    public class ButtonEditStyleSettings : BaseEditStyleSettings {
        public virtual bool GetIsTextEditable(ButtonEdit editor) { return true; }
    }
    public class PopupBaseEditStyleSettings : ButtonEditStyleSettings {
        protected virtual bool ShouldFocusPopup { get { return false; } }
        public virtual PopupFooterButtons GetPopupFooterButtons(PopupBaseEdit editor) { return PopupFooterButtons.None; }
        protected virtual bool GetShowSizeGrip(PopupBaseEdit editor) { return false; }
    }
    public class ListBoxEditItem : ListBoxItem { }
    public class DXListBox : ListBox { }
    public class EditableDataObject : DependencyObject {
        public static readonly DependencyProperty ValueProperty = DependencyProperty.Register("Value", typeof(object), typeof(EditableDataObject), new PropertyMetadata(null, (d, e) => ((EditableDataObject)d).OnValueChanged(e.OldValue, e.NewValue)));
        public object Value { get { return GetValue(ValueProperty); } set { SetValue(ValueProperty, value); } }
        protected virtual void OnValueChanged(object oldValue, object newValue) { }
    }
    // A list editor: its items (shown by DisplayMember or ItemTemplate) in ListBoxEditItem containers, those whose text
    // fits its FilterCriteria only; the picked item is its EditValue.
    public class ListBoxEdit : BaseEdit {
        public static readonly DependencyProperty ItemsSourceProperty = DependencyProperty.Register("ItemsSource", typeof(System.Collections.IEnumerable), typeof(ListBoxEdit), new PropertyMetadata(null));
        public static readonly DependencyProperty FilterCriteriaProperty = DependencyProperty.Register("FilterCriteria", typeof(DevExpress.Data.Filtering.CriteriaOperator), typeof(ListBoxEdit), new PropertyMetadata(null, (d, e) => ((ListBoxEdit)d).ApplyFilter()));
        public System.Collections.IEnumerable ItemsSource { get { return (System.Collections.IEnumerable)GetValue(ItemsSourceProperty); } set { SetValue(ItemsSourceProperty, value); } }
        public DevExpress.Data.Filtering.CriteriaOperator FilterCriteria { get { return (DevExpress.Data.Filtering.CriteriaOperator)GetValue(FilterCriteriaProperty); } set { SetValue(FilterCriteriaProperty, value); } }
        public string DisplayMember { get; set; }
        public DataTemplate ItemTemplate { get; set; }
        static readonly ControlTemplate ItemsTemplate = CreateItemsTemplate();
        ListBox list;
        public ListBoxEdit() { Template = ItemsTemplate; }
        public override void OnApplyTemplate() {
            base.OnApplyTemplate();
            list = (ListBox)GetTemplateChild("PART_Items");
            list.SelectedItem = EditValue;
            list.SelectionChanged += (s, e) => SetCurrentValue(EditValueProperty, list.SelectedItem);
            ApplyFilter();
        }
        protected override void OnEditValueChanged(object value) { if(list != null) list.SelectedItem = value; }
        /// <summary>
        /// Only a SearchControl's criteria filter the items here. Any other criteria operator
        /// clears a filter already set and otherwise does nothing. The library's ListBoxEdit
        /// evaluates general criteria against its items.
        /// </summary>
        void ApplyFilter() {
            var search = FilterCriteria as SearchControl.SearchCriteria;
            if(list != null && (search != null || list.Items.Filter != null)) list.Items.Filter = search == null ? null : (Predicate<object>)(x => search.Fits(GetDisplayText(x)));
        }
        string GetDisplayText(object item) {
            var property = item == null || string.IsNullOrEmpty(DisplayMember) ? null : item.GetType().GetProperty(DisplayMember);
            return Convert.ToString(property != null ? property.GetValue(item) : item);
        }
        static ControlTemplate CreateItemsTemplate() {
            var items = new FrameworkElementFactory(typeof(ItemsHost), "PART_Items");
            items.SetBinding(ItemsControl.ItemsSourceProperty, new System.Windows.Data.Binding("ItemsSource") { RelativeSource = System.Windows.Data.RelativeSource.TemplatedParent });
            items.SetBinding(ItemsControl.DisplayMemberPathProperty, new System.Windows.Data.Binding("DisplayMember") { RelativeSource = System.Windows.Data.RelativeSource.TemplatedParent });
            items.SetBinding(ItemsControl.ItemTemplateProperty, new System.Windows.Data.Binding("ItemTemplate") { RelativeSource = System.Windows.Data.RelativeSource.TemplatedParent });
            return new ControlTemplate(typeof(ListBoxEdit)) { VisualTree = items };
        }
        class ItemsHost : ListBox {
            protected override DependencyObject GetContainerForItemOverride() { return new ListBoxEditItem(); }
            protected override bool IsItemItsOwnContainerOverride(object item) { return item is ListBoxEditItem; }
        }
    }
    // A search box: the text typed in becomes its FilterCriteria, which a list's items fit when their text contains it.
    public class SearchControl : Control {
        internal sealed class SearchCriteria : DevExpress.Data.Filtering.CriteriaOperator {
            readonly string text;
            public SearchCriteria(string text) { this.text = text; }
            public bool Fits(string displayText) { return displayText != null && displayText.IndexOf(text, StringComparison.CurrentCultureIgnoreCase) >= 0; }
        }
        public static readonly DependencyProperty SearchTextProperty = DependencyProperty.Register("SearchText", typeof(string), typeof(SearchControl), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault,
            (d, e) => ((SearchControl)d).FilterCriteria = string.IsNullOrEmpty((string)e.NewValue) ? null : new SearchCriteria((string)e.NewValue)));
        public static readonly DependencyProperty FilterCriteriaProperty = DependencyProperty.Register("FilterCriteria", typeof(DevExpress.Data.Filtering.CriteriaOperator), typeof(SearchControl), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));
        public string SearchText { get { return (string)GetValue(SearchTextProperty); } set { SetValue(SearchTextProperty, value); } }
        public DevExpress.Data.Filtering.CriteriaOperator FilterCriteria { get { return (DevExpress.Data.Filtering.CriteriaOperator)GetValue(FilterCriteriaProperty); } set { SetValue(FilterCriteriaProperty, value); } }
    }
    public class UITypeEditorValue : DevExpress.Mvvm.BindableBase {
        public UITypeEditorValue(object value, object content) { OriginalValue = value; Value = value; Content = content; }
        public object OriginalValue { get; private set; }
        public object Value { get; set; }
        public object Content { get; private set; }
    }
    public class ImmediateActionsManager {
        readonly Queue<Action> actions = new Queue<Action>();
        public ImmediateActionsManager(FrameworkElement owner = null) { }
        public int Count { get { return actions.Count; } }
        public void EnqueueAction(Action action) { actions.Enqueue(action); }
        public void ExecuteActions() { while(actions.Count > 0) actions.Dequeue()(); }
    }
}
namespace DevExpress.Xpf.Editors.Native {
    public enum UpdateEditorSource { DoValidate, ValueChanging, TextInput, EditValueChanged }
    public class EditorValueContainer {
        readonly BaseEdit editor;
        public EditorValueContainer(BaseEdit editor) { this.editor = editor; }
        public object EditValue { get { return editor.EditValue; } }
        public void SetEditValue(object value, UpdateEditorSource source) { editor.EditValue = value; }
    }
    public class PropertyCoercionHandler {
        public PropertyCoercionHandler(Func<object, object> coerce, Func<object, object> convert) { Coerce = coerce; Convert = convert; }
        public Func<object, object> Coerce { get; private set; }
        public Func<object, object> Convert { get; private set; }
    }
    public class EditorPropertyUpdater {
        readonly Dictionary<DependencyProperty, PropertyCoercionHandler> handlers = new Dictionary<DependencyProperty, PropertyCoercionHandler>();
        public void Register(DependencyProperty property, Func<object, object> coerce, Func<object, object> convert) { handlers[property] = new PropertyCoercionHandler(coerce, convert); }
        public PropertyCoercionHandler GetHandler(DependencyProperty property) { PropertyCoercionHandler h; return handlers.TryGetValue(property, out h) ? h : null; }
    }
    public class EditStrategyBase {
        int updateLock, eventsLock;
        bool callbacksRegistered;
        readonly EditorPropertyUpdater propertyUpdater = new EditorPropertyUpdater();
        public EditStrategyBase(BaseEdit editor) { Editor = editor; ValueContainer = new EditorValueContainer(editor); }
        protected BaseEdit Editor { get; private set; }
        protected EditorValueContainer ValueContainer { get; private set; }
        protected EditorPropertyUpdater PropertyUpdater { get { if(!callbacksRegistered) { callbacksRegistered = true; RegisterUpdateCallbacks(); } return propertyUpdater; } }
        protected bool ShouldLockUpdate { get { return updateLock > 0; } }
        protected bool ShouldLockRaiseEvents { get { return eventsLock > 0; } }
        protected virtual void RegisterUpdateCallbacks() { }
        protected void SyncWithValue(DependencyProperty property, object oldValue, object newValue) {
            var handler = PropertyUpdater.GetHandler(property);
            var value = handler != null ? handler.Convert(newValue) : newValue;
            updateLock++;
            try { ValueContainer.SetEditValue(value, UpdateEditorSource.ValueChanging); } finally { updateLock--; }
        }
        public virtual void EditValueChanged(object oldValue, object newValue) { }
        public virtual void RaiseValueChangedEvents(object oldValue, object newValue) {
            if(ShouldLockRaiseEvents) return;
            eventsLock++;
            try { Editor.RaiseEditValueChanged(oldValue, newValue); } finally { eventsLock--; }
        }
    }
}
namespace DevExpress.Xpf.Editors.Settings {
    // A Freezable, so that a settings object set on an element shares its inheritance context (its behaviors' bindings read the element's).
    public class BaseEditSettings : Freezable { protected override Freezable CreateInstanceCore() { return (Freezable)Activator.CreateInstance(GetType()); } }
    public class TextEditSettings : BaseEditSettings { }
    public class ButtonEditSettings : TextEditSettings { }
    public class PopupBaseEditSettings : ButtonEditSettings { }
    public class DateEditSettings : PopupBaseEditSettings { }
    public class PopupColorEditSettings : PopupBaseEditSettings { }
}
namespace DevExpress.Xpf.Editors {
    public class FilterColumnsProvider {
        public FilterColumnsProvider(List<IBoundProperty> columns) { Columns = columns; }
        public List<IBoundProperty> Columns { get; private set; }
    }
    public interface IBoundProperty {
        string Name { get; }
        string DisplayName { get; }
        Type Type { get; }
        bool HasChildren { get; }
        List<IBoundProperty> Children { get; }
        bool IsAggregate { get; }
        bool IsList { get; }
        IBoundProperty Parent { get; }
    }
}
namespace DevExpress.Xpf.Editors {
    using System.Collections.ObjectModel;
    using DevExpress.Data.Controls.ExpressionEditor;
    public class AutoCompleteListViewModel {
        public string Text { get; set; }
        public int CaretPosition { get; set; }
        public string GetText() { return Text ?? string.Empty; }
        public int GetCaretPosition() { return CaretPosition; }
    }
    public class DocumentationControl : Control {
        public static readonly DependencyProperty SelectedOperatorInfoProperty = DependencyProperty.Register("SelectedOperatorInfo", typeof(ItemInfoBase), typeof(DocumentationControl), new PropertyMetadata(null, (d, e) => ((DocumentationControl)d).SetSelectedOperator((ItemInfoBase)e.NewValue)));
        public ItemInfoBase SelectedOperatorInfo { get { return (ItemInfoBase)GetValue(SelectedOperatorInfoProperty); } set { SetValue(SelectedOperatorInfoProperty, value); } }
        public ObservableCollection<ItemInfoBase> OperatorsInfo { get; } = new ObservableCollection<ItemInfoBase>();
        protected virtual void SetSelectedOperator(ItemInfoBase item) { }
    }
    public class ExpressionEditorControl : Control {
        public static readonly DependencyProperty ContextProperty = DependencyProperty.Register("Context", typeof(ExpressionEditorContext), typeof(ExpressionEditorControl), new PropertyMetadata(null));
        public static readonly DependencyProperty EditorProperty = DependencyProperty.RegisterAttached("Editor", typeof(ExpressionEditorControl), typeof(ExpressionEditorControl), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.Inherits));
        public static readonly DependencyProperty ExpressionProperty = DependencyProperty.Register("Expression", typeof(string), typeof(ExpressionEditorControl), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, (d, e) => ((ExpressionEditorControl)d).ShowText((string)e.NewValue, ((string)e.NewValue ?? string.Empty).Length)));
        public static ExpressionEditorControl GetEditor(DependencyObject d) { return (ExpressionEditorControl)d.GetValue(EditorProperty); }
        public static void SetEditor(DependencyObject d, ExpressionEditorControl value) { d.SetValue(EditorProperty, value); }
        public ExpressionEditorControl() { SetEditor(this, this); }
        public ExpressionEditorContext Context { get { return (ExpressionEditorContext)GetValue(ContextProperty); } set { SetValue(ContextProperty, value); } }
        public string Expression { get { return (string)GetValue(ExpressionProperty); } set { SetValue(ExpressionProperty, value); } }
        protected AutoCompleteListViewModel AutoCompleteListViewModel { get; } = new AutoCompleteListViewModel();
        protected DocumentationControl documentationControl;
        TextBox memo;
        Button apply;
        // The template's memo (expressionMemo) edits the expression's text; its apply button (applyButton), enabled while
        // CanSaveExpression, writes the text to Expression unless the context's validator refuses it (its message in errorText). The help (PART_DocumentationControl) documents the context's columns.
        public override void OnApplyTemplate() {
            base.OnApplyTemplate();
            memo = GetTemplateChild("expressionMemo") as TextBox;
            apply = GetTemplateChild("applyButton") as Button;
            if(memo != null) {
                memo.TextChanged += (s, e) => { AutoCompleteListViewModel.Text = memo.Text; UpdateApply(); };
                memo.SelectionChanged += (s, e) => AutoCompleteListViewModel.CaretPosition = memo.CaretIndex;
            }
            var error = GetTemplateChild("errorText") as TextBlock;
            if(apply != null) apply.Click += (s, e) => {
                if(!CanSaveExpression()) return;
                try {
                    (Context?.CriteriaOperatorValidatorProvider as DevExpress.XtraReports.Native.ExpressionEditor.ReportsCriteriaOperatorValidatorProvider)?.GetValidator().Validate(AutoCompleteListViewModel.GetText());
                } catch(InvalidOperationException ex) {
                    if(error != null) error.Text = ex.Message;
                    return;
                }
                if(error != null) error.Text = string.Empty;
                Expression = AutoCompleteListViewModel.GetText();
            };
            ShowText(Expression, (Expression ?? string.Empty).Length);
            UpdateApply();
            documentationControl = GetTemplateChild("PART_DocumentationControl") as DocumentationControl;
            if(documentationControl == null || Context == null) return;
            documentationControl.OperatorsInfo.Clear();
            foreach(var column in Context.Columns) documentationControl.OperatorsInfo.Add(column);
        }
        protected virtual bool ExpressionIsValid() { return true; }
        protected virtual bool CanSaveExpression() { return ExpressionIsValid(); }
        protected virtual void OnDocumentationControlElementSelected(object sender, IntelliElementSelectedEventArgs e) {
            var text = AutoCompleteListViewModel.GetText();
            var position = Math.Min(Math.Max(AutoCompleteListViewModel.GetCaretPosition(), 0), text.Length);
            ShowText(text.Insert(position, e.Text), position + e.Text.Length);
        }
        void ShowText(string text, int caretPosition) {
            AutoCompleteListViewModel.Text = text;
            AutoCompleteListViewModel.CaretPosition = caretPosition;
            if(memo == null) return;
            memo.Text = text ?? string.Empty;
            memo.CaretIndex = caretPosition;
        }
        void UpdateApply() { if(apply != null) apply.IsEnabled = CanSaveExpression(); }
    }
}
namespace DevExpress.Xpf.Editors.ExpressionEditor {
    using DevExpress.Data.ExpressionEditor;
    // The expression editor: its template's memo (expressionMemo), input types (listOfInputTypes), the picked type's
    // items (listOfInputParameters: a double click inserts one, its description shows in descriptionEdit) and apply
    // button (applyButton). Its logic comes from EditorLogicFunc with the editor itself; then the template's root goes
    // to SetExpressionEditorCoreControlsAction. Apply writes the memo to Expression when the logic accepts it.
    public class ExpressionEditorControl : Control, IExpressionEditor {
        public static readonly DependencyProperty EditorLogicFuncProperty = DependencyProperty.Register("EditorLogicFunc", typeof(Func<IExpressionEditor, ExpressionEditorLogic>), typeof(ExpressionEditorControl), new PropertyMetadata(null, (d, e) => ((ExpressionEditorControl)d).Join()));
        public static readonly DependencyProperty SetExpressionEditorCoreControlsActionProperty = DependencyProperty.Register("SetExpressionEditorCoreControlsAction", typeof(Action<UIElement>), typeof(ExpressionEditorControl), new PropertyMetadata(null, (d, e) => ((ExpressionEditorControl)d).Join()));
        public static readonly DependencyProperty ExpressionProperty = DependencyProperty.Register("Expression", typeof(string), typeof(ExpressionEditorControl), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));
        public static readonly DependencyProperty ErrorProperty = DependencyProperty.Register("Error", typeof(string), typeof(ExpressionEditorControl), new PropertyMetadata(null));
        public Func<IExpressionEditor, ExpressionEditorLogic> EditorLogicFunc { get { return (Func<IExpressionEditor, ExpressionEditorLogic>)GetValue(EditorLogicFuncProperty); } set { SetValue(EditorLogicFuncProperty, value); } }
        public Action<UIElement> SetExpressionEditorCoreControlsAction { get { return (Action<UIElement>)GetValue(SetExpressionEditorCoreControlsActionProperty); } set { SetValue(SetExpressionEditorCoreControlsActionProperty, value); } }
        public string Expression { get { return (string)GetValue(ExpressionProperty); } set { SetValue(ExpressionProperty, value); } }
        public string Error { get { return (string)GetValue(ErrorProperty); } set { SetValue(ErrorProperty, value); } }
        TextBox memo;
        ListBox inputTypes, inputItems;
        TextEdit description;
        ExpressionEditorLogic logic;
        bool coreControlsSet;
        public override void OnApplyTemplate() {
            base.OnApplyTemplate();
            memo = GetTemplateChild("expressionMemo") as TextBox;
            inputTypes = GetTemplateChild("listOfInputTypes") as ListBox;
            inputItems = GetTemplateChild("listOfInputParameters") as ListBox;
            description = GetTemplateChild("descriptionEdit") as TextEdit;
            if(inputTypes != null) inputTypes.SelectionChanged += (s, e) => { if(logic != null && inputItems != null) inputItems.ItemsSource = logic.SelectInputType(inputTypes.SelectedItem); };
            if(inputItems != null) {
                inputItems.SelectionChanged += (s, e) => { if(description != null && inputItems.SelectedItem != null) description.Text = ((KeyValuePair<string, string>)inputItems.SelectedItem).Value; };
                inputItems.MouseDoubleClick += (s, e) => { if(logic != null && inputItems.SelectedItem != null) logic.InsertTextInExpressionMemo(((KeyValuePair<string, string>)inputItems.SelectedItem).Key); };
            }
            var apply = GetTemplateChild("applyButton") as Button;
            if(apply != null) apply.Click += (s, e) => Apply();
            Join();
        }
        // The logic is made first (it gives the commands the core controls take), then the core controls are set.
        void Join() {
            if(memo == null || VisualChildrenCount == 0) return;
            if(logic == null && EditorLogicFunc != null) {
                logic = EditorLogicFunc(this);
                memo.Text = logic.InitialText ?? Expression;
                if(inputTypes != null) inputTypes.ItemsSource = logic.InputTypes;
            }
            if(logic != null && !coreControlsSet && SetExpressionEditorCoreControlsAction != null) {
                coreControlsSet = true;
                SetExpressionEditorCoreControlsAction((UIElement)GetVisualChild(0));
            }
        }
        void Apply() {
            Error = null;
            if(logic == null || logic.IsExpressionValid()) Expression = memo.Text;
        }
        IMemoEdit IExpressionEditor.ExpressionMemoEdit { get { return memo == null ? null : new MemoEdit(memo); } }
        ISelector IExpressionEditor.ListOfInputTypes { get { return new Selector(inputTypes); } }
        // A resource string is its id, without the ".Text" of a caption.
        string IExpressionEditor.GetResourceString(string stringId) { return stringId.EndsWith(".Text") ? stringId.Substring(0, stringId.Length - 5) : stringId; }
        void IExpressionEditor.ShowError(string text) { Error = text; }
        class MemoEdit : IMemoEdit {
            readonly TextBox box;
            public MemoEdit(TextBox box) { this.box = box; }
            public string Text { get { return box.Text; } set { box.Text = value; } }
            public int SelectionStart { get { return box.SelectionStart; } set { box.SelectionStart = value; } }
            public int SelectionLength { get { return box.SelectionLength; } set { box.SelectionLength = value; } }
        }
        class Selector : ISelector {
            readonly ListBox box;
            public Selector(ListBox box) { this.box = box; }
            public object SelectedItem { get { return box == null ? null : box.SelectedItem; } }
        }
    }
}
