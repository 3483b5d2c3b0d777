/*
 * Exposes the report designer's commands as bindable ICommand properties, each backed by a
 * delegate command stored in one dictionary keyed by diagram command ids. Many commands forward to
 * the active document's diagram command set. Delete, paste, the font toggles, text alignment and
 * the layout commands build their own moves or property changes and run them through
 * SelectionActions transactions. Attach must come first, since most execute and can-execute
 * methods throw through AssertAttached when no designer is set. While attached, the class follows
 * the designer's active document, relays the diagram's CanExecuteChanged to its own commands and
 * refreshes them when the document changes; it also registers hot keys and reports command scopes.
 */
namespace DevExpress.Xpf.Reports.UserDesigner {
    using DevExpress.Diagram.Core;
    using DevExpress.Diagram.Core.InteractiveLayout;
    using DevExpress.Diagram.Core.Native;
    using DevExpress.Diagram.Core.Native.Serialization;
    using DevExpress.Mvvm;
    using DevExpress.Mvvm.Native;
    using DevExpress.Utils;
    using DevExpress.Utils.Internal;
    using DevExpress.Xpf.DataAccess.DataSourceWizard;
    using DevExpress.Xpf.Diagram;
    using DevExpress.Xpf.Reports.UserDesigner.Native;
    using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;
    using DevExpress.Xpf.Reports.UserDesigner.XRDiagram.Native;
    using DevExpress.XtraPrinting;
    using DevExpress.XtraReports.Native;
    using DevExpress.XtraReports.UI;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.ComponentModel;
    using System.Drawing;
    using System.Linq;
    using System.Linq.Expressions;
    using System.Windows;
    using System.Windows.Input;
    using System.Windows.Threading;
    using XtraTextAlignment = DevExpress.XtraPrinting.TextAlignment;

    /// <summary>
    /// Derives from BindableBase so RefreshCommands can raise change notifications for the CanSet
    /// properties, and implements ICommandScopeAnalyzer explicitly through GetCommandScope near the
    /// end.
    /// </summary>
    public class ReportDesignerCommands : BindableBase, ICommandScopeAnalyzer {
        /// <summary>
        /// Maps each command id to the delegate command handed out by the matching public property.
        /// The constructor fills it, and every key read by a property below is added there, so the
        /// property lookups do not miss. Subscribe walks its keys to find matching diagram
        /// commands, and IsDesignerScopeCommand searches its values.
        /// </summary>
        private readonly Dictionary<DiagramCommandBase, IDelegateCommand> commands;

        /// <summary>
        /// These three flags depend only on whether a document is active. They are not commands, so
        /// RefreshCommands raises property-changed notifications for them whenever the active
        /// document or the attachment changes.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
        public bool CanSetTextProperties { get { return Designer.ActiveDocument != null; } }
        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
        public bool CanSetForegroundColor { get { return Designer.ActiveDocument != null; } }
        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
        public bool CanSetBackgroundColor { get { return Designer.ActiveDocument != null; } }
        /// <summary>
        /// Set by Attach and reset to null by Detach; AssertAttached checks it before most command
        /// work.
        /// </summary>
        public ReportDesigner Designer { get; private set; }

        /// <summary>
        /// Each property returns the same dictionary entry on every read, so bindings and hot keys
        /// share one command instance and one CanExecuteChanged source per id.
        /// </summary>
        public ICommand CancelCommand { get { return commands[DiagramCommandsBase.CancelCommand]; } }
        public ICommand DeleteCommand { get { return commands[DiagramCommandsBase.DeleteCommand]; } }
        public ICommand CopyCommand { get { return commands[DiagramCommandsBase.CopyCommand]; } }
        public ICommand PasteCommand { get { return commands[DiagramCommandsBase.PasteCommand]; } }
        public ICommand CutCommand { get { return commands[DiagramCommandsBase.CutCommand]; } }
        public ICommand SelectAllCommand { get { return commands[DiagramCommandsBase.SelectAllCommand]; } }
        public ICommand OpenDocumentCommand { get { return commands[DiagramCommandsBase.OpenFileCommand]; } }
        public ICommand NewDocumentCommand { get { return commands[DiagramCommandsBase.NewFileCommand]; } }
        public ICommand SaveDocumentCommand { get { return commands[DiagramCommandsBase.SaveFileCommand]; } }
        public ICommand SaveDocumentAsCommand { get { return commands[DiagramCommandsBase.SaveFileAsCommand]; } }
        /// <summary>
        /// Close, Exit and the layout commands are keyed by the nested XRDiagramCommands ids
        /// instead of DiagramCommandsBase ones.
        /// </summary>
        public ICommand CloseDocumentCommand { get { return commands[XRDiagramCommands.CloseDocumentCommand]; } }
        public ICommand SetVerticalAlignmentCommand { get { return commands[DiagramCommandsBase.SetVerticalAlignmentCommand]; } }
        public ICommand SetHorizontalAlignmentCommand { get { return commands[DiagramCommandsBase.SetHorizontalAlignmentCommand]; } }
        public ICommand IncreaseFontSizeCommand { get { return commands[DiagramCommandsBase.IncreaseFontSizeCommand]; } }
        public ICommand DecreaseFontSizeCommand { get { return commands[DiagramCommandsBase.DecreaseFontSizeCommand]; } }
        public ICommand ToggleFontBoldCommand { get { return commands[DiagramCommandsBase.ToggleFontBoldCommand]; } }
        public ICommand ToggleFontUnderlineCommand { get { return commands[DiagramCommandsBase.ToggleFontUnderlineCommand]; } }
        public ICommand ToggleFontItalicCommand { get { return commands[DiagramCommandsBase.ToggleFontItalicCommand]; } }
        public ICommand ToggleFontStrikethroughCommand { get { return commands[DiagramCommandsBase.ToggleFontStrikethroughCommand]; } }
        public ICommand BringToFrontCommand { get { return commands[DiagramCommandsBase.BringToFrontCommand]; } }
        public ICommand BringForwardCommand { get { return commands[DiagramCommandsBase.BringForwardCommand]; } }
        public ICommand SendToBackCommand { get { return commands[DiagramCommandsBase.SendToBackCommand]; } }
        public ICommand SendBackwardCommand { get { return commands[DiagramCommandsBase.SendBackwardCommand]; } }
        public ICommand UndoCommand { get { return commands[DiagramCommandsBase.UndoCommand]; } }
        public ICommand RedoCommand { get { return commands[DiagramCommandsBase.RedoCommand]; } }
        public ICommand EditCommand { get { return commands[DiagramCommandsBase.EditCommand]; } }
        public ICommand FitToPageCommand { get { return commands[DiagramCommandsBase.FitToPageCommand]; } }
        public ICommand MoveSelectionCommand { get { return commands[DiagramCommandsBase.MoveSelectionCommand]; } }
        public ICommand MoveSelectionNoSnapCommand { get { return commands[DiagramCommandsBase.MoveSelectionNoSnapCommand]; } }
        public ICommand SelectPrevItemCommand { get { return commands[DiagramCommandsBase.SelectPrevItemCommand]; } }
        public ICommand SelectNextItemCommand { get { return commands[DiagramCommandsBase.SelectNextItemCommand]; } }
        public ICommand ExitCommand { get { return commands[XRDiagramCommands.ExitCommand]; } }
        public ICommand AlignToGridCommand { get { return commands[XRDiagramCommands.AlignToGridCommand]; } }
        public ICommand AlignLeftCommand { get { return commands[XRDiagramCommands.AlignLeftCommand]; } }
        public ICommand AlignVerticalCentersCommand { get { return commands[XRDiagramCommands.AlignVerticalCentersCommand]; } }
        public ICommand AlignRightCommand { get { return commands[XRDiagramCommands.AlignRightCommand]; } }
        public ICommand AlignTopCommand { get { return commands[XRDiagramCommands.AlignTopCommand]; } }
        public ICommand AlignHorizontalCentersCommand { get { return commands[XRDiagramCommands.AlignHorizontalCentersCommand]; } }
        public ICommand AlignBottomCommand { get { return commands[XRDiagramCommands.AlignBottomCommand]; } }
        public ICommand SizeToGridCommand { get { return commands[XRDiagramCommands.SizeToGridCommand]; } }
        public ICommand SizeToControlWidthCommand { get { return commands[XRDiagramCommands.SizeToControlWidthCommand]; } }
        public ICommand SizeToControlHeightCommand { get { return commands[XRDiagramCommands.SizeToControlHeightCommand]; } }
        public ICommand SizeToControlCommand { get { return commands[XRDiagramCommands.SizeToControlCommand]; } }
        public ICommand VerticalSpaceMakeEqualCommand { get { return commands[XRDiagramCommands.VerticalSpaceMakeEqualCommand]; } }
        public ICommand VerticalSpaceIncreaseCommand { get { return commands[XRDiagramCommands.VerticalSpaceIncreaseCommand]; } }
        public ICommand VerticalSpaceDecreaseCommand { get { return commands[XRDiagramCommands.VerticalSpaceDecreaseCommand]; } }
        public ICommand VerticalSpaceConcatenateCommand { get { return commands[XRDiagramCommands.VerticalSpaceConcatenateCommand]; } }
        public ICommand HorizontalSpaceMakeEqualCommand { get { return commands[XRDiagramCommands.HorizontalSpaceMakeEqualCommand]; } }
        public ICommand HorizontalSpaceIncreaseCommand { get { return commands[XRDiagramCommands.HorizontalSpaceIncreaseCommand]; } }
        public ICommand HorizontalSpaceDecreaseCommand { get { return commands[XRDiagramCommands.HorizontalSpaceDecreaseCommand]; } }
        public ICommand HorizontalSpaceConcatenateCommand { get { return commands[XRDiagramCommands.HorizontalSpaceConcatenateCommand]; } }
        public ICommand CenterHorizontallyCommand { get { return commands[XRDiagramCommands.CenterHorizontallyCommand]; } }
        public ICommand CenterVerticallyCommand { get { return commands[XRDiagramCommands.CenterVerticallyCommand]; } }
        /// <summary>
        /// Ids for the designer's own close, exit, alignment, sizing, spacing and centering
        /// commands. Each field is a separate instance built with a null argument, and in this
        /// class the instances serve as keys into commands and as the ids Subscribe looks up in the
        /// diagram.
        /// </summary>
        static class XRDiagramCommands {
            public static readonly DiagramCommand CloseDocumentCommand = new DiagramCommand(null);
            public static readonly DiagramCommand ExitCommand = new DiagramCommand(null);
            public static readonly DiagramCommand AlignToGridCommand = new DiagramCommand(null);
            public static readonly DiagramCommand AlignLeftCommand = new DiagramCommand(null);
            public static readonly DiagramCommand AlignVerticalCentersCommand = new DiagramCommand(null);
            public static readonly DiagramCommand AlignRightCommand = new DiagramCommand(null);
            public static readonly DiagramCommand AlignTopCommand = new DiagramCommand(null);
            public static readonly DiagramCommand AlignHorizontalCentersCommand = new DiagramCommand(null);
            public static readonly DiagramCommand AlignBottomCommand = new DiagramCommand(null);
            public static readonly DiagramCommand SizeToGridCommand = new DiagramCommand(null);
            public static readonly DiagramCommand SizeToControlWidthCommand = new DiagramCommand(null);
            public static readonly DiagramCommand SizeToControlHeightCommand = new DiagramCommand(null);
            public static readonly DiagramCommand SizeToControlCommand = new DiagramCommand(null);
            public static readonly DiagramCommand VerticalSpaceMakeEqualCommand = new DiagramCommand(null);
            public static readonly DiagramCommand VerticalSpaceIncreaseCommand = new DiagramCommand(null);
            public static readonly DiagramCommand VerticalSpaceDecreaseCommand = new DiagramCommand(null);
            public static readonly DiagramCommand VerticalSpaceConcatenateCommand = new DiagramCommand(null);
            public static readonly DiagramCommand HorizontalSpaceMakeEqualCommand = new DiagramCommand(null);
            public static readonly DiagramCommand HorizontalSpaceIncreaseCommand = new DiagramCommand(null);
            public static readonly DiagramCommand HorizontalSpaceDecreaseCommand = new DiagramCommand(null);
            public static readonly DiagramCommand HorizontalSpaceConcatenateCommand = new DiagramCommand(null);
            public static readonly DiagramCommand CenterHorizontallyCommand = new DiagramCommand(null);
            public static readonly DiagramCommand CenterVerticallyCommand = new DiagramCommand(null);
        }

        /// <summary>
        /// Relays created by Subscribe for the active document. Unsubscribe detaches and clears all
        /// of them, so the list holds the relays of at most one document as long as the old
        /// document is unsubscribed before a new one is subscribed.
        /// </summary>
        readonly List<CommandEventRelay> commandEventRelays = new List<CommandEventRelay>();
        /// <summary>
        /// Registers one delegate command per id, pairing each execute method with its can-execute
        /// method. Nothing here reads Designer, so the object can be built before any designer is
        /// attached.
        /// </summary>
        public ReportDesignerCommands() {
            this.commands = new Dictionary<DiagramCommandBase, IDelegateCommand>();
            commands[DiagramCommandsBase.CancelCommand] = new DelegateCommand(Cancel, CanCancel, false);
            commands[DiagramCommandsBase.DeleteCommand] = new DelegateCommand(Delete, CanDelete, false);
            commands[DiagramCommandsBase.CopyCommand] = new DelegateCommand(Copy, CanCopy, false);
            commands[DiagramCommandsBase.PasteCommand] = new DelegateCommand(Paste, CanPaste, false);
            commands[DiagramCommandsBase.CutCommand] = new DelegateCommand(Cut, CanCut, false);
            commands[DiagramCommandsBase.SelectAllCommand] = new DelegateCommand(SelectAll, CanSelectAll, false);
            commands[DiagramCommandsBase.OpenFileCommand] = new DelegateCommand(OpenDocument, CanOpenDocument, false);
            commands[DiagramCommandsBase.NewFileCommand] = new DelegateCommand(NewDocument, CanNewDocument, false);
            commands[DiagramCommandsBase.SaveFileCommand] = new DelegateCommand(SaveDocument, CanSaveDocument, false);
            commands[DiagramCommandsBase.SaveFileAsCommand] = new DelegateCommand(SaveDocumentAs, CanSaveDocumentAs, false);
            commands[XRDiagramCommands.CloseDocumentCommand] = new DelegateCommand(CloseDocument, CanCloseDocument, false);
            // The two alignment commands are generic, so their handlers receive the bound
            // VerticalAlignment or TextAlignment parameter, which becomes the new vertical or
            // horizontal part of each control's alignment.
            commands[DiagramCommandsBase.SetVerticalAlignmentCommand] = new DelegateCommand<VerticalAlignment>(SetVerticalAlignment, CanSetVerticalAlignment, false);
            commands[DiagramCommandsBase.SetHorizontalAlignmentCommand] = new DelegateCommand<System.Windows.TextAlignment>(SetHorizontalAlignment, CanSetHorizontalAlignment, false);
            commands[DiagramCommandsBase.IncreaseFontSizeCommand] = new DelegateCommand(IncreaseFontSize, CanIncreaseFontSize, false);
            commands[DiagramCommandsBase.DecreaseFontSizeCommand] = new DelegateCommand(DecreaseFontSize, CanDecreaseFontSize, false);
            commands[DiagramCommandsBase.ToggleFontBoldCommand] = new DelegateCommand(ToggleFontBold, CanToggleFontBold, false);
            commands[DiagramCommandsBase.ToggleFontUnderlineCommand] = new DelegateCommand(ToggleFontUnderline, CanToggleFontUnderline, false);
            commands[DiagramCommandsBase.ToggleFontItalicCommand] = new DelegateCommand(ToggleFontItalic, CanToggleFontItalic, false);
            commands[DiagramCommandsBase.ToggleFontStrikethroughCommand] = new DelegateCommand(ToggleFontStrikethrough, CanToggleFontStrikethrough, false);
            commands[DiagramCommandsBase.BringToFrontCommand] = new DelegateCommand(BringToFront, CanBringToFront, false);
            commands[DiagramCommandsBase.BringForwardCommand] = new DelegateCommand(BringForward, CanBringForward, false);
            commands[DiagramCommandsBase.SendToBackCommand] = new DelegateCommand(SendToBack, CanSendToBack, false);
            commands[DiagramCommandsBase.SendBackwardCommand] = new DelegateCommand(SendBackward, CanSendBackward, false);
            commands[DiagramCommandsBase.UndoCommand] = new DelegateCommand(Undo, CanUndo, false);
            commands[DiagramCommandsBase.RedoCommand] = new DelegateCommand(Redo, CanRedo, false);
            commands[DiagramCommandsBase.EditCommand] = new DelegateCommand(Edit, CanEdit, false);
            commands[DiagramCommandsBase.FitToPageCommand] = new DelegateCommand(FitToPage, CanFitToPage, false);
            // The two move commands take a Direction parameter; RegisterHotKeys supplies it from
            // the arrow key pressed.
            commands[DiagramCommandsBase.MoveSelectionCommand] = new DelegateCommand<Direction>(MoveSelection, CanMoveSelection, false);
            commands[DiagramCommandsBase.MoveSelectionNoSnapCommand] = new DelegateCommand<Direction>(MoveSelectionNoSnap, CanMoveSelectionNoSnap, false);
            commands[DiagramCommandsBase.SelectPrevItemCommand] = new DelegateCommand(SelectPrevItem, CanSelectPrevItem, false);
            commands[DiagramCommandsBase.SelectNextItemCommand] = new DelegateCommand(SelectNextItem, CanSelectNextItem, false);
            // Exit is built with no can-execute delegate, so its availability does not depend on
            // the active document or the selection.
            commands[XRDiagramCommands.ExitCommand] = new DelegateCommand(Exit, false);
            commands[XRDiagramCommands.AlignToGridCommand] = DelegateCommandFactory.Create(AlignToGrid, CanAlignToGrid, true);
            commands[XRDiagramCommands.AlignLeftCommand] = DelegateCommandFactory.Create(AlignLeft, CanAlignLeft, true);
            commands[XRDiagramCommands.AlignVerticalCentersCommand] = DelegateCommandFactory.Create(AlignVerticalCenters, CanAlignVerticalCenters, true);
            commands[XRDiagramCommands.AlignRightCommand] = DelegateCommandFactory.Create(AlignRight, CanAlignRight, true);
            commands[XRDiagramCommands.AlignTopCommand] = DelegateCommandFactory.Create(AlignTop, CanAlignTop, true);
            commands[XRDiagramCommands.AlignHorizontalCentersCommand] = DelegateCommandFactory.Create(AlignHorizontalCenters, CanAlignHorizontalCenters, true);
            commands[XRDiagramCommands.AlignBottomCommand] = DelegateCommandFactory.Create(AlignBottom, CanAlignBottom, true);
            commands[XRDiagramCommands.SizeToGridCommand] = DelegateCommandFactory.Create(SizeToGrid, CanSizeToGrid, true);
            commands[XRDiagramCommands.SizeToControlWidthCommand] = DelegateCommandFactory.Create(SizeToControlWidth, CanSizeToControlWidth, true);
            commands[XRDiagramCommands.SizeToControlHeightCommand] = DelegateCommandFactory.Create(SizeToControlHeight, CanSizeToControlHeight, true);
            commands[XRDiagramCommands.SizeToControlCommand] = DelegateCommandFactory.Create(SizeToControl, CanSizeToControl, true);
            commands[XRDiagramCommands.VerticalSpaceMakeEqualCommand] = DelegateCommandFactory.Create(VerticalSpaceMakeEqual, CanVerticalSpaceMakeEqual, true);
            commands[XRDiagramCommands.VerticalSpaceIncreaseCommand] = DelegateCommandFactory.Create(VerticalSpaceIncrease, CanVerticalSpaceIncrease, true);
            commands[XRDiagramCommands.VerticalSpaceDecreaseCommand] = DelegateCommandFactory.Create(VerticalSpaceDecrease, CanVerticalSpaceDecrease, true);
            commands[XRDiagramCommands.VerticalSpaceConcatenateCommand] = DelegateCommandFactory.Create(VerticalSpaceConcatenate, CanVerticalSpaceConcatenate, true);
            commands[XRDiagramCommands.HorizontalSpaceMakeEqualCommand] = DelegateCommandFactory.Create(HorizontalSpaceMakeEqual, CanHorizontalSpaceMakeEqual, true);
            commands[XRDiagramCommands.HorizontalSpaceIncreaseCommand] = DelegateCommandFactory.Create(HorizontalSpaceIncrease, CanHorizontalSpaceIncrease, true);
            commands[XRDiagramCommands.HorizontalSpaceDecreaseCommand] = DelegateCommandFactory.Create(HorizontalSpaceDecrease, CanHorizontalSpaceDecrease, true);
            commands[XRDiagramCommands.HorizontalSpaceConcatenateCommand] = DelegateCommandFactory.Create(HorizontalSpaceConcatenate, CanHorizontalSpaceConcatenate, true);
            commands[XRDiagramCommands.CenterHorizontallyCommand] = DelegateCommandFactory.Create(CenterHorizontally, CanCenterHorizontally, true);
            commands[XRDiagramCommands.CenterVerticallyCommand] = DelegateCommandFactory.Create(CenterVertically, CanCenterVertically, true);
        }

        /// <summary>
        /// Binds to a designer. The ActiveDocumentChanged handler is added first, and then the
        /// already active document, if any, is subscribed, so a document opened before attachment
        /// still gets its relays. RefreshCommands ends the sequence so every bound control
        /// re-evaluates against the new designer.
        /// </summary>
        public void Attach(ReportDesigner designer) {
            Guard.ArgumentNotNull(designer, "designer");
            this.Designer = designer;
            Designer.ActiveDocumentChanged += OnActiveDocumentChanged;
            if(Designer.ActiveDocument != null)
                Subscribe(Designer.ActiveDocument);
            RefreshCommands();
        }
        /// <summary>
        /// Undoes Attach in reverse order. With no designer attached it returns at once, so a
        /// second call does nothing.
        /// </summary>
        public void Detach() {
            if(Designer == null)
                return;
            Designer.ActiveDocumentChanged -= OnActiveDocumentChanged;
            if(Designer.ActiveDocument != null)
                Unsubscribe(Designer.ActiveDocument);
            this.Designer = null;
            RefreshCommands();
        }
        /// <summary>
        /// Throws InvalidOperationException when no designer is attached; execute and can-execute
        /// methods call it first, so a missing Attach fails here rather than in a null dereference
        /// further in.
        /// </summary>
        protected void AssertAttached() {
            if(Designer == null)
                throw new InvalidOperationException();
        }
        /// <summary>
        /// The old document is unsubscribed before the new one is subscribed; in the other order
        /// Unsubscribe would also clear the relays just made for the new document, since it clears
        /// the whole list. Either value may be null when a document is opened or closed, and
        /// RefreshCommands runs in every case.
        /// </summary>
        void OnActiveDocumentChanged(object sender, DependencyPropertyChangedEventArgs e) {
            var oldDocument = ((ReportDesignerDocument)e.OldValue);
            if(oldDocument != null)
                Unsubscribe(oldDocument);
            var newDocument = ((ReportDesignerDocument)e.NewValue);
            if(newDocument != null)
                Subscribe(newDocument);
            RefreshCommands();
        }
        /// <summary>
        /// Hooks the document's CanSaveChanged and, for every id in commands, looks up the command
        /// the diagram registers under the same id. Each match gets a relay that re-raises its
        /// CanExecuteChanged on this class's command, so a button bound to UndoCommand follows the
        /// diagram's undo state; ids the diagram does not return get no relay.
        /// </summary>
        protected virtual void Subscribe(ReportDesignerDocument document) {
            document.CanSaveChanged += OnDocumentCanSaveChanged;
            foreach(var id in commands.Keys) {
                var source = document.Diagram.Commands.FindCommand(id);
                if(source != null)
                    commandEventRelays.Add(new CommandEventRelay(source, commands[id]));
            }
        }
        /// <summary>
        /// Removes the CanSaveChanged handler from the given document but detaches every relay in
        /// the list, whatever document it came from; the ordering in OnActiveDocumentChanged keeps
        /// the list limited to this document's relays.
        /// </summary>
        protected virtual void Unsubscribe(ReportDesignerDocument document) {
            document.CanSaveChanged -= OnDocumentCanSaveChanged;
            commandEventRelays.ForEach(x => x.Detach());
            commandEventRelays.Clear();
        }
        /// <summary>
        /// Raises CanExecuteChanged on every command, then property-changed for the three CanSet
        /// flags, so everything bound to this object re-reads its state after the designer or the
        /// active document changes.
        /// </summary>
        protected virtual void RefreshCommands() {
            foreach(var command in commands.Values)
                command.RaiseCanExecuteChanged();
            RaisePropertyChanged(() => CanSetTextProperties);
            RaisePropertyChanged(() => CanSetForegroundColor);
            RaisePropertyChanged(() => CanSetBackgroundColor);
        }
        /// <summary>
        /// CanSaveDocument reads the document's CanSave flag rather than a diagram command, so the
        /// save command is refreshed from the document's own event instead of through a relay.
        /// </summary>
        protected virtual void OnDocumentCanSaveChanged(object sender, EventArgs e) {
            commands[DiagramCommandsBase.SaveFileCommand].RaiseCanExecuteChanged();
        }

        void Diagram_Delete_CanExecuteChanged(object sender, EventArgs e) {
            commands[DiagramCommandsBase.DeleteCommand].RaiseCanExecuteChanged();
        }
        /// <summary>
        /// Forwards one diagram command's CanExecuteChanged to the matching command of this class.
        /// The constructor subscribes to the source and the subscription stays until Detach, so
        /// each relay has to be detached when its document stops being active. Null source or
        /// target is rejected through Guard.
        /// </summary>
        class CommandEventRelay {
            readonly IDelegateCommand source;
            readonly IDelegateCommand target;
            public CommandEventRelay(IDelegateCommand source, IDelegateCommand target) {
                Guard.ArgumentNotNull(source, "source");
                Guard.ArgumentNotNull(target, "target");
                this.source = source;
                this.target = target;
                source.CanExecuteChanged += Source_CanExecuteChanged;
            }
            public void Detach() {
                source.CanExecuteChanged -= Source_CanExecuteChanged;
            }

            void Source_CanExecuteChanged(object sender, EventArgs e) {
                target.RaiseCanExecuteChanged();
            }
        }
        /// <summary>
        /// Runs a diagram command with a null parameter on the active document. It expects a
        /// document to be active; the matching can-execute methods return false without one.
        /// </summary>
        protected void ExecuteDiagramCommand(DiagramCommand command) {
            Designer.ActiveDocument.Diagram.Commands.Execute(command, null);
        }
        /// <summary>
        /// False without an active document; otherwise the diagram's own answer for the command id.
        /// </summary>
        protected bool CanExecuteDiagramCommand(DiagramCommand command) {
            return Designer.ActiveDocument != null && Designer.ActiveDocument.Diagram.Commands.CanExecute(command);
        }
        protected virtual void Cancel() {
            AssertAttached();
            Designer.ActiveDocument.Diagram.Commands.Cancel.Execute(null);
        }
        /// <summary>
        /// Cancel and the two move commands go through the diagram's typed command properties
        /// instead of CanExecuteDiagramCommand, so they repeat the active-document check
        /// themselves.
        /// </summary>
        protected virtual bool CanCancel() {
            AssertAttached();
            return Designer.ActiveDocument != null && Designer.ActiveDocument.Diagram.Commands.Cancel.CanExecute(null);
        }
        /// <summary>
        /// Deletes the selected items here instead of running the diagram's delete command, so the
        /// component to select afterwards can be chosen and data bindings cleaned inside the same
        /// transaction. The next selection is computed before anything is removed. Deletion goes
        /// ahead only when RaiseDeletingItems reports Notcancelable; any other result leaves the
        /// report unchanged.
        /// </summary>
        protected virtual void Delete() {
            AssertAttached();
            var diagram = Designer.ActiveDocument.Diagram;
            var rootItem = diagram.RootItem;
            var rootXRObject = rootItem.XRObject;
            var designerHost = rootItem.DesignerHost;
            // The selection is reduced with GetParentsOnly and copied to a list because it is read
            // several times below.
            var itemsToDelete = diagram.SelectedItems.GetParentsOnly().ToList();
            // The component to select next is taken while the last item's component is still in
            // the report. Last throws on an empty list, so the selection must hold at least one
            // item when Delete runs.
            var selectionRestoreComponent = XRSelectionHelper.GetNextSelectionComponent(rootXRObject, designerHost, (IComponent)((IXRDiagramItem)itemsToDelete.Last()).XRObject);
            if(diagram.RaiseDeletingItems(itemsToDelete) == CancelEventResult.Notcancelable) {
                DiagramItem itemToSelect;
                // When the next component is the report itself the root item is selected;
                // otherwise the factory maps the component back to its diagram item.
                if(selectionRestoreComponent != rootItem.XRObject) {
                    itemToSelect = (DiagramItem)rootItem.Factory.GetModel(selectionRestoreComponent);
                } else {
                    itemToSelect = rootItem;
                }
                // Once the transaction ends, selection goes to that single item.
                var restoreSelection = RestoreSelectionInfo.RestoreSpecificItems(itemToSelect);
                SelectionActions.ExecuteWithDisabledLiveLayoutAndBeginEndUpdateAndSelectionRestore(diagram, transaction => {
                    // What is bound to a removed data source or parameter is cleared first, while the component's item is still found.
                    itemsToDelete.OfType<XRComponentDiagramItem>().ForEach(x => rootItem.ValidateDataBindings(transaction, x.XRObject));
                    // Each item is removed as a move with a delete target, so removal runs through
                    // the same move pipeline and transaction as the binding cleanup above it.
                    MoveHelper.DoMoveItems(diagram, transaction, itemsToDelete.Select(x => ItemMoveInfo.Delete(x)).ToArray(), false, true);
                }, restoreSelection, true);
            }
        }

        /// <summary>
        /// Availability comes from the diagram's own delete command, even though Delete performs
        /// the removal itself.
        /// </summary>
        protected virtual bool CanDelete() {
            AssertAttached();
            return CanExecuteDiagramCommand(DiagramCommandsBase.DeleteCommand);
        }
        protected virtual void Copy() {
            AssertAttached();
            ExecuteDiagramCommand(DiagramCommandsBase.CopyCommand);
        }
        protected virtual bool CanCopy() {
            AssertAttached();
            return CanExecuteDiagramCommand(DiagramCommandsBase.CopyCommand);
        }
        /// <summary>
        /// Walks up from the item through ParentItem until null and returns the first
        /// BandControlsContainerDiagramItem met; First throws when none is found.
        /// </summary>
        static BandControlsContainerDiagramItem GetXRControlOwningBand(IDiagramItem item) {
            return item.Unfold(x => x.ParentItem(), x => x == null).OfType<BandControlsContainerDiagramItem>().First();
        }
        /// <summary>
        /// Pastes clipboard items, centred inside the container chosen from the primary selection.
        /// Nothing happens without an active document.
        /// </summary>
        protected virtual void Paste() {
            AssertAttached();
            if(Designer.ActiveDocument == null)
                return;
            var diagram = Designer.ActiveDocument.Diagram;
            diagram.GetObjects().IgnoreLeft(items => {
                // The callback returns at once when there is nothing to paste, so an empty
                // clipboard starts no transaction.
                if(!items.Any())
                    return;
                // The diagram picks an insert target from the primary selection, and
                // DoCoercedInsertTargetAction hands the callback the logical container the items
                // will belong to.
                var visualContainerForPrimarySelection = diagram.GetInsertTargetByPrimarySelection();
                diagram.Controller.DoCoercedInsertTargetAction(visualContainerForPrimarySelection, items, logicalContainer => {
                    var visualContainer = logicalContainer;
                    // Cross-band items are placed relative to a band: if any are being pasted and
                    // the primary selection is neither the report nor a cross-band control, the
                    // visual container becomes the selected band, or the band that owns the
                    // selected control. The logical container stays as given.
                    if(items.OfType<XRCrossBandControlDiagramItem>().Any() && !(diagram.PrimarySelection is XtraReportDiagramItem || diagram.PrimarySelection is XRCrossBandControlDiagramItem))
                        visualContainer = diagram.PrimarySelection is BandDiagramItem ? diagram.PrimarySelection : GetXRControlOwningBand(diagram.PrimarySelection);
                    // MathHelper.GetCenterRectOffset derives one offset from the bounding
                    // rectangle of all pasted items and the visual container's size; the same
                    // offset is applied to every item, so their positions relative to each other
                    // are kept.
                    var offset = MathHelper.GetCenterRectOffset(MathHelper.GetContainingRect(items.Select(x => x.ActualBounds())), visualContainer.Size);
                    // Each item's shifted bounds are converted to diagram coordinates by the
                    // visual container, then the item is moved into the logical container with its
                    // own angle kept.
                    ExecuteAddItemsAction(diagram, items.Select(x => ItemMoveInfo.Move(x, logicalContainer, new Rect_Angle(visualContainer.GetDiagramRect(x.ActualBounds().OffsetRect(offset)), x.Angle))).ToArray());
                });
            });

        }
        /// <summary>
        /// Updates the custom style of each item and every descendant before the move, then moves
        /// all items in one update with live layout off, and afterwards selects the moved items
        /// together with their descendants.
        /// </summary>
        static void ExecuteAddItemsAction(IDiagramControl diagram, ItemMoveInfo[] moveInfo) {
            foreach(var i in moveInfo.SelectMany(x => x.Item.GetSelfAndChildren()))
                diagram.Controller.UpdateItemCustomStyle(i);
            SelectionActions.ExecuteWithDisabledLiveLayoutAndBeginEndUpdateAndSelectionRestore(diagram, transaction => MoveHelper.DoMoveItems(diagram, transaction, moveInfo, false, true), RestoreSelectionInfo.RestoreSpecificItems(moveInfo.SelectMany(x => x.Item.GetSelfAndChildren()).ToArray()), true);
        }

        /// <summary>
        /// Allows paste only when the clipboard holds cross-band controls alone or other items
        /// alone, and the diagram's paste command agrees.
        /// </summary>
        protected virtual bool CanPaste() {
            AssertAttached();
            if(Designer.ActiveDocument == null)
                return false;
            var items = Designer.ActiveDocument.Diagram.GetObjects().ToRight();
            var clipboardContainsDiagramItems = items.OfType<XRCrossBandControlDiagramItem>().Any();
            var clipboardContainsXtraReportItems = items.Where(x => !(x is XRCrossBandControlDiagramItem)).Any();
            // The exclusive or rejects mixtures and an empty clipboard: two cross-band controls
            // plus one label give true ^ true, which is false, and no items give false ^ false.
            var clipboardContainsSuppotedItems = clipboardContainsDiagramItems ^ clipboardContainsXtraReportItems;
            return clipboardContainsSuppotedItems && CanExecuteDiagramCommand(DiagramCommandsBase.PasteCommand);
        }
        protected virtual void Cut() {
            AssertAttached();
            ExecuteDiagramCommand(DiagramCommandsBase.CutCommand);
        }
        protected virtual bool CanCut() {
            AssertAttached();
            return CanExecuteDiagramCommand(DiagramCommandsBase.CutCommand);
        }
        protected virtual void SelectAll() {
            AssertAttached();
            ExecuteDiagramCommand(DiagramCommandsBase.SelectAllCommand);
        }
        protected virtual bool CanSelectAll() {
            AssertAttached();
            return CanExecuteDiagramCommand(DiagramCommandsBase.SelectAllCommand);
        }
        /// <summary>
        /// Needs an attached designer but no active document.
        /// </summary>
        protected virtual void Exit() {
            AssertAttached();
            Designer.Exit();
        }
        protected virtual void Edit() {
            AssertAttached();
            ExecuteDiagramCommand(DiagramCommandsBase.EditCommand);
        }
        protected virtual bool CanEdit() {
            AssertAttached();
            return CanExecuteDiagramCommand(DiagramCommandsBase.EditCommand);
        }
        protected virtual void FitToPage() {
            AssertAttached();
            ExecuteDiagramCommand(DiagramCommandsBase.FitToPageCommand);
        }
        protected virtual bool CanFitToPage() {
            AssertAttached();
            return CanExecuteDiagramCommand(DiagramCommandsBase.FitToPageCommand);
        }
        protected virtual void Undo() {
            AssertAttached();
            ExecuteDiagramCommand(DiagramCommandsBase.UndoCommand);
        }
        protected virtual bool CanUndo() {
            AssertAttached();
            return CanExecuteDiagramCommand(DiagramCommandsBase.UndoCommand);
        }
        protected virtual void Redo() {
            AssertAttached();
            ExecuteDiagramCommand(DiagramCommandsBase.RedoCommand);
        }
        protected virtual bool CanRedo() {
            AssertAttached();
            return CanExecuteDiagramCommand(DiagramCommandsBase.RedoCommand);
        }
        /// <summary>
        /// The direction comes from the command parameter and goes to the diagram's typed
        /// MoveSelection command; the no-snap pair below works the same way.
        /// </summary>
        protected virtual void MoveSelection(Direction param) {
            AssertAttached();
            Designer.ActiveDocument.Diagram.Commands.MoveSelection.Execute(param);
        }
        protected virtual bool CanMoveSelection(Direction param) {
            AssertAttached();
            return Designer.ActiveDocument != null && Designer.ActiveDocument.Diagram.Commands.MoveSelection.CanExecute(param);
        }
        protected virtual void MoveSelectionNoSnap(Direction param) {
            AssertAttached();
            Designer.ActiveDocument.Diagram.Commands.MoveSelectionNoSnap.Execute(param);
        }
        protected virtual bool CanMoveSelectionNoSnap(Direction param) {
            AssertAttached();
            return Designer.ActiveDocument != null && Designer.ActiveDocument.Diagram.Commands.MoveSelectionNoSnap.CanExecute(param);
        }
        /// <summary>
        /// Opening and creating documents are decided by ReportStorage rather than the active
        /// document, so having no document open does not by itself disable them.
        /// </summary>
        protected virtual void OpenDocument() {
            AssertAttached();
            Designer.OpenDocument();
        }
        protected virtual bool CanOpenDocument() {
            AssertAttached();
            return Designer.ReportStorage.CanOpen();
        }
        /// <summary>
        /// Requires an active document, which CanCloseDocument checks.
        /// </summary>
        protected virtual void CloseDocument() {
            AssertAttached();
            Designer.ActiveDocument.Close(false);
        }
        protected virtual bool CanCloseDocument() {
            AssertAttached();
            return Designer.ActiveDocument != null;
        }
        /// <summary>
        /// Keeps the horizontal part of each control's current alignment and replaces the vertical
        /// part with the parameter: the current XtraTextAlignment is reduced to its horizontal
        /// TextAlignment and recombined with the new vertical value, so a control aligned top-left
        /// and set to bottom ends bottom-left.
        /// </summary>
        protected virtual void SetVerticalAlignment(VerticalAlignment param) {
            AssertAttached();
            Func<XtraTextAlignment, XtraTextAlignment> getXRTextAlignmentFunc = x => 
            WinFontHelper.ConvertToXtraTextAlignment(WinFontHelper.ConvertToTextAlignment(x), param);
            SetTextAlignmentForSelectedItems(param, Designer.ActiveDocument.Diagram, XRDiagramItemProperties.VerticalContentAlignmentProperty, getXRTextAlignmentFunc);
        }
        /// <summary>
        /// Disabled when ShouldDisableChangeFontCommand objects to the selection; otherwise it
        /// needs a document and a selection tools model, whatever the parameter.
        /// </summary>
        protected virtual bool CanSetVerticalAlignment(VerticalAlignment param) {
            AssertAttached();
            if(ShouldDisableChangeFontCommand())
                return false;
            return Designer.ActiveDocument != null && Designer.ActiveDocument.Diagram.SelectionToolsModel != null;
        }
        /// <summary>
        /// Mirror of SetVerticalAlignment: the vertical part of each control's alignment is kept
        /// and the horizontal part is replaced by the parameter.
        /// </summary>
        protected virtual void SetHorizontalAlignment(System.Windows.TextAlignment param) {
            AssertAttached();
            Func<XtraTextAlignment, XtraTextAlignment> getXRTextAlignmentFunc = x => 
            WinFontHelper.ConvertToXtraTextAlignment(param, WinFontHelper.ConvertToVerticalAlignment(x));
            SetTextAlignmentForSelectedItems(param, Designer.ActiveDocument.Diagram, XRDiagramItemProperties.TextHorizontalAlignmentProperty, getXRTextAlignmentFunc);
        }
        protected virtual bool CanSetHorizontalAlignment(System.Windows.TextAlignment param) {
            AssertAttached();
            if(ShouldDisableChangeFontCommand())
                return false;
            return Designer.ActiveDocument != null && Designer.ActiveDocument.Diagram.SelectionToolsModel != null;
        }
        /// <summary>
        /// Font size changes run the diagram's commands; their can-execute methods put the
        /// selection check of ShouldDisableChangeFontCommand in front of the diagram's answer.
        /// </summary>
        protected virtual void IncreaseFontSize() {
            AssertAttached();
            ExecuteDiagramCommand(DiagramCommandsBase.IncreaseFontSizeCommand);
        }
        protected virtual bool CanIncreaseFontSize() {
            AssertAttached();
            if(ShouldDisableChangeFontCommand())
                return false;
            return CanExecuteDiagramCommand(DiagramCommandsBase.IncreaseFontSizeCommand);
        }
        protected virtual void DecreaseFontSize() {
            AssertAttached();
            ExecuteDiagramCommand(DiagramCommandsBase.DecreaseFontSizeCommand);
        }
        protected virtual bool CanDecreaseFontSize() {
            AssertAttached();
            if(ShouldDisableChangeFontCommand())
                return false;
            return CanExecuteDiagramCommand(DiagramCommandsBase.DecreaseFontSizeCommand);
        }
        /// <summary>
        /// Toggles bold on each selected item separately: the FontTraits property named by the
        /// expression is read per item and inverted, so a selection mixing bold and regular
        /// controls swaps both states instead of making all of them bold.
        /// </summary>
        protected virtual void ToggleFontBold() {
            AssertAttached();
            // The expression only names the property; ExpressionHelper turns it into the
            // PropertyDescriptor whose name ModifyFont switches on.
            Expression<Func<FontTraits, bool>> expr = x => x.IsFontBold;
            ChangeSelectionFontProperty<bool>(Designer.ActiveDocument.Diagram, value => !value, ExpressionHelper.GetProperty(expr));
        }
        protected virtual bool CanToggleFontBold() {
            AssertAttached();
            if(ShouldDisableChangeFontCommand())
                return false;
            return CanExecuteDiagramCommand(DiagramCommandsBase.ToggleFontBoldCommand);
        }
        /// <summary>
        /// Underline, italic and strikethrough follow the same per-item inversion as bold, each
        /// with its own FontTraits property.
        /// </summary>
        protected virtual void ToggleFontUnderline() {
            AssertAttached();
            Expression<Func<FontTraits, bool>> expr = x => x.IsFontUnderline;
            ChangeSelectionFontProperty<bool>(Designer.ActiveDocument.Diagram, value => !value, ExpressionHelper.GetProperty(expr));
        }
        protected virtual bool CanToggleFontUnderline() {
            AssertAttached();
            if(ShouldDisableChangeFontCommand())
                return false;
            return CanExecuteDiagramCommand(DiagramCommandsBase.ToggleFontUnderlineCommand);
        }
        protected virtual void ToggleFontItalic() {
            AssertAttached();
            Expression<Func<FontTraits, bool>> expr = x => x.IsFontItalic;
            ChangeSelectionFontProperty<bool>(Designer.ActiveDocument.Diagram, value => !value, ExpressionHelper.GetProperty(expr));
        }
        protected virtual bool CanToggleFontItalic() {
            AssertAttached();
            if(ShouldDisableChangeFontCommand())
                return false;
            return CanExecuteDiagramCommand(DiagramCommandsBase.ToggleFontItalicCommand);
        }
        protected virtual void ToggleFontStrikethrough() {
            AssertAttached();
            Expression<Func<FontTraits, bool>> expr = x => x.IsFontStrikethrough;
            ChangeSelectionFontProperty<bool>(Designer.ActiveDocument.Diagram, value => !value, ExpressionHelper.GetProperty(expr));
        }
        protected virtual bool CanToggleFontStrikethrough() {
            AssertAttached();
            if(ShouldDisableChangeFontCommand())
                return false;
            return CanExecuteDiagramCommand(DiagramCommandsBase.ToggleFontStrikethroughCommand);
        }
        protected virtual void BringToFront() {
            AssertAttached();
            ExecuteDiagramCommand(DiagramCommandsBase.BringToFrontCommand);
        }
        protected virtual bool CanBringToFront() {
            AssertAttached();
            return CanExecuteDiagramCommand(DiagramCommandsBase.BringToFrontCommand);
        }
        protected virtual void BringForward() {
            AssertAttached();
            ExecuteDiagramCommand(DiagramCommandsBase.BringForwardCommand);
        }
        protected virtual bool CanBringForward() {
            AssertAttached();
            return CanExecuteDiagramCommand(DiagramCommandsBase.BringForwardCommand);
        }
        protected virtual void SendToBack() {
            AssertAttached();
            ExecuteDiagramCommand(DiagramCommandsBase.SendToBackCommand);
        }
        protected virtual bool CanSendToBack() {
            AssertAttached();
            return CanExecuteDiagramCommand(DiagramCommandsBase.SendToBackCommand);
        }
        protected virtual void SendBackward() {
            AssertAttached();
            ExecuteDiagramCommand(DiagramCommandsBase.SendBackwardCommand);
        }
        protected virtual bool CanSendBackward() {
            AssertAttached();
            return CanExecuteDiagramCommand(DiagramCommandsBase.SendBackwardCommand);
        }
        protected virtual void SelectPrevItem() {
            AssertAttached();
            ExecuteDiagramCommand(DiagramCommandsBase.SelectPrevItemCommand);
        }
        protected virtual bool CanSelectPrevItem() {
            AssertAttached();
            return CanExecuteDiagramCommand(DiagramCommandsBase.SelectPrevItemCommand);
        }
        protected virtual void SelectNextItem() {
            AssertAttached();
            ExecuteDiagramCommand(DiagramCommandsBase.SelectNextItemCommand);
        }
        protected virtual bool CanSelectNextItem() {
            AssertAttached();
            return CanExecuteDiagramCommand(DiagramCommandsBase.SelectNextItemCommand);
        }
        /// <summary>
        /// Creates a report from ReportStorage, or the default report when ReportStorage is null,
        /// and shows it in the report wizard; a null from CreateNew ends the command. Only when the
        /// wizard closes with OK does the designer open the view model's Report as it stands after
        /// the dialog; Cancel leaves the designer unchanged.
        /// </summary>
        protected virtual void NewDocument() {
            AssertAttached();
            var newReport = Designer.ReportStorage.Return(x => x.CreateNew(), () => XtraReport.GetDefaultReport());
            if(newReport == null)
                return;
            ((INativeReportDesignerUI)Designer).DoWithWizardDialogService(dialog => {
                var viewModel = new ReportWizardViewModel(Designer.DataSourceWizardSettings, Designer.ServicesRegistry, Designer.ReportStorage) { Report = newReport };
                if(dialog.ShowDialog(MessageButton.OKCancel, "Report Wizard", viewModel) == MessageResult.OK) {
                    Designer.NewDocument(viewModel.Report);
                }
            });
        }
        /// <summary>
        /// Depends only on ReportStorage; it does not read the active document.
        /// </summary>
        protected virtual bool CanNewDocument() {
            AssertAttached();
            return Designer.ReportStorage.CanCreateNew();
        }
        protected virtual void SaveDocument() {
            AssertAttached();
            Designer.ActiveDocument.Save();
        }
        /// <summary>
        /// Save requires an active document whose CanSave flag is set; OnDocumentCanSaveChanged
        /// keeps the command's state current as that flag changes.
        /// </summary>
        protected virtual bool CanSaveDocument() {
            AssertAttached();
            return Designer.ActiveDocument != null && Designer.ActiveDocument.CanSave;
        }
        protected virtual void SaveDocumentAs() {
            AssertAttached();
            Designer.ActiveDocument.SaveAs();
        }
        /// <summary>
        /// Save As needs only an active document, not a set CanSave flag.
        /// </summary>
        protected virtual bool CanSaveDocumentAs() {
            AssertAttached();
            return Designer.ActiveDocument != null;
        }
        /// <summary>
        /// Snaps each selected control's location to its parent's grid and keeps its size; the
        /// primary control is included.
        /// </summary>
        protected virtual void AlignToGrid() {
            ExecuteLayoutCommand((primaryControl, selectedControl, selectedControls, primaryControlIndex) =>
            {
                var snappedControlLocation = selectedControl.LocationParent.SnapPointToGrid(selectedControl.LocationF);
                return new PointFloat(snappedControlLocation);
            });
        }
        /// <summary>
        /// The layout commands exclude table cells, table rows and cross-band controls.
        /// Single-selection ones need one or more selected controls, multi-selection ones two or
        /// more sharing the primary control's parent.
        /// </summary>
        protected virtual bool CanAlignToGrid() {
            return CanExecuteLayoutCommandWithSingleSelection(typeof(XRTableCell), typeof(XRTableRow), typeof(XRCrossBandControl));
        }
        /// <summary>
        /// Moves every other selected control so its left edge matches the primary control's. The
        /// primary bounds are taken into band coordinates and back into the selected control's
        /// parent's coordinates, so the value has the same origin as that control's LocationF. The
        /// primary control is skipped and does not move.
        /// </summary>
        protected virtual void AlignLeft() {
            ExecuteLayoutCommand((primaryControl, selectedControl, selectedControls, primaryControlIndex) =>
            {
                var primaryBounds = primaryControl.RectangleFToBand(primaryControl.ClientRectangleF, false);
                primaryBounds = selectedControl.Parent.RectangleFFromBand(primaryBounds);
                var newUnsnappedLocation = selectedControl.LocationF;
                newUnsnappedLocation.X = primaryBounds.Left;
                return new PointFloat(newUnsnappedLocation);
            },
            skipCurrentControlIfEqualsPrimaryControl: true);
        }
        protected virtual bool CanAlignLeft() {
            return CanExecuteLayoutCommandWithMultiSelection(typeof(XRTableCell), typeof(XRTableRow), typeof(XRCrossBandControl));
        }
        /// <summary>
        /// Centres each control on the primary control along X: the new left is the primary left
        /// plus half the width difference. With a primary left of 100 and width 80 and a selected
        /// width of 40, X becomes 100 + (80 - 40) / 2 = 120, so both centres sit at 140.
        /// </summary>
        protected virtual void AlignVerticalCenters() {
            ExecuteLayoutCommand((primaryControl, selectedControl, selectedControls, primaryControlIndex) =>
            {
                var primaryBounds = primaryControl.RectangleFToBand(primaryControl.ClientRectangleF, false);
                primaryBounds = selectedControl.Parent.RectangleFFromBand(primaryBounds);
                var offsetX = (primaryControl.WidthF - selectedControl.WidthF) / 2f;
                var newUnsnappedLocation = selectedControl.LocationF;
                newUnsnappedLocation.X = primaryBounds.Left + offsetX;
                return new PointFloat(newUnsnappedLocation);
            },
            skipCurrentControlIfEqualsPrimaryControl: true);
        }
        protected virtual bool CanAlignVerticalCenters() {
            return CanExecuteLayoutCommandWithMultiSelection(typeof(XRTableCell), typeof(XRTableRow), typeof(XRCrossBandControl));
        }
        /// <summary>
        /// Right edges line up: X is the primary right minus the control's own width, so with a
        /// primary right of 300 a control 50 wide moves to X = 250.
        /// </summary>
        protected virtual void AlignRight() {
            ExecuteLayoutCommand((primaryControl, selectedControl, selectedControls, primaryControlIndex) =>
            {
                var primaryBounds = primaryControl.RectangleFToBand(primaryControl.ClientRectangleF, false);
                primaryBounds = selectedControl.Parent.RectangleFFromBand(primaryBounds);
                var newUnsnappedLocation = selectedControl.LocationF;
                newUnsnappedLocation.X = primaryBounds.Right - selectedControl.WidthF;
                return new PointFloat(newUnsnappedLocation);
            },
            skipCurrentControlIfEqualsPrimaryControl: true);
        }
        protected virtual bool CanAlignRight() {
            return CanExecuteLayoutCommandWithMultiSelection(typeof(XRTableCell), typeof(XRTableRow), typeof(XRCrossBandControl));
        }
        /// <summary>
        /// Top edges line up at the primary control's top; only Y changes.
        /// </summary>
        protected virtual void AlignTop() {
            ExecuteLayoutCommand((primaryControl, selectedControl, selectedControls, primaryControlIndex) =>
            {
                var primaryBounds = primaryControl.RectangleFToBand(primaryControl.ClientRectangleF, false);
                primaryBounds = selectedControl.Parent.RectangleFFromBand(primaryBounds);
                var newUnsnappedLocation = selectedControl.LocationF;
                newUnsnappedLocation.Y = primaryBounds.Top;
                return new PointFloat(newUnsnappedLocation);
            },
            skipCurrentControlIfEqualsPrimaryControl: true);
        }
        protected virtual bool CanAlignTop() {
            return CanExecuteLayoutCommandWithMultiSelection(typeof(XRTableCell), typeof(XRTableRow), typeof(XRCrossBandControl));
        }
        /// <summary>
        /// Centres along Y: Y is the primary top plus half the height difference, so a primary at
        /// top 20 and height 60 with a control 20 high gives Y = 20 + 20 = 40.
        /// </summary>
        protected virtual void AlignHorizontalCenters() {
            ExecuteLayoutCommand((primaryControl, selectedControl, selectedControls, primaryControlIndex) =>
            {
                var primaryBounds = primaryControl.RectangleFToBand(primaryControl.ClientRectangleF, false);
                primaryBounds = selectedControl.Parent.RectangleFFromBand(primaryBounds);
                var offsetY = (primaryControl.HeightF - selectedControl.HeightF) / 2f;
                var newUnsnappedLocation = selectedControl.LocationF;
                newUnsnappedLocation.Y = primaryBounds.Top + offsetY;
                return new PointFloat(newUnsnappedLocation);
            },
            skipCurrentControlIfEqualsPrimaryControl: true);
        }
        protected virtual bool CanAlignHorizontalCenters() {
            return CanExecuteLayoutCommandWithMultiSelection(typeof(XRTableCell), typeof(XRTableRow), typeof(XRCrossBandControl));
        }
        /// <summary>
        /// Bottom edges line up: Y is the primary bottom minus the control's height, so a primary
        /// bottom of 120 and a control height of 30 give Y = 90.
        /// </summary>
        protected virtual void AlignBottom() {
            ExecuteLayoutCommand((primaryControl, selectedControl, selectedControls, primaryControlIndex) =>
            {
                var primaryBounds = primaryControl.RectangleFToBand(primaryControl.ClientRectangleF, false);
                primaryBounds = selectedControl.Parent.RectangleFFromBand(primaryBounds);
                var newUnsnappedLocation = selectedControl.LocationF;
                newUnsnappedLocation.Y = primaryBounds.Bottom - selectedControl.HeightF;
                return new PointFloat(newUnsnappedLocation);
            },
            skipCurrentControlIfEqualsPrimaryControl: true);
        }
        protected virtual bool CanAlignBottom() {
            return CanExecuteLayoutCommandWithMultiSelection(typeof(XRTableCell), typeof(XRTableRow), typeof(XRCrossBandControl));
        }
        /// <summary>
        /// Snaps the top-left and the bottom-right corners of each selected control to the grid.
        /// The location callback stores the snapped corner and the bottom-right at the old size in
        /// topLeftF and rightBottomF, and the size callback reads them; this works because
        /// ExecuteLayoutCommand calls the location callback before the size callback for the same
        /// control.
        /// </summary>
        protected virtual void SizeToGrid() {
            PointF topLeftF = new PointF();
            PointF rightBottomF = new PointF();
            ExecuteLayoutCommand(
                calculateLocation: (primaryControl, selectedControl, selectedControls, primaryControlIndex) => {
                    var snappedControlLocation = selectedControl.LocationParent.SnapPointToGrid(selectedControl.LocationF);
                    topLeftF = snappedControlLocation;
                    rightBottomF = new PointF(
                        snappedControlLocation.X + selectedControl.SizeF.Width,
                        snappedControlLocation.Y + selectedControl.SizeF.Height
                    );
                    return new PointFloat(snappedControlLocation);
                },
                calculateSize: (primaryControl, selectedControl, selectedControls, primaryControlIndex) => {
                    // The bottom-right corner is snapped against the grid of RightBottomParent,
                    // and ValidateRight and ValidateBottom then adjust the snapped edges with the
                    // report's grid size.
                    var snappedControlSizeRightBottomF = selectedControl.RightBottomParent.SnapPointToGrid(rightBottomF);
                    // Width is the validated right edge minus the snapped left; a snapped left of
                    // 10 and a validated right of 110 give a width of 100.
                    var newSizeWidth = selectedControl.ValidateRight(snappedControlSizeRightBottomF.X, selectedControl.RootReport.GridSizeF.Width) - topLeftF.X;
                    var newSizeHeight = selectedControl.ValidateBottom(snappedControlSizeRightBottomF.Y, selectedControl.RootReport.GridSizeF.Height);
                    var band = selectedControl.Parent as Band;
                    // If the band cannot change to the validated bottom, the bottom is limited to
                    // the band's height, and the control height is that bottom minus the snapped
                    // top. With a band 80 high, a bottom of 95 and a top of 40, the bottom becomes
                    // 80 and the height 40.
                    if(band != null && !band.CanChangeBandHeight(newSizeHeight))
                        newSizeHeight = Math.Min(newSizeHeight, band.HeightF);
                    var newControlHeight = newSizeHeight - topLeftF.Y;
                    return new SizeF(newSizeWidth, newControlHeight);
                }
            );
        }
        protected virtual bool CanSizeToGrid() {
            return CanExecuteLayoutCommandWithSingleSelection(typeof(XRTableCell), typeof(XRTableRow), typeof(XRCrossBandControl));
        }
        /// <summary>
        /// Gives each selected control the primary control's width and keeps its height and
        /// location; the primary control is included and keeps its own width.
        /// </summary>
        protected virtual void SizeToControlWidth() {
            ExecuteLayoutCommand(
                calculateSize: (primaryControl, selectedControl, selectedControls, primaryControlIndex) =>
                {
                    return new SizeF(primaryControl.WidthF, selectedControl.HeightF);
                }
            );

        }
        protected virtual bool CanSizeToControlWidth() {
            return CanExecuteLayoutCommandWithMultiSelection(typeof(XRTableCell), typeof(XRTableRow), typeof(XRCrossBandControl));
        }
        /// <summary>
        /// Gives each selected control the primary control's height and keeps its width and
        /// location.
        /// </summary>
        protected virtual void SizeToControlHeight() {
            ExecuteLayoutCommand(
                calculateSize: (primaryControl, selectedControl, selectedControls, primaryControlIndex) =>
                {
                    return new SizeF(selectedControl.WidthF, primaryControl.HeightF);
                }
            );

        }
        protected virtual bool CanSizeToControlHeight() {
            return CanExecuteLayoutCommandWithMultiSelection(typeof(XRTableCell), typeof(XRTableRow), typeof(XRCrossBandControl));
        }
        /// <summary>
        /// Copies the primary control's full size to every selected control, leaving locations
        /// unchanged.
        /// </summary>
        protected virtual void SizeToControl() {
            ExecuteLayoutCommand(
                calculateSize: (primaryControl, selectedControl, selectedControls, primaryControlIndex) => {
                    return primaryControl.SizeF;
                }
            );
        }
        protected virtual bool CanSizeToControl() {
            return CanExecuteLayoutCommandWithMultiSelection(typeof(XRTableCell), typeof(XRTableRow), typeof(XRCrossBandControl));
        }
        /// <summary>
        /// Spreads the gaps between the selected controls evenly, in VerticalControlComparer order.
        /// beforeExecute computes each gap as next top minus current bottom and averages them; the
        /// location callback keeps the first control and places each later one that average below
        /// the bottom just placed, held in lastBottonF. Tops 0, 30 and 100 with height 10 give gaps
        /// 20 and 60; with an average of 40 the controls land at 0, 50 and 100.
        /// </summary>
        protected virtual void VerticalSpaceMakeEqual() {
            float lastBottonF = 0f;
            float averageSpace = 0f;
            BeforeExecuteLayoutCommandDelegate calculateSpaces = (primaryControl, selectedControls) => {
                // The multi-selection check requires two or more controls, so the array holds at
                // least one gap. The gaps use positions from before any move, since
                // ExecuteLayoutCommand applies the moves only after all callbacks have run.
                var spaces = new float[selectedControls.Count - 1];
                for(int i = 0; i < selectedControls.Count - 1; ++i)
                    spaces[i] = selectedControls[i + 1].TopF - selectedControls[i].BottomF;
                averageSpace = spaces.CalculateAverageValue();
            };
            ExecuteLayoutCommand(
                calculateLocation: (primaryControl, selectedControl, selectedControls, primaryControlIndex) => {
                    var currentControlIndex = selectedControls.IndexOf(selectedControl);
                    var controlLocation = selectedControl.LocationF;
                    // Index 0 keeps its Y; each later control reads lastBotton from the one before
                    // it, so the callback relies on being called in list order with no control
                    // skipped.
                    if(currentControlIndex > 0)
                        controlLocation.Y = lastBottonF + averageSpace;
                    lastBottonF = controlLocation.Y + selectedControl.SizeF.Height;
                    return new PointFloat(controlLocation);
                },
                beforeExecute: calculateSpaces,
                comparer: VerticalControlComparer.Instance
            );
        }
        protected virtual bool CanVerticalSpaceMakeEqual() {
            return CanExecuteLayoutCommandWithMultiSelection(typeof(XRTableCell), typeof(XRTableRow), typeof(XRCrossBandControl));
        }
        /// <summary>
        /// Spreads controls apart around the primary control by one grid height per step of
        /// distance in the sorted list. With a grid height of 10 and the primary at index 1, index
        /// 0 moves up 10, index 2 down 10 and index 3 down 20, so every gap grows by 10 while the
        /// primary stays put.
        /// </summary>
        protected virtual void VerticalSpaceIncrease() {
            ExecuteLayoutCommand(
                calculateLocation: (primaryControl, selectedControl, selectedControls, primaryControlIndex) => {
                    var currentControlIndex = selectedControls.IndexOf(selectedControl);
                    var offset = Math.Abs(currentControlIndex - primaryControlIndex) * selectedControl.RootReport.GridSizeF.Height;
                    var controlLocation = selectedControl.LocationF;
                    controlLocation.Y += currentControlIndex < primaryControlIndex ? -offset : offset;
                    return new PointFloat(controlLocation);
                },
                skipCurrentControlIfEqualsPrimaryControl: true,
                comparer: VerticalControlComparer.Instance
            );
        }
        protected virtual bool CanVerticalSpaceIncrease() {
            return CanExecuteLayoutCommandWithMultiSelection(typeof(XRTableCell), typeof(XRTableRow), typeof(XRCrossBandControl));
        }
        /// <summary>
        /// Pulls controls toward the primary control by one grid height per step of distance, but
        /// keeps them at least one grid height from their neighbour on the primary's side. The
        /// limit reads the neighbour's top from before the move, as all callbacks see original
        /// positions.
        /// </summary>
        protected virtual void VerticalSpaceDecrease() {
            ExecuteLayoutCommand(
                calculateLocation: (primaryControl, selectedControl, selectedControls, primaryControlIndex) => {
                    var currentControlIndex = selectedControls.IndexOf(selectedControl);
                    var offset = Math.Abs(currentControlIndex - primaryControlIndex) * selectedControl.RootReport.GridSizeF.Height;
                    var controlLocation = selectedControl.LocationF;
                    // A control before the primary moves down, capped at the following control's
                    // top minus one grid height. With grid 10, the control at 0 and the next one
                    // at 15, the move to 10 is capped to 5.
                    if(currentControlIndex < primaryControlIndex) {
                        controlLocation.Y += offset;
                        var nextControl = selectedControls[currentControlIndex + 1];
                        controlLocation.Y = Math.Min(controlLocation.Y, nextControl.TopF - selectedControl.RootReport.GridSizeF.Height);
                    } else {
                        controlLocation.Y -= offset;
                        // A control after the primary moves up, but stays at least one grid height
                        // below the preceding control's top. With grid 10, a control at 100 and
                        // the preceding one at 50, Y becomes max(90, 60) = 90.
                        var nextControl = selectedControls[currentControlIndex - 1];
                        controlLocation.Y = Math.Max(controlLocation.Y, nextControl.TopF + selectedControl.RootReport.GridSizeF.Height);
                    }
                    return new PointFloat(controlLocation);
                },
                skipCurrentControlIfEqualsPrimaryControl: true,
                comparer: VerticalControlComparer.Instance
                );
        }
        protected virtual bool CanVerticalSpaceDecrease() {
            return CanExecuteLayoutCommandWithMultiSelection(typeof(XRTableCell), typeof(XRTableRow), typeof(XRCrossBandControl));
        }
        /// <summary>
        /// Stacks the controls without gaps in VerticalControlComparer order: the first keeps its
        /// Y, and each later one starts at the bottom of the control placed before it. Tops 0, 30
        /// and 100 with heights 10, 20 and 10 become 0, 10 and 30.
        /// </summary>
        protected virtual void VerticalSpaceConcatenate() {
            float lastBottomF = 0f;
            ExecuteLayoutCommand(
                calculateLocation: (primaryControl, selectedControl, selectedControls, primaryControlIndex) => {
                    var currentControlIndex = selectedControls.IndexOf(selectedControl);
                    var controlLocation = selectedControl.LocationF;
                    if(currentControlIndex > 0)
                        controlLocation.Y = lastBottomF;
                    lastBottomF = controlLocation.Y + selectedControl.SizeF.Height;
                    return new PointFloat(controlLocation);
                },
                comparer: VerticalControlComparer.Instance
                );
        }
        protected virtual bool CanVerticalSpaceConcatenate() {
            return CanExecuteLayoutCommandWithMultiSelection(typeof(XRTableCell), typeof(XRTableRow), typeof(XRCrossBandControl));
        }
        /// <summary>
        /// Horizontal counterpart of VerticalSpaceMakeEqual: gaps are next left minus current right
        /// in HorizontalControlComparer order, and each control after the first is placed the
        /// average gap to the right of the previous one, held in lastRightF.
        /// </summary>
        protected virtual void HorizontalSpaceMakeEqual() {
            float averageSpace = 0f;
            float lastRightF = 0f;
            BeforeExecuteLayoutCommandDelegate calculateSpaces = (primaryControl, selectedControls) => {
                var spaces = new float[selectedControls.Count - 1];
                for(int i = 0; i < selectedControls.Count - 1; ++i)
                    spaces[i] = selectedControls[i + 1].LeftF - selectedControls[i].RightF;
                averageSpace = spaces.CalculateAverageValue();
            };
            ExecuteLayoutCommand(
                calculateLocation: (primaryControl, selectedControl, selectedControls, primaryControlIndex) => {
                    var currentControlIndex = selectedControls.IndexOf(selectedControl);
                    var controlLocation = selectedControl.LocationF;
                    if(currentControlIndex > 0)
                        controlLocation.X = lastRightF + averageSpace;
                    lastRightF = controlLocation.X + selectedControl.WidthF;
                    return new PointFloat(controlLocation);
                },
                beforeExecute: calculateSpaces,
                comparer: HorizontalControlComparer.Instance
            );
        }
        protected virtual bool CanHorizontalSpaceMakeEqual() {
            return CanExecuteLayoutCommandWithMultiSelection(typeof(XRTableCell), typeof(XRTableRow), typeof(XRCrossBandControl));
        }
        /// <summary>
        /// Horizontal counterpart of VerticalSpaceIncrease, stepping by the report's grid width
        /// instead of its height.
        /// </summary>
        protected virtual void HorizontalSpaceIncrease() {
            ExecuteLayoutCommand(
                calculateLocation: (primaryControl, selectedControl, selectedControls, primaryControlIndex) => {
                    var currentControlIndex = selectedControls.IndexOf(selectedControl);
                    var offset = Math.Abs(currentControlIndex - primaryControlIndex) * selectedControl.RootReport.GridSizeF.Width;
                    var controlLocation = selectedControl.LocationF;
                    controlLocation.X += currentControlIndex < primaryControlIndex ? -offset : offset;
                    return new PointFloat(controlLocation);
                },
                skipCurrentControlIfEqualsPrimaryControl: true,
                comparer: HorizontalControlComparer.Instance
                );
        }
        protected virtual bool CanHorizontalSpaceIncrease() {
            return CanExecuteLayoutCommandWithMultiSelection(typeof(XRTableCell), typeof(XRTableRow), typeof(XRCrossBandControl));
        }
        /// <summary>
        /// Horizontal counterpart of VerticalSpaceDecrease: controls move toward the primary by one
        /// grid width per step and stay at least one grid width from their neighbour's left edge on
        /// the primary's side.
        /// </summary>
        protected virtual void HorizontalSpaceDecrease() {
            ExecuteLayoutCommand(
                calculateLocation: (primaryControl, selectedControl, selectedControls, primaryControlIndex) => {
                    var currentControlIndex = selectedControls.IndexOf(selectedControl);
                    var offset = Math.Abs(currentControlIndex - primaryControlIndex) * selectedControl.RootReport.GridSizeF.Width;
                    var controlLocation = selectedControl.LocationF;
                    if(currentControlIndex < primaryControlIndex) {
                        controlLocation.X += offset;
                        var nextControl = selectedControls[currentControlIndex + 1];
                        controlLocation.X = Math.Min(controlLocation.X, nextControl.LeftF - selectedControl.RootReport.GridSizeF.Width);
                    } else {
                        controlLocation.X -= offset;
                        var nextControl = selectedControls[currentControlIndex - 1];
                        controlLocation.X = Math.Max(controlLocation.X, nextControl.LeftF + selectedControl.RootReport.GridSizeF.Width);
                    }
                    return new PointFloat(controlLocation);
                },
                skipCurrentControlIfEqualsPrimaryControl: true,
                comparer: HorizontalControlComparer.Instance
                );
        }
        protected virtual bool CanHorizontalSpaceDecrease() {
            return CanExecuteLayoutCommandWithMultiSelection(typeof(XRTableCell), typeof(XRTableRow), typeof(XRCrossBandControl));
        }
        /// <summary>
        /// Places controls edge to edge in HorizontalControlComparer order, the first keeping its
        /// X. Two controls at X 10 and 80 with widths 40 and 60 end at 10 and 50.
        /// </summary>
        protected virtual void HorizontalSpaceConcatenate() {
            float lastRightF = 0f;
            BeforeExecuteLayoutCommandDelegate calculateSpaces = (primaryControl, selectedControls) => { };
            ExecuteLayoutCommand(
                calculateLocation: (primaryControl, selectedControl, selectedControls, primaryControlIndex) => {
                    var currentControlIndex = selectedControls.IndexOf(selectedControl);
                    var controlLocation = selectedControl.LocationF;
                    if(currentControlIndex > 0)
                        controlLocation.X = lastRightF;
                    lastRightF = controlLocation.X + selectedControl.SizeF.Width;
                    return new PointFloat(controlLocation);
                },
                beforeExecute: calculateSpaces,
                comparer: HorizontalControlComparer.Instance
            );
        }
        protected virtual bool CanHorizontalSpaceConcatenate() {
            return CanExecuteLayoutCommandWithMultiSelection(typeof(XRTableCell), typeof(XRTableRow), typeof(XRCrossBandControl));
        }
        /// <summary>
        /// Moves the selected controls along X by one shared offset from
        /// XRControlLayoutHelper.GetCenterOffset and snaps the result to the grid when the report's
        /// snapping mode includes SnapToGrid. Y stays at each control's current top, so only the X
        /// part of the offset is used.
        /// </summary>
        protected virtual void CenterHorizontally() {
            var offset = new PointF();
            var snapToGrid = false;
            ExecuteLayoutCommand(
                calculateLocation: (primaryControl, selectedControl, selectedControls, primaryControlIndex) => {
                    var unsnappedLocation = selectedControl.LocationF;
                    unsnappedLocation.X += offset.X;
                    if(snapToGrid)
                        unsnappedLocation = selectedControl.LocationParent.SnapPointToGrid(unsnappedLocation);
                    var y = selectedControl.TopF;
                    var x = unsnappedLocation.X;

                    return new PointFloat(x, y);
                },
                beforeExecute: (primaryControl, selectedControls) => {
                    // Computed once before the loop, so every control gets the same shift and
                    // keeps its place relative to the others; snapping follows the primary
                    // control's root report.
                    offset = XRControlLayoutHelper.GetCenterOffset(primaryControl, selectedControls);
                    snapToGrid = primaryControl.RootReport.SnappingMode.HasFlag(SnappingMode.SnapToGrid);
                }
            );
        }
        protected virtual bool CanCenterHorizontally() {
            return CanExecuteLayoutCommandWithSingleSelection(typeof(XRTableCell), typeof(XRTableRow), typeof(XRCrossBandControl));
        }
        /// <summary>
        /// Vertical counterpart of CenterHorizontally with one more rule: when the control's band
        /// cannot change to hold the shifted control, Y is limited so the control ends at the
        /// band's bottom. With a band 100 high, a control 30 high and a shifted Y of 80, the bottom
        /// would be 110, so Y becomes min(80, 70) = 70.
        /// </summary>
        protected virtual void CenterVertically() {
            var offset = new PointF();
            var snapToGrid = false;
            ExecuteLayoutCommand(
                calculateLocation: (primaryControl, selectedControl, selectedControls, primaryControlIndex) =>
                {
                    var unsnappedLocation = selectedControl.LocationF;
                    unsnappedLocation.Y += offset.Y;
                    if(snapToGrid)
                        unsnappedLocation = selectedControl.LocationParent.SnapPointToGrid(unsnappedLocation);
                    var y = unsnappedLocation.Y;
                    // Only controls whose parent is a band are limited; others keep the shifted Y.
                    var parentBand = selectedControl.Parent as Band;
                    if(parentBand != null && !parentBand.CanChangeBandHeight(unsnappedLocation.Y + selectedControl.HeightF))
                        y = Math.Min(unsnappedLocation.Y, parentBand.HeightF - selectedControl.HeightF);
                    var x = selectedControl.LeftF;
                    return new PointFloat(x, y);
                },
                beforeExecute: (primaryControl, selectedControls) => {
                    offset = XRControlLayoutHelper.GetCenterOffset(primaryControl, selectedControls);
                    snapToGrid = primaryControl.RootReport.SnappingMode.HasFlag(SnappingMode.SnapToGrid);
                }
            );
        }
        protected virtual bool CanCenterVertically() {
            return CanExecuteLayoutCommandWithSingleSelection(typeof(XRTableCell), typeof(XRTableRow), typeof(XRCrossBandControl));
        }
        /// <summary>
        /// The designer's hot keys: each runs its command in the command's scope (ICommandScopeAnalyzer).
        /// </summary>
        internal void RegisterHotKeys(ReportDesignerKeyboardController keyboard) {
            keyboard.RegisterHotKey(Key.N, ModifierKeys.Control, () => NewDocumentCommand, null);
            keyboard.RegisterHotKey(Key.O, ModifierKeys.Control, () => OpenDocumentCommand, null);
            keyboard.RegisterHotKey(Key.S, ModifierKeys.Control, () => SaveDocumentCommand, null);
            keyboard.RegisterHotKey(Key.S, ModifierKeys.Control | ModifierKeys.Shift, () => SaveDocumentAsCommand, null);
            keyboard.RegisterHotKey(Key.F4, ModifierKeys.Control, () => CloseDocumentCommand, null);
            keyboard.RegisterHotKey(Key.Z, ModifierKeys.Control, () => UndoCommand, null);
            keyboard.RegisterHotKey(Key.Y, ModifierKeys.Control, () => RedoCommand, null);
            keyboard.RegisterHotKey(Key.Delete, ModifierKeys.None, () => DeleteCommand, null);
            keyboard.RegisterHotKey(Key.X, ModifierKeys.Control, () => CutCommand, null);
            keyboard.RegisterHotKey(Key.C, ModifierKeys.Control, () => CopyCommand, null);
            keyboard.RegisterHotKey(Key.V, ModifierKeys.Control, () => PasteCommand, null);
            keyboard.RegisterHotKey(Key.A, ModifierKeys.Control, () => SelectAllCommand, null);
            keyboard.RegisterHotKey(Key.Escape, ModifierKeys.None, () => CancelCommand, null);
            keyboard.RegisterHotKey(Key.F2, ModifierKeys.None, () => EditCommand, null);
            keyboard.RegisterHotKey(Key.B, ModifierKeys.Control, () => ToggleFontBoldCommand, null);
            keyboard.RegisterHotKey(Key.I, ModifierKeys.Control, () => ToggleFontItalicCommand, null);
            keyboard.RegisterHotKey(Key.U, ModifierKeys.Control, () => ToggleFontUnderlineCommand, null);
            // Tab and Shift+Tab step through items in opposite directions and pass no parameter.
            keyboard.RegisterHotKey(Key.Tab, ModifierKeys.None, () => SelectNextItemCommand, null);
            keyboard.RegisterHotKey(Key.Tab, ModifierKeys.Shift, () => SelectPrevItemCommand, null);
            // Each arrow is registered twice with its Direction as parameter: the plain key runs
            // MoveSelectionCommand, Ctrl plus the key runs MoveSelectionNoSnapCommand.
            var arrows = new Dictionary<Key, Direction> { { Key.Up, Direction.Up }, { Key.Down, Direction.Down }, { Key.Left, Direction.Left }, { Key.Right, Direction.Right } };
            foreach(var arrow in arrows) {
                keyboard.RegisterHotKey(arrow.Key, ModifierKeys.None, () => MoveSelectionCommand, arrow.Value);
                keyboard.RegisterHotKey(arrow.Key, ModifierKeys.Control, () => MoveSelectionNoSnapCommand, arrow.Value);
            }
        }
        /// <summary>
        /// File, close, exit, undo and redo commands belong to the designer scope. The other
        /// commands of this class are diagram-scoped, while a command not among this class's
        /// values, including one that is not an IDelegateCommand and so becomes null, also counts
        /// as designer-scoped.
        /// </summary>
        bool IsDesignerScopeCommand(ICommand command) {
            if(command == OpenDocumentCommand || command == NewDocumentCommand || command == SaveDocumentCommand || command == SaveDocumentAsCommand || command == CloseDocumentCommand || command == ExitCommand || command == UndoCommand || command == RedoCommand)
                return true;
            var delegateCommand = command as IDelegateCommand;
            return !commands.ContainsValue(delegateCommand);
        }
        /// <summary>
        /// Answers the keyboard's scope question: Designer for the commands IsDesignerScopeCommand
        /// picks, Diagram for the rest.
        /// </summary>
        CommandScope ICommandScopeAnalyzer.GetCommandScope(ICommand command) {
            return IsDesignerScopeCommand(command) ? CommandScope.Designer : CommandScope.Diagram;
        }
        /// <summary>
        /// Callback shapes for ExecuteLayoutCommand: beforeExecute sees the primary control and the
        /// sorted read-only selection once; the location and size callbacks run per control and
        /// also receive the primary control's index in that sorted list.
        /// </summary>
        delegate void BeforeExecuteLayoutCommandDelegate(XRControl primaryControl, ReadOnlyCollection<XRControl> selectedControls);
        delegate PointFloat CalculateLocationDelegate(XRControl primaryControl, XRControl selectedControl, ReadOnlyCollection<XRControl> selectedControls, int primaryControlIndex);
        delegate SizeF CalculateSizeDelegate(XRControl primaryControl, XRControl selectedControl, ReadOnlyCollection<XRControl> selectedControls, int primaryControlIndex);
        /// <summary>
        /// Shared engine of the layout commands. It collects the selected controls, sorts them when
        /// a comparer is given, runs beforeExecute once, then asks the callbacks for each control's
        /// new location and size, defaulting to the current ones. Every result is computed before
        /// anything moves, so callbacks read original positions, and all changes are applied
        /// together in one ExecuteDoMoveItems call.
        /// </summary>
        void ExecuteLayoutCommand(
            CalculateLocationDelegate calculateLocation = null,
            CalculateSizeDelegate calculateSize = null,
            BeforeExecuteLayoutCommandDelegate beforeExecute = null,
            bool skipCurrentControlIfEqualsPrimaryControl = false,
            IComparer<XRControl> comparer = null) {
            AssertAttached();
            var diagram = Designer.ActiveDocument.Diagram;

            var primaryControl = diagram.PrimarySelection.GetXRObject<XRControl>();
            // Each selected item is cast to XRControlDiagramItem, so the selection must hold only
            // such items when a layout command runs.
            var selectedControls = diagram.SelectedItems.Cast<XRControlDiagramItem>().Select(x => x.XRObject).ToList();
            // With no comparer the list keeps the diagram's selection order.
            comparer.Do(x => selectedControls.Sort(x));
            // The index is taken after sorting, so it matches the order the callbacks see.
            var primaryControlIndex = selectedControls.IndexOf(primaryControl);
            var readOnlySelectedControls = selectedControls.AsReadOnly();

            beforeExecute.Do(x => x(primaryControl, readOnlySelectedControls));
            var locations = new List<Tuple<PointFloat, SizeF>>();
            var items = new List<XRDiagramItem>();
            foreach(var selectedControl in selectedControls) {
                // Commands that align to the primary control skip it so it stays the fixed
                // reference; a skipped control gets no move info.
                if(skipCurrentControlIfEqualsPrimaryControl && selectedControl == primaryControl)
                    continue;
                // The model item and its computed bounds are added to two parallel lists in the
                // same iteration, which the Zip below relies on to pair them.
                var modelItem = diagram.RootItem.Factory.GetModel(selectedControl);
                items.Add(modelItem);
                var newLocation = calculateLocation == null ? selectedControl.LocationFloat : calculateLocation(primaryControl, selectedControl, readOnlySelectedControls, primaryControlIndex);
                var newSize = calculateSize == null ? selectedControl.SizeF : calculateSize(primaryControl, selectedControl, readOnlySelectedControls, primaryControlIndex);
                locations.Add(new Tuple<PointFloat, SizeF>(newLocation, newSize));
            }
            // Converts each computed location and size to diagram units using that item's DPI.
            var allItems = items.Cast<DiagramItem>()
                .Zip(locations, (item, value) => new { item, location = BoundsConverter.ToPoint(value.Item1, (double)XRDiagramItemBase.GetDpi(item)), size = BoundsConverter.ToSize(value.Item2, XRDiagramItemBase.GetDpi(item)) }).ToList();
            var parentsOnly = allItems.GetParentsOnly(x => x.item);
            // The new location minus the item's current Position gives a shift, which is then
            // applied to the item's rotated diagram bounds. For a position of (10, 20) and a new
            // location of (15, 20) the shift is (5, 0), so bounds at (110, 220) move to (115,
            // 220).
            var itemMoveInfo = parentsOnly
                .Select(x => new { x.item, newLocation = x.location.OffsetPoint(x.item.Position.InvertPoint()), x.size, bounds = x.item.RotatedDiagramBounds() })
                .Select(x => {
                    var meta = x.bounds.Rect;
                    var newBounds = new Rect(meta.Location.OffsetPoint(x.newLocation), x.size);
                    newBounds = newBounds.RemoveBias(newBounds.Round());
                    // The resize keeps the item under its current parent and keeps the angle of
                    // its rotated bounds.
                    return ItemMoveInfo.Resize(x.item, x.item.ParentItem(), new Rect_Angle(newBounds, x.bounds.Angle));
                })
                .ToArray();
            // All resizes go to one SelectionActions call, so the layout change is applied
            // together rather than control by control.
            SelectionActions.ExecuteDoMoveItems(diagram, null, false, itemMoveInfo, true);
        }
        /// <summary>
        /// Single-selection commands need one or more selected XRControls, none of an excluded
        /// type; no shared parent is required.
        /// </summary>
        bool CanExecuteLayoutCommandWithSingleSelection(params Type[] excludeTypes) {
            Predicate<XRControl> predicate = x => !IsAssignableFrom(excludeTypes, x);
            return CanExecuteLayoutCommandCore(predicate, 1);
        }
        /// <summary>
        /// Multi-selection commands need two or more selected controls, none of an excluded type
        /// and each with the same Parent as the primary control, so a control placed in a different
        /// band disables the command.
        /// </summary>
        bool CanExecuteLayoutCommandWithMultiSelection(params Type[] excludeTypes) {
            Predicate<XRControl> predicate = x => !IsAssignableFrom(excludeTypes, x) && Designer.ActiveDocument.Diagram.PrimarySelection.GetXRObject<XRControl>().Parent == x.Parent;
            return CanExecuteLayoutCommandCore(predicate, 2);
        }
        /// <summary>
        /// False without an active document; otherwise the selection count must reach the minimum
        /// and every item must pass OnlyXRControlsInSelection with the given predicate. The count
        /// check also rules out an empty selection, for which All alone would return true.
        /// </summary>
        bool CanExecuteLayoutCommandCore(Predicate<XRControl> predicate, int canExecuteSelectedControlsCount) {
            AssertAttached();
            if(Designer.ActiveDocument == null)
                return false;
            var selection = Designer.ActiveDocument.Diagram.SelectedItems;
            return selection.Count >= canExecuteSelectedControlsCount && OnlyXRControlsInSelection(selection, predicate);
        }
        /// <summary>
        /// A null object is not assignable; otherwise the object's runtime type is checked against
        /// the excluded types by NativeMethods.IsAssignableTypes.
        /// </summary>
        static bool IsAssignableFrom(Type[] baseTypes, object obj) {
            return obj.Return(x => NativeMethods.IsAssignableTypes(baseTypes, x.GetType()), () => false);
        }
        /// <summary>
        /// True only when every item is an IXRDiagramItem whose object is an XRControl but not a
        /// Band and passes additionalCondition; a missing condition accepts every such control. A
        /// null selection is rejected through Guard.
        /// </summary>
        static bool OnlyXRControlsInSelection(IEnumerable<IDiagramItem> selection, Predicate<XRControl> additionalCondition = null) {
            Guard.ArgumentNotNull(selection, "selection");
            var isXRControlType = new Predicate<object>(x => x is XRControl && !(x is Band) && (additionalCondition ?? (_ => true)).Invoke((XRControl)x));
            return selection.All
                (x => x is IXRDiagramItem && isXRControlType(((IXRDiagramItem)x).XRObject));
        }
        /// <summary>
        /// Reads the trait through a proxy descriptor that resolves each item's FontTraits from its
        /// controller, so the FontTraits property can be read from the diagram item. Items without
        /// font traits are skipped, a null from getNewValue skips that item, and when nothing
        /// remains no transaction is started.
        /// </summary>
        static void ChangeSelectionFontProperty<T>(IDiagramControl diagram, Func<T, T?> getNewValue, PropertyDescriptor finalProperty) where T : struct {
            var property = ProxyPropertyDescriptor.Create<IDiagramItem>(finalProperty, item => item.Controller.GetFontTraits());
            var pairs = diagram.SelectedItems
                .Where(x => x.Controller.GetFontTraits() != null)
                .Select(x => new { Item = x, NewValue = getNewValue((T)property.GetValue(x)) })
                .Where(x => x.NewValue != null)
                .Select(x => Tuple.Create(x.Item, x.NewValue.Value))
                .ToArray();
            if(pairs.Any())
                ApplyValues<T>(diagram, property, pairs);
        }
        /// <summary>
        /// Applies the pairs in one transaction with live layout off and the selection restored.
        /// For each item except pivot-grid fields, the effective font is copied into a
        /// FontSurrogate, the named trait is set, and a SetFontState carrying the new font is
        /// executed.
        /// </summary>
        static void ApplyValues<T>(IDiagramControl diagram, PropertyDescriptor property, Tuple<IDiagramItem, T>[] pairs) where T : struct {
            SelectionActions.ExecuteWithDisabledLiveLayoutAndSelectionRestore(diagram, transaction => {
                foreach(var pair in pairs) {
                    var item = (IXRDiagramItem)pair.Item1;
                    if(item is XRPivotGridFieldDiagramItem)
                        continue;
                    // Starting from the effective font keeps the control's other font settings
                    // when one trait changes.
                    var font = ((XRControl)item.XRObject).GetEffectiveFont();
                    var fontSurrogate = FontSurrogate.FromFont(font);
                    ModifyFont(fontSurrogate, property.Name, pair.Item2);
                    var newFont = FontSurrogate.ToFont(fontSurrogate);
                    var value = new SetFontState(pair.Item2, false, pair.Item1.GetFinder(), property, newFont, true);
                    transaction.Execute(value, FontCustomActionsHelper.GetFontState, FontCustomActionsHelper.GetFontState);
                }
            });
        }
        /// <summary>
        /// Maps FontTraits property names to FontSurrogate flags. Any other name throws
        /// ArgumentException, so a new toggle command needs a case here matching its FontTraits
        /// property name.
        /// </summary>
        static void ModifyFont(FontSurrogate font, string propertyName, object value) {
            switch(propertyName) {
                case "IsFontBold":
                    font.Bold = (bool)value;
                    break;
                case "IsFontItalic":
                    font.Italic = (bool)value;
                    break;
                case "IsFontUnderline":
                    font.Underline = (bool)value;
                    break;
                case "IsFontStrikethrough":
                    font.Strikeout = (bool)value;
                    break;
                default:
                    throw new ArgumentException("propertyName");
            }
        }
        /// <summary>
        /// Applies one text alignment change to every selected item except pivot-grid fields in a
        /// single transaction. Each item's effective alignment goes through getXRTextAlignmentFunc,
        /// so the part the command does not set is kept per item, and a SetTextAlignmentState with
        /// the result is executed.
        /// </summary>
        static void SetTextAlignmentForSelectedItems(object textAlignment, XRDiagramControl diagram, PropertyDescriptor property, Func<XtraTextAlignment, XtraTextAlignment> getXRTextAlignmentFunc) {
            SelectionActions.ExecuteWithDisabledLiveLayoutAndSelectionRestore(diagram, transaction => {
                // The foreach casts each selected item to IXRDiagramItem, and the body casts its
                // object to XRControl and the item to DiagramItem, so the selection must hold only
                // such items.
                foreach(IXRDiagramItem item in diagram.SelectedItems) {
                    if(item is XRPivotGridFieldDiagramItem)
                        continue;
                    var textAlignmentValue = ((XRControl)item.XRObject).GetEffectiveTextAlignment();
                    var xrTextAlignment = getXRTextAlignmentFunc(textAlignmentValue);
                    var value = new SetTextAlignmentState(textAlignment, false, ((DiagramItem)item).GetFinder(), property, xrTextAlignment, true);
                    transaction.Execute(value, TextAlignmentCustomActionsHelper.GetTextAlignmentState, TextAlignmentCustomActionsHelper.GetTextAlignmentState);
                }
            });
        }

        /// <summary>
        /// True without an active document, or when any selected item's object is not an XRControl.
        /// An empty selection passes All, so it does not disable the font and alignment commands
        /// here; each item is cast to IXRDiagramItem.
        /// </summary>
        private bool ShouldDisableChangeFontCommand() {
            if(Designer.ActiveDocument != null) {
                return !Designer.ActiveDocument.Diagram.SelectedItems.All(x => ((IXRDiagramItem)x).XRObject is XRControl);
            }
            return true;
        }
    }
}
