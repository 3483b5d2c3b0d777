/*
 * Base for a templated gallery control that lists chart elements in captioned groups and hands the
 * clicked element to a bound command. A subclass supplies the groups once, from the constructor,
 * through CreateGroups, and they are exposed through a read-only dependency property. When the
 * template is applied, the control attaches a window service to itself as a behavior and wires the
 * template's PART_Gallery item click to SelectItem. SelectItem passes the item's value, after
 * ConvertSelectedItem, to SelectItemCommand and can then close the hosting window.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using DevExpress.Mvvm;
using DevExpress.Mvvm.Native;
using DevExpress.Mvvm.UI;
using DevExpress.Mvvm.UI.Interactivity;
using DevExpress.Mvvm.UI.Native;
using DevExpress.Utils;
using DevExpress.Xpf.Bars;

namespace DevExpress.Xpf.Reports.UserDesigner.ChartDesigner.Native {
    public abstract class ChartDesignerGalleryControlBase: Control {
        readonly ICurrentWindowService currentWindowService;

        /// <summary>
        /// Registers the dependency properties with these defaults: no command, the window stays
        /// open, and the caption setting is DefaultBoolean.Default. Groups gets a read-only key, so
        /// only this class can assign it.
        /// </summary>
        static ChartDesignerGalleryControlBase() {
            DependencyPropertyRegistrator<ChartDesignerGalleryControlBase>.New()
                .Register(d => d.SelectItemCommand, out SelectItemCommandProperty, null)
                .Register(d => d.CloseWindowAfterSelectItem, out CloseWindowAfterSelectItemProperty, false)
                .Register(d => d.IsGroupCaptionVisible, out IsGroupCaptionVisibleProperty, DefaultBoolean.Default)
                .RegisterReadOnly(d => d.Groups, out GroupsPropertyKey, out GroupsProperty, null)
                .OverrideDefaultStyleKey();
        }

        public ChartDesignerGalleryControlBase() {
            this.currentWindowService = new CurrentWindowService();
            // CreateGroups is virtual and called from the base constructor, so the override runs
            // before the derived constructor body and must not depend on state set there.
            Groups = CreateGroups();
        }

        public static readonly DependencyProperty SelectItemCommandProperty;
        public ICommand SelectItemCommand {
            get { return (ICommand)GetValue(SelectItemCommandProperty); }
            set { SetValue(SelectItemCommandProperty, value); }
        }
        public static readonly DependencyProperty CloseWindowAfterSelectItemProperty;
        public bool CloseWindowAfterSelectItem {
            get { return (bool)GetValue(CloseWindowAfterSelectItemProperty); }
            set { SetValue(CloseWindowAfterSelectItemProperty, value); }
        }
        public static readonly DependencyProperty IsGroupCaptionVisibleProperty;
        public DefaultBoolean IsGroupCaptionVisible {
            get { return (DefaultBoolean)GetValue(IsGroupCaptionVisibleProperty); }
            set { SetValue(IsGroupCaptionVisibleProperty, value); }
        }

        static readonly DependencyPropertyKey GroupsPropertyKey;
        public static readonly DependencyProperty GroupsProperty;
 
        public IEnumerable<ChartElementGroup> Groups {
            get { return (IEnumerable<ChartElementGroup>)GetValue(GroupsProperty); } 
            private set { SetValue(GroupsPropertyKey, value); } 
        }
 
        protected abstract IEnumerable<ChartElementGroup> CreateGroups();
        /// <summary>
        /// Lets a subclass map the clicked item's Value to the command argument; by default the
        /// value is passed through unchanged.
        /// </summary>
        protected virtual object ConvertSelectedItem(object item) {
            return item;
        }

        public override void OnApplyTemplate() {
            base.OnApplyTemplate();
            // Attaching the service as a behavior ties it to this control, which is what lets
            // Close in SelectItem act on the hosting window.
            Interaction.GetBehaviors(this).Add((CurrentWindowService)currentWindowService);
            // The template must contain a Gallery named PART_Gallery, because the result is cast
            // and used directly.
            var gallery = (Gallery)GetTemplateChild("PART_Gallery");
            gallery.ItemClickCommand = DelegateCommandFactory.Create<ChartElementItem>(SelectItem);
        }
        /// <summary>
        /// Executes the command before any close, and closes only when CloseWindowAfterSelectItem
        /// is true. SelectItemCommand must be set by the time an item is clicked.
        /// </summary>
        internal virtual void SelectItem(ChartElementItem item) {
            SelectItemCommand.Execute(ConvertSelectedItem(item.Value));
            if(CloseWindowAfterSelectItem) {
                currentWindowService.Close();
            }
        }
    }
}
