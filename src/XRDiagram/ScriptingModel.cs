/*
 * Backs the report designer's scripting pane. It lists the scriptable components in the designer
 * host's container and the script events of the selected one. When an event is picked or a method
 * is added, it makes sure a handler method exists in the shared script content, appending a
 * generated one if needed. In one undoable transaction it stores that method name on the
 * component's event property, then raises a cursor-position event pointing at the method's line.
 * It also validates the report's scripts into an error list and highlighted positions, and those
 * positions are cleared whenever the script content changes.
 */
using System.ComponentModel.Design;
using System.Linq;
using System.Windows.Input;
using DevExpress.Mvvm;
using DevExpress.XtraPrinting.Native;
using DevExpress.XtraReports;
using DevExpress.XtraReports.IntelliSense.CodeAssist;
using System.Collections.ObjectModel;
using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Linq.Expressions;
using DevExpress.Diagram.Core;
using DevExpress.Diagram.Core.Native;
using DevExpress.Mvvm.Native;
using DevExpress.Utils;
using DevExpress.Xpf.CodeView.Selection;
using DevExpress.Xpf.Reports.UserDesigner.Native;
using DevExpress.XtraReports.UI;
using System.Collections.Generic;
using DevExpress.Xpf.Diagram;



namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram {
    public class ScriptingModel : BindableBase {
        readonly MethodsParsingService methodsParsingService;
        readonly IDesignerHost designerHost;
        readonly UndoManager undoManager;
        readonly IDiagramItem rootDiagramItem;
        readonly Func<IComponent, DiagramItem> itemFactory;

        /// <summary>
        /// Shared script text. Appends replace the whole value rather than changing it in place,
        /// which lets undo restore the earlier value through the same setter.
        /// </summary>
        readonly Observable<ScriptContent> scriptContentObservable;

        ScriptingComponentModel selectedComponentModel;
        ScriptingEventModel selectedComponentEventModel;

        public ScriptingModel(IDesignerHost designerHost, UndoManager undoManager, IDiagramItem rootDiagramItem, Func<IComponent, DiagramItem> itemFactory, Observable<ScriptContent> scriptContentObservable)
        : this(designerHost, undoManager, rootDiagramItem, itemFactory, scriptContentObservable, new MethodsParsingService()) {
        }

        /// <summary>
        /// Every dependency goes through Guard.ArgumentNotNull before it is stored, so all fields
        /// are non-null after construction.
        /// </summary>
        public ScriptingModel(IDesignerHost designerHost, UndoManager undoManager, IDiagramItem rootDiagramItem, Func<IComponent, DiagramItem> itemFactory, Observable<ScriptContent> scriptContentObservable, MethodsParsingService methodsParsingService){
            Guard.ArgumentNotNull(designerHost, "designerHost");
            Guard.ArgumentNotNull(undoManager, "undoManager");
            Guard.ArgumentNotNull(rootDiagramItem, "rootDiagramItem");
            Guard.ArgumentNotNull(itemFactory, "itemFactory");
            Guard.ArgumentNotNull(scriptContentObservable, "scriptContentObservable");
            Guard.ArgumentNotNull(methodsParsingService, "methodsParsingService");

            this.designerHost = designerHost;
            this.undoManager = undoManager;
            this.rootDiagramItem = rootDiagramItem;
            this.itemFactory = itemFactory;

            this.scriptContentObservable = scriptContentObservable;
            this.methodsParsingService = methodsParsingService;

            ComponentModels = new ObservableCollection<ScriptingComponentModel>();

            SelectedComponentEventModels = new ObservableCollection<ScriptingEventModel>();

            ValidateCommand = new DelegateCommand(Validate);
            Errors = new ObservableCollection<CompilerError>();

            MoveToErrorCommand = new DelegateCommand<MoveToErrorCommandParameter>(MoveToError);

            // Any change to the script can shift line positions, so old error highlights are
            // dropped; the HighlightedErrors setter skips this notification when nothing was
            // highlighted.
            this.scriptContentObservable.ValueChanged += () => HighlightedErrors = new TextPosition[0];
            // The command can run only with a non-null argument, because AddMethod reads arg
            // without checking it.
            AddMethodCommand = new DelegateCommand<AddMethodCommandArgument>(AddMethod, x => x != null);
        }

        public ObservableCollection<ScriptingComponentModel> ComponentModels { get; private set; }

        public ScriptingComponentModel SelectedComponentModel {
            get { return selectedComponentModel; }
            // There is no equality check, so assigning the same component still rebuilds the event
            // list. Clearing the event selection afterward runs
            // UpdateContentAndMoveCursorPosition, which does nothing while the event is null.
            set {
                selectedComponentModel = value;
                PopulateSelectedComponentEvents();
                SelectedComponentEventModel = null;
                RaisePropertyChanged(() => SelectedComponentModel);
            }
        }

        public ObservableCollection<ScriptingEventModel> SelectedComponentEventModels { get; private set; }

        public ScriptingEventModel SelectedComponentEventModel {
            get { return selectedComponentEventModel; }
            set {
                // Each assignment, even of the same value, may append a method and rewrite the
                // component's event property.
                selectedComponentEventModel = value;
                RaisePropertyChanged(() => SelectedComponentEventModel);

                UpdateContentAndMoveCursorPosition();
            }
        }

        public ICommand ValidateCommand { get; private set; }

        public ObservableCollection<CompilerError> Errors { get; private set; }

        TextPosition[] highlightedErrors;
        public TextPosition[] HighlightedErrors {
            get { return highlightedErrors; }
            set {
                // Null and empty arrays count as equal, so switching between them raises no
                // notification; any other new array notifies even if its contents are unchanged.
                if (IsNullOrEmpty(highlightedErrors) && IsNullOrEmpty(value)) return;

                highlightedErrors = value;
                RaisePropertyChanged(() => HighlightedErrors);
            }
        }

        public ICommand MoveToErrorCommand { get; private set; }

        public void Refresh(IScriptable selectedComponent) {
            // Only container components that implement IScriptable are listed, and fresh model
            // objects are built on each call.
            IEnumerable<ScriptingComponentModel> componentModels =
                from component in designerHost.Container.Components.Cast<IComponent>()
                    .OfType<IScriptable>()
                select new ScriptingComponentModel(component);

            Repopulate(ComponentModels, componentModels);

            // Because the models are new, the selection is matched by Scriptable reference; if
            // nothing matches, the selection becomes null and the event list is cleared.
            SelectedComponentModel = ComponentModels.FirstOrDefault(x => x.Scriptable == selectedComponent);
        }

        public ICommand AddMethodCommand { get; private set; }

        /// <summary>
        /// The argument's multi-model supplies an optional properties provider; when the model is
        /// null, the provider is null and the change goes through the undo manager.
        /// </summary>
        public void AddMethod(AddMethodCommandArgument arg) {
            IRaisePropertyChangedMultiModel multiModel = arg.MultiModel;

            UpdateContentAndMoveCursorPosition(
                arg.ScriptableComponent, 
                arg.EventName, 
                multiModel.With(x => x.PropertiesProvider), 
                true);

            // An empty property name tells listeners that all of the multi-model's properties
            // changed.
            multiModel.Do(x => x.RaisePropertyChanged(""));
        }

        public string[] GetCompatibleMethodsNames(IScriptable scriptableComponent, string eventName) {
            return methodsParsingService.GetCompatibleMethodsNames(scriptContentObservable.Value, scriptableComponent, eventName);
        }

        void Validate() {
            var report = (XtraReport)designerHost.RootComponent;
            // While the report is loading or has no script source, the error list is cleared, but
            // existing highlights are kept.
            if (report.ReportIsLoading || string.IsNullOrEmpty(report.ScriptsSource)) {
                Errors.Clear();
                return;
            }
            var validateScripts = report.ValidateScripts();
            Repopulate(Errors, validateScripts.Cast<CompilerError>());
            // The highlights are rebuilt from the new error list, one entry per distinct position.
            HighlightedErrors = GenerateHighlightedErrors(Errors);
        }

        void PopulateSelectedComponentEvents() {
            // This is null when there is no selection or the component has no Scripts object;
            // either case leaves an empty event list.
            XRScriptsBase scripts = SelectedComponentModel.With(x => x.Scriptable).With(x => x.Scripts);
            if(scripts == null) {
                SelectedComponentEventModels.Clear();
                return;
            }

            // One event model is made per scripts property, from its display name, its name and
            // its default suffix.
            var eventModels = scripts.EnumerateScriptsProperties(x => CreateScriptingEventModel(x, scripts));

            Repopulate(SelectedComponentEventModels, eventModels);
        }

        void UpdateContentAndMoveCursorPosition() {
            if(SelectedComponentModel != null && SelectedComponentEventModel != null)
                UpdateContentAndMoveCursorPosition(
                    SelectedComponentModel.Scriptable, 
                    SelectedComponentEventModel.EventName);
        }

        void UpdateContentAndMoveCursorPosition(IScriptable scriptableComponent, string eventName, IPropertiesProvider propertiesProvider = null, bool forceCreateNew = false) {
            XRScriptsBase scripts = scriptableComponent.Scripts;

            // A forced new method starts from the property's default value and is made unique.
            // Otherwise the existing handler name is reused, or the default one if none is set.
            string methodName = forceCreateNew ? GenerateNewMethodName(scripts.GetDefaultPropertyValue(eventName)) : scripts.GetProcNameOrDefault(eventName);

            SafeAppendContentAndMoveCursorPosition(scriptableComponent, eventName, methodName, propertiesProvider);
        }

        string GenerateNewMethodName(string originalMethodName) {
            ScriptContent scriptContent = scriptContentObservable.Value;
            var methodName = originalMethodName;
            // Each suffix is added to the original name, not chained. For example, if
            // "label_Print" and "label_Print_1" both exist, the result is "label_Print_2".
            for(int i = 1; methodsParsingService.ContainsMethod(scriptContent, methodName); i++)
                methodName = originalMethodName + "_" + i;
            return methodName;
        }

        void SafeAppendContentAndMoveCursorPosition(IScriptable scriptableComponent, string eventName, string methodName, IPropertiesProvider propertiesProvider = null) {
            XRScriptsBase scripts = scriptableComponent.Scripts;
            ScriptContent scriptContent = scriptContentObservable.Value;
            // The finder is taken before the transaction so that undo and redo find the diagram
            // item again on each run instead of holding the component.
            DiagramItemFinder diagramItemFinder = GetXRControlDiagramFinder(scriptableComponent);

            DoInTransaction(transaction => {
                // This checks the script as it was captured before the transaction; an existing
                // method is reused and no code is appended for it.
                if(!methodsParsingService.ContainsMethod(scriptContent, methodName)) {
                    // The newline separator is left out for an empty script, so the first
                    // generated method starts at the top.
                    string pref = string.IsNullOrEmpty(scriptContent.Script) ? "" : Environment.NewLine;
                    string scriptContentString = scripts.GenerateDefaultEventScript(eventName, methodName);

                    ScriptContent scriptContentChanged = scriptContentObservable.Value.NewAppendScript(pref + scriptContentString);

                    rootDiagramItem.GetFinder();
                    // Apply and undo both go through UpdateScriptContent, which returns the value
                    // it replaced, so the transaction can swap the values back and forth.
                    transaction.Execute(
                        scriptContentChanged, 
                        newValue => UpdateScriptContent(scriptContentObservable, newValue),
                        oldValue => UpdateScriptContent(scriptContentObservable, oldValue));
                }

                // The event property is set to the method name in every case, including when the
                // method already existed.
                transaction.Execute(
                    methodName, 
                    newValue => UpdateComponent(diagramItemFinder, eventName, newValue), 
                    oldValue => UpdateComponent(diagramItemFinder, eventName, oldValue));
            }, propertiesProvider);
            // This runs after the transaction, so the line is looked up in the updated script.
            UpdateCursorPosition(methodName);
        }

        /// <summary>
        /// With a properties provider, the provider runs the transaction; otherwise the designer's
        /// undo manager does.
        /// </summary>
        void DoInTransaction(Action<ITransaction> action, IPropertiesProvider propertiesProvider = null) {
            if(propertiesProvider != null) {
                propertiesProvider.ExecuteTransactionAction(action);
                return;
            }
            undoManager.Execute(action, true);
        }

        DiagramItemFinder GetXRControlDiagramFinder(IScriptable scriptableComponent) {
            var component = scriptableComponent as IComponent;
            // The diagram item factory works only with IComponent, so other scriptables are
            // rejected.
            if(component == null)
                throw new ArgumentException("Parameter should implement IComponent interface", "scriptableComponent");

            IDiagramItem diagramItem = itemFactory.Invoke(component);
            DiagramItemFinder scriptableComponentFinder = diagramItem.GetFinder();
            return scriptableComponentFinder;
        }

        static string UpdateComponent(DiagramItemFinder diagramItemFinder, string propertyName, string value) {
            var diagramItem = (IXRDiagramItem)diagramItemFinder.FindItem();
            var scriptableComponent = (IScriptable)diagramItem.XRObject;
            var scripts = scriptableComponent.Scripts;
            // The event's script property is found by name through TypeDescriptor. The old value
            // is returned so the same call can serve as its own undo.
            PropertyDescriptor propertyDescriptor = TypeDescriptor.GetProperties(scripts)[propertyName];
            var oldValue = (string)propertyDescriptor.GetValue(scripts);
            propertyDescriptor.SetValue(scripts, value);
            return oldValue;
        }

        static ScriptContent UpdateScriptContent(Observable<ScriptContent> scriptContentObservable, ScriptContent scriptContent) {
            ScriptContent oldValue = scriptContentObservable.Value;
            scriptContentObservable.Value = scriptContent;
            return oldValue;
        }

        void UpdateCursorPosition(string methodName) {
            ScriptContent content = scriptContentObservable.Value;
            int methodLine = methodsParsingService.GetMethodLine(content, methodName);
            var position = new TextPosition(methodLine, 0);
            // The method's line at column 0 is turned into an absolute offset in the script text.
            int newCursorPosition = CodeViewPositionCalculator.CalculatePosition(content.Script, position);
            RaiseChangeCursorPosition(newCursorPosition);
        }

        Action<int> changeCursorPosition;
        public event Action<int> ChangeCursorPosition {
            add { changeCursorPosition += value; }
            remove { changeCursorPosition -= value; }
        }

        void RaiseChangeCursorPosition(int position) {
            // Do skips the call when no handler is subscribed.
            changeCursorPosition.Do(x => x(position));
        }

        /// <summary>
        /// The offset is computed against the script text carried by the parameter. Every selection
        /// model in the parameter gets the same cursor position.
        /// </summary>
        static void MoveToError(MoveToErrorCommandParameter parameter) {
            var position = CodeViewPositionCalculator.CalculatePosition(
                parameter.ScriptsContent, TextPosition.Create(parameter.CompilerError));
            foreach(ISelectionViewModel selectionModel in parameter.SelectionModels)
                selectionModel.CursorPosition = position;
        }

        static ScriptingEventModel CreateScriptingEventModel(PropertyDescriptor property, XRScriptsBase scripts) {
            return new ScriptingEventModel(property.DisplayName, property.Name, scripts.GetDefaultSuffix(property.Name));
        }

        static void Repopulate<T>(ObservableCollection<T> collection, IEnumerable<T> items) {
            collection.Clear();
            foreach(var item in items)
                collection.Add(item);
        }

        static TextPosition[] GenerateHighlightedErrors(ObservableCollection<CompilerError> errors) {
            // Distinct relies on TextPosition equality, so several errors at one position make a
            // single highlight.
            return errors.Select<CompilerError, TextPosition>(TextPosition.Create).Distinct().ToArray();
        }

        static bool IsNullOrEmpty<T>(T[] array) {
            return array == null || array.Length == 0;
        }
    }
}
