// Plain stand-in for the framework's types (DevExpress.Data.TreeList, WizardFramework, Controls.ExpressionEditor), written from the library's calls.
// Added by h-xpf for DevExpress.Xpf.Grid and DevExpress.Xpf.DataAccess; the owner of DevExpress.Data may fold it in.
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
    public class Wizard<TModel> {
        public Wizard(TModel model) { Model = model; }
        public TModel Model { get; private set; }
        public IWizardPage<TModel> CurrentPage { get; set; }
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
    public class ExpressionEditorContext {
        public List<ColumnInfo> Columns { get; } = new List<ColumnInfo>();
        public List<object> Functions { get; } = new List<object>();
        public object CriteriaOperatorValidatorProvider { get; set; }
    }
    public class IntelliElementSelectedEventArgs : EventArgs {
        public IntelliElementSelectedEventArgs(string text) { Text = text; }
        public string Text { get; private set; }
    }
}
