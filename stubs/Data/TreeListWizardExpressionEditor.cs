// Plain stand-in for the framework's types (DevExpress.Data.TreeList, WizardFramework, ExpressionEditor, Controls.ExpressionEditor), written from the library's calls.
namespace DevExpress.Data.TreeList {
    public enum NodeChangeType { Add, Remove, Content, Expand, Collapse, CheckBox, IsCheckBoxEnabled, ExpandButtonVisibility, Image }
    public abstract class TreeListNodeBase { public object Content { get; set; } }
}
namespace DevExpress.Data.WizardFramework {
    using System;
    public class WizardPageErrorEventArgs : EventArgs {
        public WizardPageErrorEventArgs(string message) { Message = message; }
        public string Message { get; private set; }
    }
    public interface IWizardPage<TModel> {
        TModel Model { get; set; }
        bool FinishEnabled { get; }
        bool MoveNextEnabled { get; }
        object PageContent { get; }
        event EventHandler Changed;
        event EventHandler<WizardPageErrorEventArgs> Error;
        void Begin();
        void Commit();
        Type GetNextPageType();
        bool Validate(out string errorMessage);
    }
    // Walks the pages: each page is made once by the given factory, begun on the model when shown and committed when left forward.
    public class Wizard<TModel> {
        readonly Func<Type, IWizardPage<TModel>> getPage;
        readonly System.Collections.Generic.Dictionary<Type, IWizardPage<TModel>> pages = new System.Collections.Generic.Dictionary<Type, IWizardPage<TModel>>();
        readonly System.Collections.Generic.Stack<IWizardPage<TModel>> history = new System.Collections.Generic.Stack<IWizardPage<TModel>>();
        public Wizard(TModel model) : this(model, null) { }
        public Wizard(TModel model, Func<Type, IWizardPage<TModel>> getPage) { Model = model; this.getPage = getPage; }
        public TModel Model { get; private set; }
        public IWizardPage<TModel> CurrentPage { get; set; }
        public event EventHandler CurrentPageChanged;
        public bool CanMoveBack { get { return history.Count > 0; } }
        public bool CanMoveNext { get { return CurrentPage != null && CurrentPage.MoveNextEnabled && CurrentPage.GetNextPageType() != null; } }
        public bool CanFinish { get { return CurrentPage != null && CurrentPage.FinishEnabled; } }
        public void Start(Type startPage) { history.Clear(); Show(startPage); }
        void Show(Type pageType) {
            IWizardPage<TModel> page;
            if(!pages.TryGetValue(pageType, out page))
                pages[pageType] = page = getPage(pageType);
            page.Model = Model;
            page.Begin();
            SetCurrentPage(page);
        }
        void SetCurrentPage(IWizardPage<TModel> page) {
            CurrentPage = page;
            CurrentPageChanged?.Invoke(this, EventArgs.Empty);
        }
        bool ValidateAndCommit(out string errorMessage) {
            if(!CurrentPage.Validate(out errorMessage))
                return false;
            CurrentPage.Commit();
            return true;
        }
        public bool MoveNext(out string errorMessage) {
            errorMessage = null;
            if(!CanMoveNext || !ValidateAndCommit(out errorMessage))
                return false;
            history.Push(CurrentPage);
            Show(CurrentPage.GetNextPageType());
            return true;
        }
        public void MoveBack() {
            if(CanMoveBack)
                SetCurrentPage(history.Pop());
        }
        public bool Finish(out string errorMessage) {
            errorMessage = null;
            return CanFinish && ValidateAndCommit(out errorMessage);
        }
        public TModel GetResultModel() { return Model; }
    }
}
namespace DevExpress.Data.Controls.ExpressionEditor {
    using System;
    using System.Collections.Generic;
    public class ItemInfoBase {
        public string Name { get; set; }
        public string Category { get; set; }
        public string Description { get; set; }
    }
    public class ColumnInfo : ItemInfoBase { public Type Type { get; set; } }
    public class OperatorBase : ItemInfoBase { }
    public class ExpressionEditorContext {
        public List<ColumnInfo> Columns { get; } = new List<ColumnInfo>();
        public List<object> Functions { get; } = new List<object>();
        public object CriteriaOperatorValidatorProvider { get; set; }
        public object AutoCompleteItemsProvider { get; set; }
    }
    public class IntelliElementSelectedEventArgs : EventArgs {
        public IntelliElementSelectedEventArgs(string text) { Text = text; }
        public string Text { get; private set; }
    }
}
namespace DevExpress.Data.ExpressionEditor {
    using System;
    using System.Collections.Generic;
    public enum FunctionEditorCategory { DateTime, Logical, Math, String, Aggregate, UserDefined }
    public interface IMemoEdit { string Text { get; set; } int SelectionStart { get; set; } int SelectionLength { get; set; } }
    public interface ISelector { object SelectedItem { get; } }
    public interface IExpressionEditor {
        IMemoEdit ExpressionMemoEdit { get; }
        ISelector ListOfInputTypes { get; }
        string GetResourceString(string stringId);
        void ShowError(string text);
    }
    public class ExpressionEditorLogic {
        protected readonly IExpressionEditor editor;
        protected readonly object contextInstance;
        public ExpressionEditorLogic(IExpressionEditor editor, object contextInstance) { this.editor = editor; this.contextInstance = contextInstance; }
        protected IMemoEdit ExpressionMemoEdit { get { return editor.ExpressionMemoEdit; } }
        protected internal virtual void FillFieldsTable(Dictionary<string, string> itemsTable) { }
        protected internal virtual void FillParametersTable(Dictionary<string, string> itemsTable) { }
        protected virtual void RefreshInputParameters() { }
        protected virtual IList<FunctionEditorCategory> GetFunctionsTypeNames() { return new List<FunctionEditorCategory> { FunctionEditorCategory.DateTime, FunctionEditorCategory.Logical, FunctionEditorCategory.Math, FunctionEditorCategory.String, FunctionEditorCategory.Aggregate }; }
        protected virtual object[] GetListOfInputTypesObjects() { return new object[] { editor.GetResourceString("Functions.Text"), editor.GetResourceString("Operators.Text"), editor.GetResourceString("Fields.Text"), editor.GetResourceString("Constants.Text") }; }
        // The memo's text must read as an expression; where it doesn't, the editor shows why.
        protected virtual bool ValidateExpression() {
            string text = ExpressionMemoEdit == null ? null : ExpressionMemoEdit.Text;
            if(string.IsNullOrWhiteSpace(text)) return true;
            try {
                new ExpressionTypeResolver(x => null, x => null).Resolve(text);
                return true;
            } catch(FormatException e) {
                editor.ShowError(e.Message);
                return false;
            }
        }
        public bool IsExpressionValid() { return ValidateExpression(); }
        // What the editor shows: the memo's first text, the input types, and for the picked type its items with
        // their descriptions (fields and parameters through the tables), after which the logic refreshes.
        internal string InitialText { get { return GetExpressionMemoEditText(); } }
        internal object[] InputTypes { get { return GetListOfInputTypesObjects(); } }
        internal Dictionary<string, string> SelectInputType(object inputType) {
            var items = new Dictionary<string, string>();
            if(Equals(inputType, editor.GetResourceString("Fields.Text"))) FillFieldsTable(items);
            else if(Equals(inputType, editor.GetResourceString("Parameters.Text"))) FillParametersTable(items);
            RefreshInputParameters();
            return items;
        }
        protected virtual string GetExpressionMemoEditText() { return string.Empty; }
        public virtual string ConvertToFields(string expression) { return expression; }
        public void InsertTextInExpressionMemo(string text) {
            var memo = ExpressionMemoEdit;
            if(memo == null) return;
            var current = memo.Text ?? string.Empty;
            int start = Math.Min(Math.Max(memo.SelectionStart, 0), current.Length);
            int length = Math.Min(Math.Max(memo.SelectionLength, 0), current.Length - start);
            memo.Text = current.Remove(start, length).Insert(start, text);
            memo.SelectionStart = start + text.Length;
            memo.SelectionLength = 0;
        }
    }
}
