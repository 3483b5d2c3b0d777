/*
 * Sets a filter on the attached HierarchyCollectionViewSource that hides every
 * BandControlsContainerDiagramItem, then detaches itself right away, so it acts only once.
 */
using System;
using DevExpress.Mvvm.UI.Interactivity;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;

namespace DevExpress.Xpf.Reports.UserDesigner.Native {
    public class SetSubBandsFilterBehavior : Behavior<HierarchyCollectionViewSource> {
        protected override void OnAttached() {
            base.OnAttached();
            AssociatedObject.FilterPredicate = new Predicate<object>(item => !(item is BandControlsContainerDiagramItem));
            // OnDetaching is not overridden, so the predicate stays set after the behavior
            // detaches.
            Detach();
        }
    }
}
