/*
 * Edits the annotations of one diagram item as a list of annotation diagram items. Only items
 * whose underlying annotation belongs to AnnotatedComponent are listed. Adding opens a dialog
 * where the user picks a text or image annotation; the chosen kind creates an annotation with a
 * generated name, the chart diagram item's factory wraps it, and the base class then adds it.
 * Reordering swaps two neighbours by removing both and inserting clones at each other's positions,
 * then reselects the moved item.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Windows;
using System.Windows.Controls;
using DevExpress.Diagram.Core;
using DevExpress.Diagram.Core.Native;
using DevExpress.Mvvm;
using DevExpress.Mvvm.UI.Native;
using DevExpress.Utils;
using DevExpress.Xpf.Diagram;
using DevExpress.Xpf.Reports.UserDesigner;
using DevExpress.Xpf.Reports.UserDesigner.Editors.Native;
using DevExpress.Xpf.Reports.UserDesigner.Native;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram.Native;
using DevExpress.XtraCharts;
using DevExpress.XtraCharts.Native;

namespace DevExpress.Xpf.Reports.UserDesigner.Editors {
    public class AnnotationCollectionUITypeEditor : DiagramItemCollectionUITypeEditor<AnnotationDiagramItem> {
        public static readonly DependencyProperty AnnotatedComponentProperty;
        public static readonly DependencyProperty ChooseAnnotationTypeDialogServiceTemplateProperty;
        /// <summary>
        /// Set by RegisterServiceTemplateProperty; calling it with an editor and an action runs the
        /// action against the dialog service tied to ChooseAnnotationTypeDialogServiceTemplate.
        /// </summary>
        static readonly Action<AnnotationCollectionUITypeEditor, Action<IDialogService>> chooseAnnotationTypeDialogService;
        static AnnotationCollectionUITypeEditor() {
            var registrator = DependencyPropertyRegistrator<AnnotationCollectionUITypeEditor>.New();
            registrator.Register(d => d.AnnotatedComponent, out AnnotatedComponentProperty);
            registrator.RegisterServiceTemplateProperty<IDialogService>(d => d.ChooseAnnotationTypeDialogServiceTemplate, out ChooseAnnotationTypeDialogServiceTemplateProperty, out chooseAnnotationTypeDialogService);
            registrator.OverrideDefaultStyleKey();
        }
        public XRObjectDiagramItem AnnotatedComponent {
            get { return (XRObjectDiagramItem)GetValue(AnnotatedComponentProperty); }
            set { SetValue(AnnotatedComponentProperty, value); }
        }

        protected void DoWithChooseAnnotationTypeDialogService(Action<IDialogService> action) {
            chooseAnnotationTypeDialogService(this, action);
        }

        public DataTemplate ChooseAnnotationTypeDialogServiceTemplate {
            get { return (DataTemplate)GetValue(ChooseAnnotationTypeDialogServiceTemplateProperty); }
            set { SetValue(ChooseAnnotationTypeDialogServiceTemplateProperty, value); }
        }
        
        public override Predicate<IMultiModel> IsEditorItem {
            get {
                return item => {
                    var annotation = item.GetUnderlyingItem().XRObject as Annotation;
                    // With no AnnotatedComponent set, or for items that are not annotations, the
                    // predicate is false and the item is not listed.
                    return annotation != null && AnnotatedComponent != null && ((IAnnotatedComponent)AnnotatedComponent).Annotations.Contains(annotation);
                };
            }
        }
        readonly IAddRemoveActions addRemoveActions = new AnnotationCollectionUITypeEditorHelper.AnnotationAddRemoveActions();
        
        public override IAddRemoveActions AddRemoveActions {
            get {
                return addRemoveActions;
            }
        }

        /// <summary>
        /// The passed item is not used. BeginInvoke queues the dialog on the dispatcher, and base
        /// AddItem receives a new item only after the user presses OK with a kind chosen.
        /// </summary>
        protected override void AddItem(object item) {
            Dispatcher.BeginInvoke(new Action(()=> {
                DoWithChooseAnnotationTypeDialogService(dialog => {
                    var viewModel = ChooseAnnotationKindViewModel.Create(GetAnnotationKinds());
                    if(dialog.ShowDialog(MessageButton.OKCancel, "Choose Annotation Type", viewModel) == MessageResult.OK) {
                        var kind = viewModel.CurrentKind;
                        if(kind == null)
                            return;
                        var annotationDiagramItem = CreateAnnotationDiagramItem(kind);
                        base.AddItem(annotationDiagramItem);
                    }
                });
            }));
        }

        protected override void MoveItems(bool moveDown) {
            controller.DoWithEditorItems(firstIndex =>{
                // The cast requires the editable collection to be the standalone model over
                // diagram items; any other model throws InvalidCastException.
                var loccollection = (EditCollectionHelper.StandaloneCollectionModel<IDiagramItem, IList<DiagramItem>, DiagramItem>)this.EditableCollectionModel;
                var c = controller.GeNextEditorItemIndex(firstIndex, moveDown);
                var secondIndex = c;
                // Example moving up from 3 with c at 2: firstIndex is 3 and secondIndex is 2.
                // Moving down from 2 with c at 3, the swap gives the same pair. Removing at the
                // larger index first keeps the smaller one valid, and the clone of item 3 is
                // inserted at 2 and the clone of item 2 at 3.
                if(moveDown)
                    Swap(ref firstIndex, ref secondIndex);

                var firstItem = GetCloneEditorItem(loccollection.ElementAt(firstIndex));
                var secondItem = GetCloneEditorItem(loccollection.ElementAt(secondIndex));
                loccollection.RemoveAt(firstIndex);
                loccollection.RemoveAt(secondIndex);
                loccollection.Insert(secondIndex, firstItem);
                loccollection.Insert(firstIndex, secondItem);
                // In both directions the element at c is the clone of the item that was selected,
                // so the selection follows it.
                SetSelected(loccollection.ElementAt(c));        
        }, x => ItemIsSelected(x), moveDown);
        }

        AnnotationDiagramItem GetCloneEditorItem(IMultiModel multiModel) {
            Guard.ArgumentNotNull(multiModel, "multiModel");
            // Throws if the underlying item is not ICloneable, and the clone must be an
            // AnnotationDiagramItem.
            var cloneable = (ICloneable)multiModel.GetUnderlyingItem();
            return (AnnotationDiagramItem)cloneable.Clone();
        }
        
        AnnotationDiagramItem CreateAnnotationDiagramItem(AnnotationKind kind) {
            // Requires AnnotatedComponent, which is used here without a null check.
            var chart = AnnotatedComponent.GetChartDiagramItem();
            var annotation = kind.CreateAnnotation();
            var collection = ((IAnnotatedComponent)AnnotatedComponent).Annotations;
            var namedElement = (INamedElement)annotation;
            // The name comes from the target collection's GenerateName, using the annotation
            // type's own prefix.
            annotation.Name = collection.GenerateName(namedElement.NamePrefix);
            return (AnnotationDiagramItem)chart.ItemFactory(annotation);
        }

        public override object CreateItem() {
            // Items are created only through the AddItem override and its dialog; this entry point
            // always throws.
            throw new NotSupportedException();
        }
        
        AnnotationKind[] GetAnnotationKinds() {
            var result = new AnnotationKind[] {
                new TextAnnotationKind(),
                new ImageAnnotationKind()
            };
            return result;
        }

        static void Swap<T>(ref T item1, ref T item2) {
            var saved = item1;
            item1 = item2;
            item2 = saved;
        }
    }
}
